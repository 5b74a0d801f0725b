using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.IO;
using System.Linq;
using Microsoft.Win32.SafeHandles;
using System.Collections.Generic;

namespace CommonRoutines
{
  public static class FileRoutines
  {


        // Kernel32 imports (Windows only; elsewhere System.IO does the same)
        private static readonly bool IsWindows = Path.DirectorySeparatorChar == '\\';

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WIN32_FIND_DATA
        {
            public uint dwFileAttributes;
            public global::System.Runtime.InteropServices.ComTypes.FILETIME ftCreationTime;
            public global::System.Runtime.InteropServices.ComTypes.FILETIME ftLastAccessTime;
            public global::System.Runtime.InteropServices.ComTypes.FILETIME ftLastWriteTime;
            public uint nFileSizeHigh;
            public uint nFileSizeLow;
            public uint dwReserved0;
            public uint dwReserved1;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string cFileName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
            public string cAlternateFileName;
        }
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr FindFirstFileW(string lpFileName, out WIN32_FIND_DATA lpFindFileData);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool FindNextFileW(IntPtr hFindFile, out WIN32_FIND_DATA lpFindFileData);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool FindClose(IntPtr hFindFile);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool CreateDirectoryW(string DirectoryName, IntPtr SecurityAttributes);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool RemoveDirectoryW(string DirectoryName);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr CreateFileW(string FileName, uint DesiredAccess, uint ShareMode, IntPtr SecurityAttributes, uint CreateDisposition, uint Flags, IntPtr TemplateHandle);
        
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool DeleteFileW(string FileName);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern void CloseHandle(IntPtr handle);
                    
        /// <summary>
        /// Combines a directory and a directory or file (or file mask) to form a path.
        /// </summary>
        /// <param name="dir">String containing directory</param>
        /// <param name="dirOrFile">String containing the path to be appended to the directory.</param>
        /// <returns>The combined path</returns>
        public static string CombinePath(string dir, string dirOrFile)
        {
            // Check for relative components. We do not allow them here.
            if (dirOrFile.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar).Any(component => component == ".."))
            {
                throw new ArgumentException($"The path contains a relative parent component: '{dirOrFile}'. They are illegal here.", nameof(dirOrFile));
            }

            string path = dir;
            if (path.Length > 0 && path[path.Length - 1] != Path.DirectorySeparatorChar)
            {
                path += Path.DirectorySeparatorChar + dirOrFile;
            }
            else
            {
                path += dirOrFile;
            }

            return path;
        }

        /// <summary>
        /// Gets the name of a directory in the given path by removing the last element.
        /// </summary>
        /// <param name="path">String containing a path.</param>
        /// <returns>The name of the directory.</returns>
        public static string GetDirectoryName(string path)
        {
            string directory = path;

            while (directory.Length > 0 && directory[directory.Length - 1] != Path.DirectorySeparatorChar)
            {
                directory = directory.Remove(directory.Length - 1);
            }

            return directory;
        }

        /// <summary>
        /// Create a directory.
        /// </summary>
        /// <param name="dir">Directory to create.</param>
        /// <returns>True when successfull.</returns>
        public static bool CreateDirectory(string dir)
        {
            if (!IsWindows)
                return Directory.CreateDirectory(dir).Exists;
            string directory = dir;
            bool select = false;

            WIN32_FIND_DATA findData = new WIN32_FIND_DATA();
            IntPtr handle = new IntPtr(-1);

            while (!select)
            {
                directory = directory.TrimEnd('\\');

                IntPtr hFind = FindFirstFileW(directory, out findData);

                if (!hFind.Equals(handle))
                {
                    select = true;
                    FindClose(hFind);
                }
                else
                {
                    while (directory.Length > 0 && directory[directory.Length - 1] != '\\')
                    {
                        directory = directory.Remove(directory.Length - 1);
                    }
                }
            }

            int i = directory.Length;
            while (directory != dir)
            {
                while (i < dir.Length && dir[i] != '\\')
                {
                    directory += new string(dir[i], 1);
                    i++;
                }

                if (i < dir.Length)
                {
                    directory += new string(dir[i], 1);
                    i++;
                }

                if (!CreateDirectoryW(directory, IntPtr.Zero))
                {
                    int error = Marshal.GetLastWin32Error();

                    if (error != 183) //Directory exists flag
                    {
                        throw new Win32Exception(error);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Delete a directory.
        /// </summary>
        /// <param name="directoryName">Directory to delete.</param>
        /// <returns>True when successfull.</returns>
        public static bool DeleteDirectory(string directoryName)
        {
            if (!IsWindows)
                Directory.Delete(directoryName);
            else if (!RemoveDirectoryW(directoryName))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }

            return true;
        }

        /// <summary>
        /// Gets directories in a given directory.
        /// </summary>
        /// <param name="parentDir">String containing path to directory to search.</param>
        /// <returns>String array containing names of directories.</returns>
        /// <remarks>The search path does not recurse through directories.</remarks>
        public static List<string> GetDirectories(string parentDir)
        {
            if (!IsWindows)
                return Directory.GetDirectories(parentDir).Select(Path.GetFileName).ToList();
            List<string> dirList = new List<string>();

            WIN32_FIND_DATA findData = new WIN32_FIND_DATA();
            IntPtr hFind = FindFirstFileW(CombinePath(parentDir, "*.*"), out findData);
            IntPtr handle = new IntPtr(-1); //INVALID_HANDLE_VALUE

            if (!hFind.Equals(handle))
            {
                do
                {
                    const uint fileAttributeDirectory = 0x00000010;
                    if ((findData.dwFileAttributes & fileAttributeDirectory) == fileAttributeDirectory && findData.cFileName != "." && findData.cFileName != "..")
                    {
                        dirList.Add(findData.cFileName);
                    }

                } while (FindNextFileW(hFind, out findData));
            }

            FindClose(hFind);

            return dirList;
        }

        /// <summary>
        /// Gets list of files in directory complying with mask.
        /// </summary>
        /// <param name="parentDir">Directory to search.</param>
        /// <param name="fileMask">String containing the file mask to find (e.g. Pack*.ebin).</param>
        /// <returns>The found files.</returns>
        public static List<string> GetFiles(string parentDir, string fileMask)
        {
            if (!IsWindows)
                return Directory.Exists(parentDir) ? Directory.GetFiles(parentDir, fileMask).Select(Path.GetFileName).ToList() : new List<string>();
            List<string> fileList = new List<string>();

            WIN32_FIND_DATA findData = new WIN32_FIND_DATA();
            IntPtr hFind = FindFirstFileW(CombinePath(parentDir, fileMask), out findData);
            IntPtr handle = new IntPtr(-1); //INVALID_HANDLE_VALUE

            if (!hFind.Equals(handle))
            {
                do
                {
                    const uint fileAttributeDirectory = 0x00000010;
                    if ((findData.dwFileAttributes & fileAttributeDirectory) != fileAttributeDirectory)
                    {
                        fileList.Add(findData.cFileName);
                    }

                } while (FindNextFileW(hFind, out findData));
            }

            FindClose(hFind);

            return fileList;
        }

        /// <summary>
        /// Gets a handle to the given file.
        /// </summary>
        /// <param name="fileName">File to get the handle for.</param>
        /// <param name="write">True when write operations are allowed to the file.</param>
        /// <returns>File handle.</returns>
        public static IntPtr GetFileHandle(string fileName, bool write)
        {
            const uint GenericRead = 0x80000000;
            const uint OpenExisting = 3; 
            const uint FileAttributeNormal = 0x00000080;

            const uint GenericWrite = 0x40000000;
            const uint CreateAlways = 2; 
            UInt32 desiredAccess = 0;
            UInt32 createDisposition = 0;

            if (write)
            {
                desiredAccess = GenericWrite;
                createDisposition = CreateAlways;
            }
            else
            {
                desiredAccess = GenericRead;
                createDisposition = OpenExisting;
            }

            IntPtr streamHandle = CreateFileW(fileName, desiredAccess, 0, IntPtr.Zero, createDisposition, FileAttributeNormal, IntPtr.Zero);

            return streamHandle;
        }

        /// <summary>
        /// Opens the given file exclusively, for writing (created anew) or for reading.
        /// </summary>
        /// <param name="fileName">File to open.</param>
        /// <param name="write">True when write operations are allowed to the file.</param>
        /// <returns>File stream that owns the file handle.</returns>
        public static FileStream OpenFile(string fileName, bool write)
        {
            if (!IsWindows)
                return new FileStream(fileName, write ? FileMode.Create : FileMode.Open, write ? FileAccess.Write : FileAccess.Read, FileShare.None);

            SafeFileHandle safeHandle = new SafeFileHandle(GetFileHandle(fileName, write), true);
            if (safeHandle.IsInvalid)
            {
                throw new System.Exception("Unable to open file " + fileName);
            }

            return new FileStream(safeHandle, write ? FileAccess.Write : FileAccess.Read);
        }

        /// <summary>
        /// Closes a file handle.
        /// </summary>
        /// <param name="handle">IntPtr containing the file handle.</param>
        public static void CloseFileHandle(IntPtr handle)
        {
            CloseHandle(handle);
        }

        /// <summary>
        /// Delete a file.
        /// </summary>
        /// <param name="fileName">File to delete.</param>
        /// <returns>True when successfull.</returns>
        public static bool DeleteFile(string fileName)
        {
            if (!IsWindows)
                File.Delete(fileName);
            else if (!DeleteFileW(fileName))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }

            return true;
        }
    }
}
