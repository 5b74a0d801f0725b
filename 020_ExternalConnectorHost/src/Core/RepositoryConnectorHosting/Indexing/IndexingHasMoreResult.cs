using System.Runtime.Serialization;
using CyviRel.Common.Types;


namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
	/// <summary>
	/// A response for the "has more" call on <see cref="RepositoryConnectorHost"/>.
	/// </summary>
	/// <remarks>
	/// <para>This class tells the indexer how much data is available on a repository.</para>
	/// </remarks>
	[DataContract(Namespace = CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing.DataContracts.Namespace)]
	public class IndexingHasMoreResult
	{
		/// <summary>
		/// Creates a response indicating that there is data available.
		/// </summary>
		/// <param name="moreObjects">Number of more objects available in the external repository.</param>
		/// <returns>The response instance.</returns>
		public static IndexingHasMoreResult CreateAvailable(uint moreObjects)
		{
			return new IndexingHasMoreResult(moreObjects, IndexerDataAvailability.Available);
		}

		/// <summary>
		/// Creates a response indicating the summary is empty.
		/// </summary>
		/// <returns>The response instance.</returns>
		/// <remarks>
		/// <para>Empty summary does not mean that the repository does not contain any data, but rather
		/// that one run of the indexer on the repository is already finished. However, the repository
		/// can still contain active status information.</para>
		/// </remarks>
		public static IndexingHasMoreResult CreateExhausted()
		{
			return new IndexingHasMoreResult(0, IndexerDataAvailability.IndexerDone);
		}

		/// <summary>
		/// Creates a response indicating that indexing has been aborted.
		/// </summary>
		/// <returns>The created instance.</returns>
		public static IndexingHasMoreResult CreateAborted()
		{
			return new IndexingHasMoreResult(0, IndexerDataAvailability.IndexerAborted);
		}

		/// <summary>
		/// Number of available objects.
		/// </summary>
		[DataMember(IsRequired = true)]
		public uint MoreObjects { get; }

		/// <summary>
		/// What is the repository state
		/// </summary>
		[DataMember(IsRequired = true)]
		public IndexerDataAvailability DataAvailability { get; }

		private IndexingHasMoreResult(uint moreObjects, IndexerDataAvailability dataAvailability)
		{
			this.MoreObjects = moreObjects;
			this.DataAvailability = dataAvailability;
		}
	}
}
