using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using CyviRel.Extensibility.ExternalRepositories;


namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
	/// <summary>
	/// An indexer partition.
	/// </summary>
	/// <remarks>
	/// <para>This class allows the indexer to filter an enumerable instance that contains objects that are only relevant for a single partition.</para>
	/// </remarks>
	[DataContract(Namespace = DataContracts.Namespace)]
    public class IndexerPartition
	{
		/// <summary>
		/// Creates an instance based on a vault partition description.
		/// </summary>
		/// <param name="partition">Partition description from the vault.</param>
		public IndexerPartition(CyviRel.Common.Types.IndexerPartition partition)
			: this(partition.PartitionId, partition.PartitioningRule.PartitionCount) { }

		///<inheritdoc cref="PartitionId"/>
		///<inheritdoc cref="PartitionCount"/>
		public IndexerPartition(uint partitionId, uint partitionCount)
		{
			if (partitionId < 0 || partitionId >= partitionCount)
				throw new ArgumentException("The partition id must be between zero and partition cound inclusive.");
			if (partitionCount < 1)
				throw new ArgumentException("The minimum number of partitions is one.");

			this.PartitionId = partitionId;
			this.PartitionCount = partitionCount;
		}

		/// <summary>
		/// An instance for a single partition solution.
		/// </summary>
		public static readonly IndexerPartition Single = new IndexerPartition(0, 1);

		///<summary>Id of the partition.</summary>
		public uint PartitionId { get; private set; }

		///<summary>Number of partitions.</summary>
		public uint PartitionCount { get; private set; }

		/// <summary>
		/// Returns the object identities that should be processed by the indexer.
		/// </summary>
		/// <param name="content">The content to be filtered.</param>
		/// <returns>The objects that should be indexed.</returns>
		public IEnumerable<ObjectVersionIdentity> Accept(IEnumerable<ObjectVersionIdentity> content)
		{

			if (this.PartitionCount == 1)
			{
				foreach (var c in content)
					yield return c;
			}
			else
			{
				foreach (var c in content)
				{
					if (this.IsAccepted(c))
						yield return c;
				}
			}
		}

		/// <summary>
		/// Returns the connector calls that should be processed by the indexer.
		/// </summary>
		/// <param name="content">The content to be filtered.</param>
		/// <returns>The results of the connector calls that should be indexed.</returns>
		public IEnumerable<ConnectorCallResult> Accept(IEnumerable<ConnectorCallResult> content)
		{
			if (this.PartitionCount == 1)
			{
				foreach (var c in content)
					yield return c;
			}
			else
			{
				foreach (var c in content)
				{
					if (this.IsAccepted(GetIdentity(c)))
						yield return c;
				}
			}
		}

		/// <summary>
		/// Returns the object identities that should be processed by the indexer.
		/// </summary>
		/// <typeparam name="TData">Type of the data for each object.</typeparam>
		/// <param name="content">The content to be filtered.</param>
		/// <returns>The objects that should be indexed.</returns>
		public IEnumerable<KeyValuePair<ObjectVersionIdentity, TData>> Accept<TData>(IEnumerable<KeyValuePair<ObjectVersionIdentity, TData>> content)
		{
			if (this.PartitionCount == 1)
			{
				foreach (var c in content)
					yield return c;
			}
			else
			{
				foreach (var c in content)
				{
					if (this.IsAccepted(c.Key))
						yield return c;
				}
			}
		}

		public override bool Equals(object obj)
		{
			if (object.ReferenceEquals(this, obj))
				return true;
			var other = obj as IndexerPartition;
			if (other == null)
				return false;
			return this.PartitionId == other.PartitionId && this.PartitionCount == other.PartitionCount;
		}

		public override int GetHashCode()
		{
			return this.PartitionId.GetHashCode() * 23 + this.PartitionCount.GetHashCode();
		}

		private ObjectIdentity GetIdentity(ConnectorCallResult result)
		{
			if (result.CurrentObjectVersionIdentity != null)
				return result.CurrentObjectVersionIdentity;
			else
				return result.OriginalObjectVersionIdentity;
		}

		private bool IsAccepted(ObjectIdentity identity)
		{
			return ((uint)ObjectIdentity.EqualityComparer.GetHashCode(identity)) % PartitionCount == PartitionId;
		}
	}
}
