/*
 * Holds the external key vault settings that are edited in the configuration editor and written
 * into server JSON under $.MFServer.ExternalKeyVaults. Each scalar member pairs a DataMember name
 * for the editor's JSON with a JsonMapping path that places the value in the server structure,
 * while the KeyVaults list has no mapping path of its own here. The Order values serialize the
 * chosen vault first, the vault list second and the two cache times after it.
 */
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Security.ExternalKeyVaults
{
	using System;
	using System.Collections.Generic;
	using MFiles.VAF.Configuration.JsonEditor;
	using System.ComponentModel;
	using System.Runtime.Serialization;
	using MFilesAPI;
	
	
	[DataContract()]
	public class ExternalKeyVaultsNode
	{
		
		/// <summary>
		/// The options editor takes its choices from the dynamic list named "KeyVaults", so the
		/// stored string is one picked from that list; with EmitDefaultValue = false a null value
		/// is left out of the JSON.
		/// </summary>
		[DataMember(Name = "externalKeyVaultForNewEncryptionKeys", EmitDefaultValue = false, Order = 1)]
		[MFiles.VAF.Configuration.JsonConfEditorAttribute(Label = "$$$__Label", TypeEditor="options", HelpText = "$$$__HelpText", ResourceIdPrefix = "Security_ExternalKeyVaults_ExternalKeyVaultForNewEncryptionKeys")]
		[MFiles.VAF.Configuration.DynamicList.DynamicListSubscriber( ListName = "KeyVaults")]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("ServerJson", "$.MFServer.ExternalKeyVaults.ExternalKeyVaultForNewEncryptionKeys")]
		public string ExternalKeyVaultForNewEncryptionKeys
		{
			get;
			set;
		}
		
		/// <summary>
		/// Nullable, so an unset value is omitted rather than written; an explicit 0 is still
		/// written, because only null is the default for Nullable&lt;int&gt;.
		/// </summary>
		[DataMember(Name = "updateKeyCacheTimeInMinutes", EmitDefaultValue = false, Order = 3)]
		[MFiles.VAF.Configuration.JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Security_ExternalKeyVaults_UpdateKeyCacheTimeInMinutes", DefaultValue = 5)]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("ServerJson", "$.MFServer.ExternalKeyVaults.UpdateKeyCacheTimeInMinutes")]
		public System.Nullable<int> UpdateKeyCacheTimeInMinutes
		{
			get;
			set;
		}
		
		[DataMember(Name = "maximumKeyCacheTimeInMinutes", EmitDefaultValue = false, Order = 4)]
		[MFiles.VAF.Configuration.JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Security_ExternalKeyVaults_MaximumKeyCacheTimeInMinutes", DefaultValue = 60)]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("ServerJson", "$.MFServer.ExternalKeyVaults.MaximumKeyCacheTimeInMinutes")]
		public System.Nullable<int> MaximumKeyCacheTimeInMinutes
		{
			get;
			set;
		}
		
		/// <summary>
		/// Starts as an empty list, and the private setter means outside code adds to this instance
		/// instead of replacing it.
		/// </summary>
		[DataMember(Name = "keyVaults", EmitDefaultValue = false, Order = 2)]
		[MFiles.VAF.Configuration.JsonConfEditorAttribute(Label = "$$$__Label", ChildName="$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Security_ExternalKeyVaults_KeyVaults")]
		public System.Collections.Generic.List<CyviRel.VaultSettingsManager.Schema.VaultSettings.Security.ExternalKeyVaults.KeyVaults.KeyVaultsNode> KeyVaults { get; private set; } = new List<KeyVaults.KeyVaultsNode>();
	}
}
