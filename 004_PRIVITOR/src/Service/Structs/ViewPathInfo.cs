/*
 * Pairs a view's identifier with its display name as plain strings.
 */
namespace BriviNor.Structs
{
    public class ViewPathInfo
    {
        public string ViewID;
        public string ViewName;

        public ViewPathInfo() { }
    }
}
