using System;
using MFilesAPI;

namespace BriviNor.Structs
{
    [Serializable]
    public class UploadInfo
    {

        public UploadInfo(int? uploadID, string title, string extension, long? size)
        {
            UploadID = uploadID;
            Title = title;
            Extension = extension;
            Size = size;
        }

        public UploadInfo()
        {
        }

        public UploadInfo(int? uploadID, string title, string extension, long? size, MFFileInformationType fileInformationType, string tempFilePath)
        {
            this.UploadID = uploadID;
            this.Title = title;
            this.Extension = extension;
            this.Size = size;
            this.FileInformationType = fileInformationType;
            this.TempFilePath = tempFilePath;
        }

        public int? UploadID;
        public string Title;
        public string Extension;
        public long? Size;

        public MFFileInformationType FileInformationType { get; set; }

        public string TempFilePath { get; set; }
    }
}
