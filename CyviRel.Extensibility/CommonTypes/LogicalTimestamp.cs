using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// A position of an indexer, which the server stores and hands back with the next indexing request.
	/// </summary>
	[Serializable]
	public class LogicalTimestamp
	{
		/// <summary>
		/// How two timestamps are compared.
		/// </summary>
		public enum TimestampComparison
		{
			Full,

			/// <summary>Compares all but the position string itself.</summary>
			OmitTimestamp,
		}

		public LogicalTimestamp()
		{
		}

		/// <summary>
		/// A string timestamp (the connector host's own form).
		/// </summary>
		public LogicalTimestamp(CyviRel.Extensibility.Hosting.ExternalRepositories.LogicalTimestampString value)
		{
			this.TimestampType = LogicalTimestampType.ExternalConnectorString;
			this.Value.String = value;
		}

		/// <summary>
		/// A copy of a timestamp.
		/// </summary>
		public LogicalTimestamp(LogicalTimestamp other)
		{
			this.TimestampType = other.TimestampType;
			this.Value.Long = other.Value.Long;
			if (other.Value.String != null)
				this.Value.String = new CyviRel.Extensibility.Hosting.ExternalRepositories.LogicalTimestampString { CreatedAtUtc = other.Value.String.CreatedAtUtc, Timestamp = other.Value.String.Timestamp };
		}

		public LogicalTimestampType TimestampType { get; set; }

		public LogicalTimestampValue Value { get; set; } = new LogicalTimestampValue();

		/// <summary>
		/// A timestamp that the server ignores (does not store).
		/// </summary>
		public static LogicalTimestamp Ignored()
		{
			return new LogicalTimestamp { TimestampType = LogicalTimestampType.Ignored };
		}

		/// <summary>
		/// True if the timestamp holds no position (a new index), for a timestamp of the given form.
		/// </summary>
		public bool IsBaseline(LogicalTimestampType type)
		{
			switch (this.TimestampType)
			{
			case LogicalTimestampType.Ignored:
				return true;
			case LogicalTimestampType.ExternalConnectorLong:
				return this.Value.Long == 0;
			default:
				return this.TimestampType != type && type != LogicalTimestampType.ExternalConnectorString
					|| string.IsNullOrEmpty(this.Value.String?.Timestamp);
			}
		}

		public string GetTimestampAsString()
		{
			return this.TimestampType == LogicalTimestampType.ExternalConnectorLong ? this.Value.Long.ToString() : this.Value.String?.Timestamp;
		}

		public bool Equals(LogicalTimestamp other, TimestampComparison comparison)
		{
			if (other == null)
				return false;
			if (other.TimestampType != this.TimestampType || other.Value.Long != this.Value.Long)
				return false;
			if ((other.Value.String == null) != (this.Value.String == null))
				return false;
			if (this.Value.String == null)
				return true;
			return other.Value.String.CreatedAtUtc == this.Value.String.CreatedAtUtc
				&& (comparison == TimestampComparison.OmitTimestamp || other.Value.String.Timestamp == this.Value.String.Timestamp);
		}
	}

	/// <summary>
	/// The value of a logical timestamp, by its form.
	/// </summary>
	[Serializable]
	public class LogicalTimestampValue
	{
		public long Long { get; set; }

		public CyviRel.Extensibility.Hosting.ExternalRepositories.LogicalTimestampString String { get; set; }
	}
}
