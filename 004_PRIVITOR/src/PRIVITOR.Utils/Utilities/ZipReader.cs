using System.IO;
using Ionic.Zip;
using BriviNor.Structs;
using PRIVITOR.Utils;

namespace PRIVITOR.Utils
{
    public class ZipReader
    {
        /// <summary>
        /// Reads a specific file from zip location
        /// </summary>
        /// <param name="registryPath">Zip location</param>
        /// <param name="requiredFileName">File that needs to be returned</param>
        /// <returns>Stream containing the required file</returns>
        public static Stream ReadFileFromZipLocation(string registryPath, string requiredFileName)
        {
            string filesToReadFromUI = Helper.GetFilePath(registryPath, requiredFileName);
            Stream result = new MemoryStream();
            using (ZipFile feedZipFile = ZipFile.Read(registryPath))
            {
                feedZipFile[filesToReadFromUI].Extract(result);
            }
            result.Position = 0;
            return result;
        }
    }
}
