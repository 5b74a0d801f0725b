/*
 * Pairs a vault identifier with a view identifier as plain strings.
 */
namespace BriviNor.Structs
{
    public class VaultViewInfo
    {
        public string VaultID;
        public string ViewID;

        public VaultViewInfo() { }
    }
}
