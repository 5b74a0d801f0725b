/*
 * Groups a source file's extension, title and object-or-file version, set once by the constructor
 * and settable afterwards.
 */
namespace BriviNor.Structs
{
    public class SourceObjectFile
    {
        public SourceObjectFile(string extension, string title, ObjOrFileVer objOrFileVer)
        {
            Extension = extension;
            Title = title;
            ObjOrFileVer = objOrFileVer;
        }

        public string Extension { get; set; }
        public string Title { get; set; }
        public ObjOrFileVer ObjOrFileVer { get; set; }
    }
}
