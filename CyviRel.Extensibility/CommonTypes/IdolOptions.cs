using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	[Serializable]
	public class IdolOptions
	{
		public ushort CFSPort { get; set; }

		public ushort DistributedACIPort { get; set; }

		public ushort DistributedACIPortForDAH { get; set; }

		public ushort DistributedACIPortForDIH { get; set; }

		public ushort DistributedIndexingPort { get; set; }

		public uint DistributedIndexPropagationThreshold { get; set; }

		public bool EnableDRECompactDuringOptimizeVault { get; set; }

		public uint FiledataIndexingBatchSize { get; set; }

		public ushort IDOLServerACIPort { get; set; }

		public string IDOLServerHost { get; set; }

		public ushort IDOLServerIndexingPort { get; set; }

		public CyviRel.Common.Types.IdolVersion IDOLVersion { get; set; }

		public string ImportOriginalEncodingForANSI { get; set; }

		public uint MaxFieldLengthKB { get; set; }

		public uint MaxSubFileCount { get; set; }

		public uint MaxTotalFileDataLengthKB { get; set; }

		public uint MaxTotalSubFileLengthKB { get; set; }

		public uint MetadataIndexingBatchSize { get; set; }

		public CyviRel.Common.Types.IntegerCollection ObjectTypesSearchedSeparately { get; set; }

		public object PredefinedIndexName { get; set; }

		public uint SamplingFieldLengthKB { get; set; }

		public object ServerOptions { get; set; }

		public bool UseCfs { get; set; }

		public object UseLA { get; set; }

	}
}
