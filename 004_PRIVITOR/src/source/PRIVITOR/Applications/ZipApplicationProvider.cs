using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ionic.Zip;
using System.Xml.Serialization;
using PRIVITOR.Utils;

namespace PRIVITOR.Applications
{
    /// <summary>
    /// An application provider which can read from a path ending in ".zip". 
    /// </summary>
    public class ZipApplicationProvider : ApplicationProvider
    {
        private string path;
        // There may be a common directory for all files. Typically, if an application directory is zipped into an
        // application zip. This path does not end with '/'.
        private string commonPath;

        public ZipApplicationProvider(string path)
        {
            this.path = Helper.GetAbsolutePath(path);
            var entries = ZipFile.Read(this.path).EntryFileNames;
            commonPath = "";
            // Detect a common zip directory
            if (entries.Count > 0)
            {
                var entriesArray = entries.Select(s => s.Split('/')).ToList();
                var commonSegments = new List<string>();
                while (entriesArray.All(e => e.Length > commonSegments.Count + 1 && e[commonSegments.Count] == entriesArray[0][commonSegments.Count]))
                {
                    commonSegments.Add(entriesArray[0][commonSegments.Count]);
                }
                if (commonSegments.Count > 0)
                {
                    commonPath = string.Join("/", commonSegments) + "/";
                }
            }
        }

        public static bool IsValidPath(string path)
        {
            return path.EndsWith(".zip", StringComparison.InvariantCultureIgnoreCase);
        }

        public override Stream GetResource(string resource)
        {
            return ZipFile.Read(path)[commonPath + resource].OpenReader();
        }

        public override DateTime GetResourceModifiedTime(string resource)
        {
            return ZipFile.Read(path)[commonPath + resource].LastModified;
        }

        public override void WriteTo(string resource, Stream stream)
        {
            ZipFile.Read(path)[commonPath + resource].Extract(stream);
        }
    }
}
