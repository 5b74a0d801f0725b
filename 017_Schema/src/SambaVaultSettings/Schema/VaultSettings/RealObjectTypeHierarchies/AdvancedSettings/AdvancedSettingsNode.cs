/*
 * Holds three optional integer limits for real object type hierarchies. Each maps with ClientJson
 * mode under $.Common.RealOTHierarchies, not into the server JSON used by the PDF converter nodes.
 * The editor shows defaults of 10000, 1000 and 50, each with a lower bound of 0.
 */
using MFiles.VAF.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Runtime.Serialization;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.RealObjectTypeHierarchies.AdvancedSettings
{
	[DataContract]
	public class AdvancedSettingsNode
	{
		/// <summary>
		/// The C# name Cachesize differs in case from the data member name cacheSize; only the
		/// DataMember name appears in the serialized data.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 99, Name = "cacheSize")]
		[JsonConfIntegerEditor(
			 Label = "$$$__Label",
			 HelpText = "$$$__HelpText",
			 ResourceIdPrefix = "RealObjectTypeHierarchies_AdvancedSettings_CacheSize",
			 DefaultValue = 10000,
			 Min = 0
		)]
		[JsonMapping(ConfigurationMode.ClientJson, "$.Common.RealOTHierarchies.CacheSize")]
		public int? Cachesize { get; set; }

		/// <summary>
		/// A null value is omitted when serialized, and the editor then presents the default of
		/// 1000.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 99, Name = "maxItemsPerLevel")]
		[JsonConfIntegerEditor(
			 Label = "$$$__Label",
			 HelpText = "$$$__HelpText",
			 ResourceIdPrefix = "RealObjectTypeHierarchies_AdvancedSettings_MaxItemsPerLevel",
			 DefaultValue = 1000,
			 Min = 0
		)]
		[JsonMapping(ConfigurationMode.ClientJson, "$.Common.RealOTHierarchies.MaxItemsPerLevel")]
		public int? MaxItemsPerLevel { get; set; }

		[DataMember(EmitDefaultValue = false, Order = 99, Name = "maxSearchResults")]
		[JsonConfIntegerEditor(
			 Label = "$$$__Label",
			 HelpText = "$$$__HelpText",
			 ResourceIdPrefix = "RealObjectTypeHierarchies_AdvancedSettings_MaxSearchResults",
			 DefaultValue = 50,
			 Min = 0
		)]
		[JsonMapping(ConfigurationMode.ClientJson, "$.Common.RealOTHierarchies.MaxSearchResults")]
		public int? MaxSearchResults { get; set; }
	}
}
