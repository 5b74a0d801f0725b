namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
	/// <summary>
	/// Names shared by the data contracts of the indexing results.
	/// </summary>
	internal static class DataContracts
	{
		/// <summary>
		/// The XML namespace of the indexing data contracts.
		/// </summary>
		public const string Namespace = "http://schemas.cyvirel.com/ExternalConnectorHost/Indexing";
	}
}
