using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// Identifies a folder of the repository.
	/// </summary>
	[Serializable]
	[DataContract]
	public class FolderIdentity : Identity
	{
		/// <summary>
		/// Orders folders by ID (ordinal).
		/// </summary>
		public static IComparer<FolderIdentity> Comparer { get; } = Comparer<FolderIdentity>.Create((x, y) => string.CompareOrdinal(x?.Id, y?.Id));

		public FolderIdentity(string id) : base(id)
		{
		}
	}
}
