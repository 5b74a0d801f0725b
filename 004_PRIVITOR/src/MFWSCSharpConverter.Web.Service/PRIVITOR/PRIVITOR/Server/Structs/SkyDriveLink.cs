/*
 * Holds a single settable link string and has no behaviour of its own.
 */
namespace BriviNor.Structs
{
    public class SkyDriveLink
    {
        public string link { get; set; }
    }
}
