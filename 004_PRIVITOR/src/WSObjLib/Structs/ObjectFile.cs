/*
 * Extends a file version with the file's name, extension, size and timestamps. It also builds date
 * display strings shifted by a client time zone offset. The constructor reads the X-Timezone
 * header of the current HTTP request, so it needs HttpContext.Current to be set.
 */
using System;
using System.Web.UI;
using MFilesAPI;
using System.Web;
using PRIVITOR.RestHandlers;
using System.Net.Mail;
using PRIVITOR.Utils;

namespace BriviNor.Structs
{
  [Serializable]
  public class ObjectFile :FileVer
  {
    public string Name;
    public string EscapedName;
    public String Extension;
    public Int64 Size;
    public DateTime LastModified;
    public DateTime ChangeTimeUtc;
    public DateTime ChangeTime;
    public DateTime CreatedUtc;
    public string CreatedDisplayValue;
    public string LastModifiedDisplayValue;
    public string FileGUID;

    public ObjectFile(MFilesAPI.ObjectFile file) : base(file.FileVer)
    {
      this.Name = file.Title;
      this.EscapedName=file.GetNameForFileSystem();
      this.Extension = file.Extension;
      // A fast estimated size is not trusted, so Size stays 0 in that case.
      if(file.LogicalSizeEx.Precision!=MFFileSizePrecision.MFFileSizePrecisionEstimatedFast)
      {
        this.Size = file.LogicalSize;
      }
      this.ChangeTimeUtc = DateTime.SpecifyKind(file.LastWriteTimeUtc,DateTimeKind.Utc);
      // LastModified and ChangeTime start as the same UTC time. Only ChangeTime is shifted below.
      this.LastModified = ChangeTimeUtc;
      this.ChangeTime = ChangeTimeUtc;
      this.CreatedUtc = DateTime.SpecifyKind(file.CreationTimeUtc, DateTimeKind.Utc);
      var created = this.CreatedUtc;
      var modified = this.LastModified;
      var timezone = Helper.GetRequestHeaderValue(HttpContext.Current.Request.Headers, "X-Timezone");
      if(!string.IsNullOrEmpty(timezone))
      {
        int offset;
        // The header holds an offset in minutes. For example, "120" turns a 10:00 UTC change into
        // 12:00. A non-numeric header leaves every value in UTC.
        if (int.TryParse(timezone, out offset))
        {
          modified = modified.AddMinutes(offset);
          this.ChangeTime = this.ChangeTime.AddMinutes(offset);
          created = created.AddMinutes(offset);
        }
      }

      // Formatted with the short date and time patterns of the current culture.
      this.LastModifiedDisplayValue = modified.ToShortDateString() + " " + modified.ToShortTimeString();
      this.CreatedDisplayValue = created.ToShortDateString() + " " + created.ToShortTimeString();
      this.FileGUID = file.FileGUID;
    }


    public ObjectFile() : base() {}
  }
}
