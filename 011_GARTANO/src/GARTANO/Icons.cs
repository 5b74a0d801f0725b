/*
 * Maps icon names to site-relative URLs of files in the application's Icons folder, searching its
 * Standard and then its Custom subfolder. The public entry points turn the request's application
 * path into a physical site path ending in a separator, and that prefix is cut off each found
 * file, so results are relative paths with forward slashes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GARTANO
{
    public class Icons
    {
        /// <summary>
        /// Search order: GetIconPath returns the first hit from Standard, while GetIcons lets
        /// Custom entries overwrite Standard ones under the same key.
        /// </summary>
        private static List<string> alternativePaths = new List<string>() { "Standard", "Custom" };
        private static string currentUrl = String.Compare(ConfigurationManager.AppSettings["MobileApp"], "true", true) == 0 ?
            "" : PRIVITOR.Utils.Helper.GetCurrentUrl();

        public static string GetIconPath(string name)
        {
            return GetIconPath(HttpContext.Current, name);
        }

        public static string GetIconPath(HttpContext context, string name)
        {
            return GetIconPath(context.Server.MapPath(context.Request.ApplicationPath) + Path.DirectorySeparatorChar, name);
        }

        /// <summary>
        /// Matches name plus any extension, taking the first file Directory.GetFiles returns. A
        /// missing subfolder makes Directory.GetFiles throw; no match in either folder yields a
        /// fixed marker text instead of null.
        /// </summary>
        protected static string GetIconPath(string sitePath, string name)
        {
            string iconsPath = sitePath + "Icons" + Path.DirectorySeparatorChar;
            while (iconsPath.StartsWith(@"\"))
            {
                iconsPath = iconsPath.Substring(1);
            }
            iconsPath = iconsPath.Replace("..", "");

            foreach (var path in alternativePaths)
            {
                string[] list = Directory.GetFiles(Path.Combine(iconsPath, path), name + ".*");

                if (list.Length > 0)
                {
                    var actual = list[0];
                    actual = actual.Substring(sitePath.Length).Replace('\\', '/');
                    return actual;
                }
            }
            return "### NOT FOUND! ###";
        }

        public static ConcurrentDictionary<string, string> GetIcons(HttpContext context, string path)
        {
            return GetIcons(context.Server.MapPath(context.Request.ApplicationPath) + Path.DirectorySeparatorChar, path);
        }

        private static ConcurrentDictionary<string, string> GetIcons(string sitePath, string path)
        {
            string iconsPath = sitePath + "Icons" + Path.DirectorySeparatorChar;
            ConcurrentDictionary<string, string> icons = new ConcurrentDictionary<string, string>();

            foreach (var pathPart in alternativePaths)
            {
                string subDir = Path.Combine(Path.Combine(iconsPath, pathPart), path);

                var twice = new List<string>() { "doc", "dot", "xls", "xlt", "ppt", "pot" };
                // Keys are lower-cased file names without extension; for the listed legacy Office
                // names, e.g. a file doc.png, the same URL is also stored under docx and docm.
                foreach (var file in Directory.GetFiles(subDir))
                {
                    string name = Path.GetFileNameWithoutExtension(file).ToLower();
                    string fileName = PRIVITOR.Utils.Helper.UrlEncode(Path.GetFileName(file));
                    // The file name part is URL-encoded before the site prefix is cut off.
                    string actual = Path.Combine(subDir, fileName).Substring(sitePath.Length).Replace('\\', '/');
                    icons[name] = actual;
                    if (twice.Contains(name))
                    {
                        // add modern variant: doc > docx, docm
                        icons[name + "x"] = actual;
                        icons[name + "m"] = actual;
                    }
                }
            }
            return icons;
        }
    }
}
