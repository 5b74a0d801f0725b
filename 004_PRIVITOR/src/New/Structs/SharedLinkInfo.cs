/*
 * Mirrors a shared link for serialization and can turn it back into an MFilesAPI object. The
 * object and file versions are wrapped in local types, and timestamps become UTC DateTimes.
 */
using System;
using PRIVITOR.Utils;
using MFilesAPI;
using Newtonsoft.Json;

namespace BriviNor.Structs
{
    public class SharedLinkInfo
    {
        public SharedLinkInfo()
        {
            //Default constructor            
        }

        public SharedLinkInfo(MFilesAPI.SharedLinkInfo sharedLinkInfo)
        {
            AccessKey = sharedLinkInfo.AccessKey;
            Description = sharedLinkInfo.Description;
            ObjVer = new ObjVer(sharedLinkInfo.ObjVer);
            FileVer = new FileVer(sharedLinkInfo.FileVer);
            CreatedByUser = sharedLinkInfo.CreatedByUser;
            // A null ExpirationTime leaves the nullable property null. SpecifyKind only labels the
            // converted time as UTC and does not shift it.
            Timestamp ts = sharedLinkInfo.ExpirationTime;
            if (ts != null)
                ExpirationTime = DateTime.SpecifyKind(Helper.TimeStamp2DateTime(ts), DateTimeKind.Utc);


            // A null CreationTime leaves the non-nullable property at DateTime.MinValue.
            ts = sharedLinkInfo.CreationTime;
            if (ts != null)
                CreationTime = DateTime.SpecifyKind(Helper.TimeStamp2DateTime(ts), DateTimeKind.Utc);
        }
        public string AccessKey { get; set; }
        public ObjVer ObjVer { get; set; }
        public FileVer FileVer { get; set; }
        public string Description { get; set; }
        public DateTime? ExpirationTime { get; set; }
        public int CreatedByUser { get; set; }
        public string CreatedByUserName { get; set; }
        public DateTime CreationTime { get; set; }
        /// <summary>
        /// Excluded from JSON output; the constructor never sets it.
        /// </summary>
        [JsonIgnore]
        public ObjectVersion objectVersion { get; set; }        

        /// <summary>
        /// Requires ObjVer and FileVer to be non-null. It carries back only versions, description
        /// and expiration; AccessKey, CreatedByUser and CreationTime are not copied.
        /// </summary>
        public MFilesAPI.SharedLinkInfo toMFType()
        {
            var sharedLinkInfo = new MFilesAPI.SharedLinkInfoClass();
            sharedLinkInfo.Set(ObjVer.toMFType(), FileVer.toMFType());
            sharedLinkInfo.Description = Description;
            sharedLinkInfo.ExpirationTime = Helper.Datetime2Timetamp(ExpirationTime);
            return sharedLinkInfo;
        }
    }
}
