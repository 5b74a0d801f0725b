// Stand-in for Aspose.Words (paid licence, not used): the Word load formats, numbered as 014's IsMicrosoftWordFormat ranges expect.
using System;

namespace Aspose.Words
{
    public enum LoadFormat
    {
        Doc = 10,
        Dot = 11,
        DocPreWord60 = 12,
        Docx = 20,
        Docm = 21,
        Dotx = 22,
        Dotm = 23,
        FlatOpc = 24,
        WordML = 30,
    }

    public static class FileFormatUtil
    {
        /// <summary>The file extension of a load format; formats that have no extension of their own throw.</summary>
        public static string LoadFormatToExtension(LoadFormat loadFormat)
        {
            switch (loadFormat)
            {
                case LoadFormat.Doc: return ".doc";
                case LoadFormat.Dot: return ".dot";
                case LoadFormat.Docx: return ".docx";
                case LoadFormat.Docm: return ".docm";
                case LoadFormat.Dotx: return ".dotx";
                case LoadFormat.Dotm: return ".dotm";
                default: throw new ArgumentException("The load format has no file extension of its own: " + loadFormat, nameof(loadFormat));
            }
        }
    }
}
