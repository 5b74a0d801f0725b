/*
 * Carries details of an uploaded file: its upload ID, title, extension and size, and optionally
 * the file-information type and a temporary file path. ID and size are nullable, so either may be
 * absent.
 */
using System;
using MFilesAPI;

namespace BriviNor.Structs
{
    [Serializable]
    public class UploadInfo
    {

        public UploadInfo(int? UploadID, string Title, string Extension, long? Size)
        {
            this.UploadID = UploadID;
            this.Title = Title;
            this.Extension = Extension;
            this.Size = Size;
        }

        public UploadInfo()
        {
        }

        /// <summary>
        /// The four-argument constructor leaves FileInformationType at its enum default and
        /// TempFilePath null. This one sets both.
        /// </summary>
        public UploadInfo(int? UploadID, string Title, string Extension, long? Size, MFFileInformationType FileInformationType, string TempFilePath)
        {
            this.UploadID = UploadID;
            this.Title = Title;
            this.Extension = Extension;
            this.Size = Size;
            this.FileInformationType = FileInformationType;
            this.TempFilePath = TempFilePath;
        }

        public int? UploadID;
        public string Title;
        public string Extension;
        public long? Size;

        public MFFileInformationType FileInformationType { get; set; }

        public string TempFilePath { get; set; }
    }
}
