/*
 * Describes one entry of the restorePropertiesWithSpecificUser array: a property definition paired
 * with a user, plus a hidden GUID for each entry. Each property is bound both to the configuration
 * editor and to the matching field of each element under
 * $.MFServer.ArchiveRestorePropertiesWithSpecificUserID in the ServerJson mapping. In the editor,
 * both pickers are limited to the built-in Users value list, and each array entry is labelled by
 * its propDef value.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonEditor.Components.Arrays;
using MFiles.VAF.Configuration.JsonMapping;
using System;
using System.Runtime.Serialization;
using MFiles.VAF.Common;
using MFilesAPI;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Replication.Importing.RestorePropertiesWithSpecificUser
{
	/// <example><![CDATA[
	///	"restorePropertiesWithSpecificUser": [
	///		{
	///			"propDef": {
	///				"id": 0,
	///				"alias": "MFBuiltInPropertyDefOwnedBy",
	///				"name": "Owned by",
	///				"properties": null
	///			},
	///			"user": {
	///				"id": 0,
	///				"alias": "Admin",
	///				"name": "Admin",
	///				"properties": null
	///			}
	///		}
	///	]
	/// ]]></example>
	[DataContract]
	[JsonConfEditor(NameMember = "propDef")]
	public class RestorePropertiesWithSpecificUserNode
	{
		#region Class properties

		/// <summary>
		/// The editor offers only property definitions based on the built-in Users value list.
		/// Because EmitDefaultValue is false, a null value is left out of the serialized JSON.
		/// </summary>
		[DataMember(Name = "propDef", EmitDefaultValue = false, Order = 99)]
		[MFPropertyDef(ValueList = MFBuiltInValueList.MFBuiltInValueListUsers)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_RestorePropertiesWithSpecificUser_PropDef")]
		[JsonMapping("ServerJson", "$.MFServer.ArchiveRestorePropertiesWithSpecificUserID/*.PropDefID")]
		public MFIdentifier PropDef { get; set; }

		/// <summary>
		/// Chosen from the items of the same Users value list, so this user and the property
		/// definition refer to one list. It is also omitted from the output when null.
		/// </summary>
		[DataMember(Name = "user", EmitDefaultValue = false, Order = 99)]
		[MFValueListItem(ValueList = MFBuiltInValueList.MFBuiltInValueListUsers)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Replication_Importing_RestorePropertiesWithSpecificUser_User")]
		[JsonMapping("ServerJson", "$.MFServer.ArchiveRestorePropertiesWithSpecificUserID/*.UserID")]
		public MFIdentifier User { get; set; }

		/// <summary>
		/// The initializer gives every newly constructed node its own GUID string, so entries
		/// created in code never share an identifier. ClearOnCopy blanks the value when an entry is
		/// copied in the editor. ArrayElementGuidMapper converts the value for the ServerJson
		/// mapping.
		/// </summary>
		[DataMember(Name = "arrayElementGuid", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(TypeEditor = "guid", Hidden = true, IsRequired = true, ClearOnCopy = true)]
		[JsonMapping("ServerJson", "$.MFServer.ArchiveRestorePropertiesWithSpecificUserID/*.ArrayElementGuid")]
		[JsonValueMapper(typeof(ArrayElementGuidMapper), "ServerJson")]
		public string ArrayElementGuid { get; set; } = Guid.NewGuid().ToString();
		#endregion Class properties
	}
}
