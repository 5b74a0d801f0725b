using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// The IDOL settings of an index, as the server uses them.
	/// </summary>
	[Serializable]
	public class IdolOptions
	{
		public IdolVersion IDOLVersion { get; set; }

		public string IDOLServerHost { get; set; }

		public ushort IDOLServerIndexingPort { get; set; }

		public ushort IDOLServerACIPort { get; set; }

		public ushort DistributedIndexingPort { get; set; }

		public ushort DistributedACIPort { get; set; }

		public ushort DistributedACIPortForDAH { get; set; }

		public ushort DistributedACIPortForDIH { get; set; }

		public string PredefinedIndexName { get; set; }

		public ushort CFSPort { get; set; }

		public bool UseCfs { get; set; }

		public string ImportOriginalEncodingForANSI { get; set; }

		/// <summary>
		/// Whether the language analyzer is used; not set means the default (yes).
		/// </summary>
		public bool? UseLA { get; set; }

		public uint MaxFieldLengthKB { get; set; }

		public uint SamplingFieldLengthKB { get; set; }

		public uint MaxSubFileCount { get; set; }

		public uint MaxTotalSubFileLengthKB { get; set; }

		public uint MaxTotalFileDataLengthKB { get; set; }

		public uint DistributedIndexPropagationThreshold { get; set; }

		public IntegerCollection ObjectTypesSearchedSeparately { get; set; } = new IntegerCollection();

		public uint MetadataIndexingBatchSize { get; set; }

		public uint FiledataIndexingBatchSize { get; set; }

		public bool EnableDRECompactDuringOptimizeVault { get; set; }

		/// <summary>
		/// Further server options, as text.
		/// </summary>
		public string ServerOptions { get; set; }
	}
}
