/*
 * Describes client file-opening settings as four nullable flags and two string lists, each bound
 * to its own key under MFShell in the RegistryJson target. The flags stay null until set, and null
 * values drop out of serialized output. The lists start empty and are filled in place.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.AccessControl;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.FileOperations
{
	[DataContract]
	public class FileOperationsNode
	{


		/// <summary>
		/// The mapping paths spell IDView with a capital D, while the member and data names use
		/// IdView; the stored key follows the path, not the member name.
		/// </summary>
		[DataMember(Name = "alwaysTransferFromIdView", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_FileOperations_AlwaysTransferFromIdView", DefaultValue = true)]
		[JsonMapping("RegistryJson", "$.MFShell.AlwaysTransferFromIDView")]
		public bool? AlwaysTransferFromIdView { get; set; }

		[DataMember(Name = "openingFilesFromIdViewFeatureOn", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_FileOperations_OpeningFilesFromIdViewFeatureOn", DefaultValue = true)]
		[JsonMapping("RegistryJson", "$.MFShell.OpeningFilesFromIDViewFeatureOn")]
		public bool? OpeningFilesFromIdViewFeatureOn { get; set; }

		[DataMember(Name = "openingFilesFromTraditionalFoldersFeatureOn", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_FileOperations_OpeningFilesFromTraditionalFoldersFeatureOn", DefaultValue = false)]
		[JsonMapping("RegistryJson", "$.MFShell.OpeningFilesFromTraditionalFoldersFeatureOn")]
		public bool? OpeningFilesFromTraditionalFoldersFeatureOn { get; set; }

		[DataMember(Name = "openFilesFromIdViewUseDefaultExcludedProcesses", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_FileOperations_OpenFilesFromIdViewUseDefaultExcludedProcesses", DefaultValue = true)]
		[JsonMapping("RegistryJson", "$.MFShell.OpenFilesFromIdViewUseDefaultExcludedProcesses")]
		public bool? OpenFilesFromIdViewUseDefaultExcludedProcesses { get; set; }

		/// <summary>
		/// The initializer gives a newly built node an empty list, and the private setter means
		/// callers add or remove entries rather than replace the list. EmitDefaultValue does not
		/// drop an empty list, because only null counts as the default: an empty list is written as
		/// [], while a null one is omitted.
		/// </summary>
		[DataMember(Name = "extensionsOpenedFromCurrentFolder", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_FileOperations_ExtensionsOpenedFromCurrentFolder")]
		[JsonMapping("RegistryJson", "$.MFShell.ExtensionsOpenedFromCurrentFolder")]
		public List<string> ExtensionsOpenedFromCurrentFolder { get; private set; } = new List<string>();

		/// <summary>
		/// Follows the same empty-list and private-setter rules as the list above. Nothing in this
		/// node ties it to OpenFilesFromIdViewUseDefaultExcludedProcesses; each is written to its
		/// own key independently.
		/// </summary>
		[DataMember(Name = "openFilesFromIdViewExcludedProcesses", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_FileOperations_OpenFilesFromIdViewExcludedProcesses")]
		[JsonMapping("RegistryJson", "$.MFShell.OpenFilesFromIdViewExcludedProcesses")]
		public List<string> OpenFilesFromIdViewExcludedProcesses { get; private set; } = new List<string>();
	}
}
