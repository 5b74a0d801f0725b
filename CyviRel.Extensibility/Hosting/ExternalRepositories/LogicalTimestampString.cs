using System;

namespace CyviRel.Extensibility.Hosting.ExternalRepositories
{
	/// <summary>
	/// A logical timestamp in the connector host's form: when it was made, and the indexer's state as a string.
	/// </summary>
	[Serializable]
	public class LogicalTimestampString
	{
		public DateTime CreatedAtUtc { get; set; }

		public string Timestamp { get; set; }
	}
}
