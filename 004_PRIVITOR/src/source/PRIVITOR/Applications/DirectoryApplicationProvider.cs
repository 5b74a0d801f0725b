/*
 * Serves application resources as files under one directory, fixed as an absolute path by the
 * constructor. Each resource name is resolved beneath that directory before it is opened or its
 * write time is read.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using PRIVITOR.Utils;

namespace PRIVITOR.Applications
{
    public class DirectoryApplicationProvider : ApplicationProvider
    {
        private string path;

        public DirectoryApplicationProvider(string path)
        {
            this.path = Helper.GetAbsolutePath(path);
        }

        public static bool IsValidPath(string path)
        {
            return Directory.Exists(Helper.GetAbsolutePath(path));
        }

        public override Stream GetResource(string resource)
        {
            return File.OpenRead(GetResourcePath(resource));
        }

        public override DateTime GetResourceModifiedTime(string resource)
        {
            return new FileInfo(GetResourcePath(resource)).LastWriteTime;
        }

        private string GetResourcePath(string resource)
        {
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(this.path) ? "." : this.path);
            string fullPath = Path.GetFullPath(Path.Combine(basePath, "./" + resource));
            string prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + Path.DirectorySeparatorChar;
            // Names that resolve outside the base throw FileNotFoundException. For example, base
            // C:\apps\x with resource ../y gives C:\apps\y, which lacks the prefix C:\apps\x\. The
            // added separator also stops C:\apps\xy from matching.
            if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new FileNotFoundException(string.Format("Resource '{0}' was not found in the application.", resource));
            }
            return fullPath;
        }
    }
}
