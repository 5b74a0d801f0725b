using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// The server's request for the next batch of an index, from the last position that it stored.
	/// </summary>
	[Serializable]
	public class IndexingRequest
	{
		public IndexingRequest()
		{
		}

		/// <summary>
		/// The same request from another position.
		/// </summary>
		public IndexingRequest(IndexingRequest request, LogicalTimestamp lastVersion)
		{
			this.IndexName = request.IndexName;
			this.Partition = request.Partition;
			this.AuxiliaryIndexerId = request.AuxiliaryIndexerId;
			this.ControlFlags = request.ControlFlags;
			this.LastVersion = lastVersion;
		}

		public IndexName IndexName { get; set; }

		public IndexerPartition Partition { get; set; }

		public string AuxiliaryIndexerId { get; set; } = "";

		public IndexingRequestFlags ControlFlags { get; set; } = new IndexingRequestFlags { AcceptModifications = true, AcceptDestructions = true };

		public LogicalTimestamp LastVersion { get; set; }

		/// <summary>
		/// The same request with other control flags.
		/// </summary>
		public IndexingRequest OverrideControlFlags(IndexingRequestFlags flags)
		{
			return new IndexingRequest(this, this.LastVersion) { ControlFlags = flags };
		}

		public bool Equals(IndexingRequest other, LogicalTimestamp.TimestampComparison comparison)
		{
			if (other == null)
				return false;
			return Equals(other.IndexName, this.IndexName)
				&& other.AuxiliaryIndexerId == this.AuxiliaryIndexerId
				&& other.Partition?.PartitionId == this.Partition?.PartitionId
				&& other.ControlFlags?.AcceptModifications == this.ControlFlags?.AcceptModifications
				&& other.ControlFlags?.AcceptDestructions == this.ControlFlags?.AcceptDestructions
				&& (other.LastVersion == this.LastVersion || (this.LastVersion != null && this.LastVersion.Equals(other.LastVersion, comparison)));
		}
	}
}
