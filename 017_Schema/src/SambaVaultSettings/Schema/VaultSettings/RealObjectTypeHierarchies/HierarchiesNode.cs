/*
 * Describes one entry in the list of real object type hierarchies: a name, two property references
 * and a generated element GUID. Each member maps through a [*] path, so every list item becomes
 * one element of $.Common.RealOTHierarchies.Hierarchies in client JSON. The class-level editor
 * attribute labels each item in the editor by its hierarchyName value.
 */
using MFiles.VAF.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Runtime.Serialization;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.RealObjectTypeHierarchies.Hierarchies
{
	[DataContract]
	[JsonConfEditor
	(
		NameMember = "hierarchyName"
	)]
	public class HierarchiesNode
	{
		[DataMember(EmitDefaultValue = false, Order = 1, Name = "hierarchyName")]
		[JsonConfEditor
		(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "RealObjectTypeHierarchies_Hierarchies_HierarchyName"
		)]
		[JsonMapping(ConfigurationMode.ClientJson, "$.Common.RealOTHierarchies.Hierarchies[*].HierarchyName")]
		public string HierarchyName { get; set; }
		/// <summary>
		/// The property picker requires a value and accepts only lookup or multi-select lookup
		/// properties, while hierarchyProp below accepts single lookups only.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 1, Name = "lookupProp")]
		[MFPropertyDef
		(
			AllowEmpty = false,
			Datatypes = new[] {
				MFilesAPI.MFDataType.MFDatatypeLookup,
				MFilesAPI.MFDataType.MFDatatypeMultiSelectLookup
			}

		)]
		[JsonConfEditor
		(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "RealObjectTypeHierarchies_Hierarchies_LookupProp"
		)]
		[JsonMapping(ConfigurationMode.ClientJson, "$.Common.RealOTHierarchies.Hierarchies[*].LookupProp")]

		public MFIdentifier LookupProp { get; set; }


		[DataMember(EmitDefaultValue = false, Order = 99, Name = "hierarchyProp")]
		[MFPropertyDef
		(
			AllowEmpty = false,
			Datatypes = new[] {
				MFilesAPI.MFDataType.MFDatatypeLookup
			}

		)]
		[JsonConfEditor
		(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "RealObjectTypeHierarchies_Hierarchies_HierarchyProp"
		)]
		[JsonMapping(ConfigurationMode.ClientJson, "$.Common.RealOTHierarchies.Hierarchies[*].HierarchyProp")]
		public MFIdentifier HierarchyProp { get; set; }

		/// <summary>
		/// Each new instance gets a fresh GUID string. The editor keeps it hidden and required, and
		/// clears it when an item is copied.
		/// </summary>
		[JsonMapping(ConfigurationMode.ClientJson, "$.Common.RealOTHierarchies.Hierarchies[*].ArrayElementGuid")]
		[JsonValueMapper(typeof(ArrayElementGuidMapper), ConfigurationMode.ClientJson)]
		[DataMember(EmitDefaultValue = false, Order = 99, Name = "arrayElementGuid")]
		[JsonConfEditor
			   (
				   TypeEditor = "guid",
				   Hidden = true,
				   IsRequired = true,
				   ClearOnCopy = true
			   )]

		public string ArrayElementGuid { get; set; } = System.Guid.NewGuid().ToString();
	}
}
