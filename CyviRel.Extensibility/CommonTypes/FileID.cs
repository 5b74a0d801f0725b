using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// Identifies a file: by its ID in the vault, or by its ID in an external repository.
	/// </summary>
	[Serializable]
	public class FileID
	{
		public int ID { get; set; }

		public string RepositoryFileId { get; set; } = "";
	}
}
