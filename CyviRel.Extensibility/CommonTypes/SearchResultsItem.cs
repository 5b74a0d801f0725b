using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// An object version as a search result or a folder listing item.
	/// </summary>
	[Serializable]
	public class SearchResultsItem : ObjectVersionEx
	{
		public int Class { get; set; }

		public string Title { get; set; }

		public string VersionDisplayName { get; set; }

		public DateTime LastModified { get; set; }

		public bool SingleFile { get; set; }

		public bool HasDocRelationshipsFromThis { get; set; }

		public bool HasDocRelationshipsToThis { get; set; }

		public ObjectVersionFlags ObjectVersionFlags { get; set; } = new ObjectVersionFlags();

		public PropertyValueCollection BaseProperties { get; set; } = new PropertyValueCollection();

		/// <summary>
		/// The relevance of a search result.
		/// </summary>
		public double Score { get; set; }

		public ExternalRepositoryID ExternalRepositoryID { get; set; }

		public ObjID ObjID => this.ObjectLevelInfo?.ObjID;
	}

	[Serializable]
	public class ObjectVersionFlags
	{
		public bool HasRelatedObjects { get; set; }
	}
}
