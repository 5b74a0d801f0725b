/*
 * Converts an M-Files ObjectVersion into a serializable model for the web client. The constructor
 * copies the COM fields and marks the UTC timestamps as UTC. It then shifts the local copies by
 * the minute offset in the request's X-Timezone header, formats display strings, builds a path in
 * the ID view and wraps every file. Both the field initializer and the constructor read
 * HttpContext.Current, so construction must happen during an HTTP request. Both ParseVersions
 * overloads map a whole collection through the same constructor.
 */
using System;
using System.Collections.Generic;
using System.Web;
using MFilesAPI;
using BriviNor.Structs.Input;
using MivaLia;
using PRIVITOR.Utils;
using System.ComponentModel;

namespace BriviNor.Structs
{
	[Serializable]
	public class ObjectVersion
	{
		/// <summary>
		/// Acquired per instance from the current HTTP context. In this class it is used only to
		/// parse BaseProperties.
		/// </summary>
		private LogicContext logiccontext = LogicContext.Acquire(HttpContext.Current);

		public ObjectVersion(MFilesAPI.ObjectVersion mfObjVersion)
		{
			this.Title = mfObjVersion.Title;
			this.EscapedTitleWithID = mfObjVersion.GetNameForFileSystem(true);
			// SpecifyKind relabels the value as UTC without shifting the clock time. The non-UTC
			// twin starts equal and is moved later only if the timezone header parses.
			this.LastModifiedUtc = DateTime.SpecifyKind(mfObjVersion.LastModifiedUtc, DateTimeKind.Utc);
			this.LastModified = this.LastModifiedUtc;
			this.Class = mfObjVersion.Class;
			this.Deleted = mfObjVersion.Deleted;
			this.DisplayID = mfObjVersion.DisplayID;
			this.ObjVer = new ObjVer(mfObjVersion.ObjVer);
			this.ObjectCheckedOut = mfObjVersion.ObjectCheckedOut;
			this.ObjectCheckedOutToThisUser = mfObjVersion.ObjectCheckedOutToThisUser;
			this.CheckedOutTo = mfObjVersion.CheckedOutTo;
			this.CheckedOutToUserName = mfObjVersion.CheckedOutToUserName;
			this.CheckedOutFrom = mfObjVersion.CheckedOutToHostName;
			this.CheckedOutAtUtc = DateTime.SpecifyKind(mfObjVersion.CheckedOutAtUtc, DateTimeKind.Utc);
			this.CheckedOutAt = this.CheckedOutAtUtc;
			this.SingleFile = mfObjVersion.SingleFile;
			// Each relationship flag has two names, and both are filled from the same COM
			// property, so either can be read.
			this.HasRelationshipsFrom = mfObjVersion.HasRelationshipsFromThis;
			this.HasRelationshipsFromThis = mfObjVersion.HasRelationshipsFromThis;
			this.HasRelationshipsTo = mfObjVersion.HasRelationshipsToThis;
			this.HasRelationshipsToThis = mfObjVersion.HasRelationshipsToThis;
			this.HasAssignments = mfObjVersion.HasAssignments;
			this.ThisVersionLatestToThisUser = mfObjVersion.ThisVersionLatestToThisUser;
			this.CreatedUtc = DateTime.SpecifyKind(mfObjVersion.CreatedUtc, DateTimeKind.Utc);
			this.Created = this.CreatedUtc;
			this.VisibleAfterOperation = mfObjVersion.VisibleAfterOperation;
			this.ObjectVersionFlags = mfObjVersion.ObjectVersionFlags;
			this.IsStub = mfObjVersion.IsStub;
			this.AccessedByMeUtc = DateTime.SpecifyKind(mfObjVersion.AccessedByMeUtc, DateTimeKind.Utc);
			this.AccessedByMe = this.AccessedByMeUtc;
			this.LastAccessedByMe = this.AccessedByMeUtc;
			this.ObjectGUID = mfObjVersion.ObjectGUID;
			this.ObjectCapabilityFlags = mfObjVersion.ObjectCapabilityFlags;
			this.ObjectFlags = mfObjVersion.ObjectFlags;
			// A null folder ID stays null instead of being wrapped.
			this.AssociatedFolderID = mfObjVersion.AssociatedFolderID != null ? new FolderID(mfObjVersion.AssociatedFolderID) : null;
			// The field initializer has already run before this constructor body, so the logic
			// context is available here.
			this.BaseProperties = PropertyValue.ParseProperties(mfObjVersion.BaseProperties, logiccontext);
			this.IconID = mfObjVersion.IconID;

			// Adjust the local (non-UTC) dates by the client's timezone offset for clientside presentation
			DateTime lastModified = this.LastModifiedUtc;
			// This display copy starts from the raw COM value rather than the relabeled field, but
			// the clock time is the same.
			DateTime checkedOutAt = mfObjVersion.CheckedOutAtUtc;
			DateTime created = this.CreatedUtc;

			string timezoneOffsetInMinutes = Helper.GetRequestHeaderValue(HttpContext.Current.Request.Headers, "X-Timezone");
			int timezone;
			// The header must be a whole number of minutes. "120" adds two hours and "-60"
			// subtracts one. A missing or non-numeric header leaves every local value equal to its
			// UTC value.
			if (!string.IsNullOrEmpty(timezoneOffsetInMinutes) && int.TryParse(timezoneOffsetInMinutes, out timezone))
			{
				lastModified = lastModified.AddMinutes(timezone);
				checkedOutAt = checkedOutAt.AddMinutes(timezone);
				created = created.AddMinutes(timezone);
				this.LastModified = this.LastModified.AddMinutes(timezone);
				this.CheckedOutAt = this.CheckedOutAt.AddMinutes(timezone);
				this.Created = this.Created.AddMinutes(timezone);
				this.AccessedByMe = this.AccessedByMe.AddMinutes(timezone);
			}

			// ToShortDateString and ToShortTimeString follow the current thread's culture, so the
			// text format depends on server culture.
			this.LastModifiedDisplayValue = lastModified.ToShortDateString() + " " + lastModified.ToShortTimeString();
			this.CheckedOutAtDisplayValue = checkedOutAt.ToShortDateString() + " " + checkedOutAt.ToShortTimeString();
			this.CreatedDisplayValue = created.ToShortDateString() + " " + created.ToShortTimeString();

			// Groups IDs by thousands. ID 12345 gives 12345 / 1000.0 = 12.345, floored to 12, with
			// ceiling 12 + 999 = 1011, so the range text is "12-1011". IDs 0 to 999 give "0-999".
			var boundaryFloor = (int)Math.Floor(((decimal)(this.ObjVer.ID / 1000.0)));
			var boundaryCeiling = boundaryFloor + 999;
			var boundaryRange = boundaryFloor + "-" + boundaryCeiling;
      
			string pathInIDViewPart_Ranges = this.ObjVer.Type + "\\" + boundaryRange + "\\";
			// The object segment is the numeric ID. With ID 0 and both external fields set, it is
			// the repository name, an underscore and the string hash code of the external object
			// ID, escaped for file names. If neither case applies, no object segment is added.
			if (this.ObjVer.ID != 0)
				pathInIDViewPart_Ranges += this.ObjVer.ID + "\\";
			else if (this.ObjVer.ExternalRepositoryName != null && this.ObjVer.ExternalRepositoryObjectID != null)
			{
				var hash = this.ObjVer.ExternalRepositoryObjectID.GetHashCode().ToString();
				var fileName = this.ObjVer.ExternalRepositoryName + "_" + hash;

				pathInIDViewPart_Ranges += Helper.EscapeDocumentFileName(fileName) + "\\";
			}

			// For a checkout by this user, the path ends in "C" and the unshifted UTC checkout
			// time as yyyyMMddHHmmss. Otherwise it ends in "S" and "v" plus the escaped version
			// string. So type 0, ID 12345 ends as 0\12-1011\12345\S\v followed by the escaped
			// version.
			if (this.ObjectCheckedOutToThisUser)
			{
				DateTime checkedOutAtUtc = mfObjVersion.CheckedOutAtUtc;
				string timestamp = checkedOutAtUtc.ToString("yyyyMMddHHmmss");
				this.PathInIDView = pathInIDViewPart_Ranges + "C" + "\\" + timestamp;
			}
			else
				this.PathInIDView = pathInIDViewPart_Ranges + "S" + "\\" + "v" + Helper.EscapeDocumentFileName(this.ObjVer.VersionAsString());

			// Files are wrapped in COM order, and an object with no files gets an empty array
			// rather than null.
			List<ObjectFile> files = new List<ObjectFile>();
			foreach (MFilesAPI.ObjectFile file in mfObjVersion.Files)
				files.Add(new ObjectFile(file));
			this.Files = files.ToArray();

			this.LatestCheckedInVersion = mfObjVersion.LatestCheckedInVersion;
		}

		public ObjectVersion() { }

		public PropertyValue[] BaseProperties { get; set; }

        /// <summary>
        /// Each item goes through the full constructor, so this needs the same HTTP request
        /// context.
        /// </summary>
        public static List<ObjectVersion> ParseVersions(ObjectVersions versions)
        {
            var theList = new List<ObjectVersion>();

            foreach (MFilesAPI.ObjectVersion version in versions)
            {
                theList.Add(new ObjectVersion(version));
            }

            return theList;
        }

		public static List<ObjectVersion> ParseVersions(IEnumerable<MFilesAPI.ObjectVersion> versions)
		{
			var theList = new List<ObjectVersion>();

			foreach (MFilesAPI.ObjectVersion version in versions)
			{
				theList.Add(new ObjectVersion(version));
			}

			return theList;
		}

        public String Title;
        public String EscapedTitleWithID;
        public String DisplayID;
        public ObjVer ObjVer;
        public int Class;
        public DateTime CheckedOutAtUtc;
        public DateTime CheckedOutAt;
        public DateTime LastModifiedUtc;
        public DateTime LastModified;
        public Boolean ObjectCheckedOut;
        public Boolean ObjectCheckedOutToThisUser;
        public int CheckedOutTo;
        public String CheckedOutToUserName;
        public String CheckedOutFrom;
        public Boolean SingleFile;
        [DefaultValue(false)]
        public Boolean HasRelationshipsFrom;
        [DefaultValue(false)]
        public Boolean HasRelationshipsTo;
        [DefaultValue(false)]
        public Boolean HasRelationshipsFromThis;
        [DefaultValue(false)]
        public Boolean HasRelationshipsToThis;
        [DefaultValue(false)]
        public Boolean HasAssignments;
        [DefaultValue(false)]
        public Boolean Deleted;
        [DefaultValue(false)]
        public Boolean IsStub;
        [DefaultValue(false)]
        public Boolean ThisVersionLatestToThisUser;
        public DateTime CreatedUtc;
        public DateTime Created;
        public ObjectFile[] Files;
        public bool VisibleAfterOperation;
        public string PathInIDView;
        public string LastModifiedDisplayValue;
        public string CheckedOutAtDisplayValue;
        public string CreatedDisplayValue;
		public MFObjectVersionFlag ObjectVersionFlags;
		/// <summary>
		/// Score and propertyID are not set by the constructor and keep their defaults unless a
		/// caller assigns them.
		/// </summary>
		public int Score;
		public DateTime LastAccessedByMe;
		public DateTime AccessedByMeUtc;
		public DateTime AccessedByMe;
		public string ObjectGUID;
		public MFObjectCapabilityFlag ObjectCapabilityFlags;
		public MFSpecialObjectFlag ObjectFlags;
		public FolderID AssociatedFolderID;
		public String IconID { get; set; }
		public int propertyID;
		public int LatestCheckedInVersion;
	}
}
