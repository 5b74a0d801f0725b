/*
 * Carries a shared file's title, extension, UTC change time and logical size copied from the
 * MFilesAPI object.
 */
using System;
namespace BriviNor.Structs
{
    public class SharedFileInfo
    {
        public SharedFileInfo()
        {
            //Default constructor            
        }

        /// <summary>
        /// Copies the four values directly; a null argument throws NullReferenceException.
        /// </summary>
        public SharedFileInfo(MFilesAPI.SharedFileInfo sharedFileInfo)
        {
            Title = sharedFileInfo.Title;
            Extension = sharedFileInfo.Extension;
            ChangeTimeUtc = sharedFileInfo.ChangeTimeUtc;
            LogicalSize = sharedFileInfo.LogicalSize;
        }
        public string Title { get; set; }
        public string Extension { get; set; }
        public DateTime ChangeTimeUtc { get; set; }
        public long LogicalSize { get; set; }
    }
}
