using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// Names an index of a repository connection: its search index of a given data type, or an auxiliary index.
	/// </summary>
	[Serializable]
	public class IndexName
	{
		public string RepositoryConnectionId { get; set; }

		/// <summary>
		/// The index configuration (data type of a search index, or the auxiliary index).
		/// </summary>
		public string ConfigurationName { get; set; } = "";

		public IndexedDataType IndexedDataType { get; set; }

		public bool IsAuxiliary { get; set; }

		public static IndexName CreateAuxiliary(string repositoryConnectionId)
		{
			return new IndexName { RepositoryConnectionId = repositoryConnectionId, ConfigurationName = "Auxiliary", IsAuxiliary = true };
		}

		/// <summary>
		/// The name of this connection's search index of the given data type.
		/// </summary>
		public IndexName WithConfiguration(IndexedDataType dataType)
		{
			return new IndexName { RepositoryConnectionId = this.RepositoryConnectionId, ConfigurationName = dataType.ToString(), IndexedDataType = dataType };
		}

		public IndexedDataType GetIndexDataType()
		{
			return this.IndexedDataType;
		}

		public string GetAsString()
		{
			return string.IsNullOrEmpty(this.ConfigurationName) ? this.RepositoryConnectionId : this.RepositoryConnectionId + "/" + this.ConfigurationName;
		}

		public override bool Equals(object obj)
		{
			return obj is IndexName other && other.GetAsString() == this.GetAsString();
		}

		public override int GetHashCode()
		{
			return this.GetAsString().GetHashCode();
		}

		public override string ToString()
		{
			return this.GetAsString();
		}
	}
}
