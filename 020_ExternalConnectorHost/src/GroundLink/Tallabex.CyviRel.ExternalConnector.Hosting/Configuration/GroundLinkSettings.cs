/*
 * Holds the serialized GroundLink trace settings, edited through the VAF JSON configuration
 * editor, and decides for each message whether it should be traced. CanTrace applies three filters
 * in order: the master switch, the level ceiling, then the category flags. GetMaxLevelName turns
 * the ceiling into a localized label, and Clone copies all three settings into a new instance.
 */
using MFiles.VAF.Configuration;
using System.Runtime.Serialization;

namespace CyviRel.ExternalConnectorHost.GroundLink
{
	[DataContract]
	public class GroundLinkTraceOptions
	{
		[DataMember(Name = "enabled", Order = 1)]
		[JsonConfEditor(Label = "$$GroundLink_TraceOptions_Enabled__Label", HelpText = "$$GroundLink_TraceOptions_Enabled__HelpText", DefaultValue = false)]
		public bool Enabled { get; set; } = false;

		[DataMember(Name = "maxLevel", Order = 2)]
		[JsonConfEditor(Label = "$$GroundLink_TraceOptions_MaxLevel__Label", HelpText = "$$GroundLink_TraceOptions_MaxLevel__HelpText", DefaultValue = GroundLinkTraceLevel.Error)]
		public GroundLinkTraceLevel MaxLevel { get; set; } = GroundLinkTraceLevel.Error;

		[DataMember(Name = "categories", Order = 3)]
		[JsonConfEditor(Label = "$$GroundLink_TraceOptions_Categories__Label", HelpText = "$$GroundLink_TraceOptions_Categories__HelpText")]
		public GroundLinkTraceCategory Categories { get; set; }

		public bool CanTrace(GroundLinkTraceLevel level, GroundLinkTraceCategory category = GroundLinkTraceCategory.Default)
		{
			// Must be initialized and running
			if(!Enabled)
				return false;

			// Filter out trace messages that are more specific
			if(level > MaxLevel)
				return false;

			// Filter out trace messages of disabled categories
			if(category != GroundLinkTraceCategory.Default && !Categories.HasFlag(category))
				return false;

			return true;
		}

		public string GetMaxLevelName()
		{
			if(MaxLevel == GroundLinkTraceLevel.Error)
				return Strings.GroundLink_TraceLevel_Error__Label;
			if(MaxLevel == GroundLinkTraceLevel.Warning)
				return Strings.GroundLink_TraceLevel_Warning__Label;
			if(MaxLevel == GroundLinkTraceLevel.Info)
				return Strings.GroundLink_TraceLevel_Info__Label;
			if(MaxLevel == GroundLinkTraceLevel.Verbose)
				return Strings.GroundLink_TraceLevel_Verbose__Label;

			// Any MaxLevel value outside the four named levels falls through to this fixed,
			// unlocalized text.
			return "undefined";
		}

        public virtual GroundLinkTraceOptions Clone()
        {
            return new GroundLinkTraceOptions
            {
                Enabled = this.Enabled,
                MaxLevel = this.MaxLevel,
                Categories = this.Categories,
            };
        }
	}
}
