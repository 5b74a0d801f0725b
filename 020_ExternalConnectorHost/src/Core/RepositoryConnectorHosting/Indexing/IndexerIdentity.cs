using System;
using System.Runtime.Serialization;
using CyviRel.Common.Types;
using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing;


namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
	/// <summary>
	/// An immutable identification for an indexer.
	/// </summary>
	/// <remarks>
	/// <para>This is basically a tuple of the <see cref="IndexInfo"/> structure and an <see cref="IndexerPartition"/> object.</para>
	/// </remarks>
	[DataContract(Namespace = DataContracts.Namespace)]
	public struct IndexerIdentity
	{

		///<inheritdoc cref="CyviRel.Common.Types.IndexInfo"/>
		[DataMember(IsRequired = true)]
		public IndexInfo IndexInfo { get; set; }

		///<inheritdoc cref="CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing.IndexerPartition"/>
		[DataMember(IsRequired = true)]
		public IndexerPartition Partition { get; set; }

		/// <summary>
		/// Creates an <see cref="IndexerIdentity"/> instance for a partition indexer.
		/// </summary>
		/// <param name="connectionId">ID of the connection.</param>
		/// <param name="partition">Indexer partition.</param>
		/// <param name="dataType">Type of the data to be indexed.</param>
		/// <returns></returns>
		public static IndexerIdentity ForPartition(string connectionId, IndexerPartition partition, IndexedDataType dataType)
		{
			return new IndexerIdentity
			{
				IndexInfo = new IndexInfo
				{
					ExternalRepository = connectionId,
					IndexedDataType = dataType
				},
				Partition = partition
			};
		}
	}
}
