/*
 * Groups the vault's security settings into one node of the settings tree: a login-name compliance
 * flag mapped straight to server JSON, plus three child nodes for electronic signatures, external
 * key vaults and sensitive information. All four members share Order 99, so Order does not
 * separate them. Only the three child nodes carry a Security attribute with ChangeBy set to the
 * VaultSettings user level; the flag has none. The child nodes have no JsonMapping here, so their
 * server paths come from the members inside each child class.
 */
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Security
{
	using System;
	using MFiles.VAF.Configuration.JsonEditor;
	using System.ComponentModel;
	using System.Runtime.Serialization;
	using MFilesAPI;
	
	
	[DataContract()]
	public class SecurityNode
	{
		
		/// <summary>
		/// Nullable, so with EmitDefaultValue = false only an unset flag is omitted, and an
		/// explicit false is still written. The ShowWhen expression finds this member among its
		/// parent's children and tests whether its value is truthy or is '', false, 0 or of zero
		/// length.
		/// </summary>
		[DataMember(Name = "allowLoginNameChangeWith21CfrPart11Compliance", EmitDefaultValue = false, Order = 99)]
		[MFiles.VAF.Configuration.JsonConfEditorAttribute(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Security_AllowLoginNameChangeWith21CfrPart11Compliance", DefaultValue = false, ShowWhen = ".parent._children{.key == 'allowLoginNameChangeWith21CfrPart11Compliance' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("ServerJson", "$.MFServer.AllowLoginNameChangeWith21CFRPart11Compliance")]
		public System.Nullable<bool> AllowLoginNameChangeWith21CfrPart11Compliance
		{
			get;
			set;
		}
		
		/// <summary>
		/// Child node with no initializer, so it stays null until assigned and is then left out of
		/// the JSON.
		/// </summary>
		[DataMember(Name = "electronicSignatures", EmitDefaultValue = false, Order = 99)]
		[MFiles.VAF.Configuration.JsonConfEditorAttribute(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Security_ElectronicSignatures")]
		[MFiles.VAF.Configuration.Security( ChangeBy = MFiles.VAF.Configuration.SecurityAttribute.UserLevel.VaultSettings)]
		public CyviRel.VaultSettingsManager.Schema.VaultSettings.Security.ElectronicSignatures.ElectronicSignaturesNode ElectronicSignatures
		{
			get;
			set;
		}
		
		[DataMember(Name = "externalKeyVaults", EmitDefaultValue = false, Order = 99)]
		[MFiles.VAF.Configuration.JsonConfEditorAttribute(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Security_ExternalKeyVaults")]
		[MFiles.VAF.Configuration.Security( ChangeBy = MFiles.VAF.Configuration.SecurityAttribute.UserLevel.VaultSettings)]
		public CyviRel.VaultSettingsManager.Schema.VaultSettings.Security.ExternalKeyVaults.ExternalKeyVaultsNode ExternalKeyVaults
		{
			get;
			set;
		}
		
		[DataMember(Name = "mfadminSensitiveInfo", EmitDefaultValue = false, Order = 99)]
		[MFiles.VAF.Configuration.JsonConfEditorAttribute(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Security_MfadminSensitiveInfo")]
		[MFiles.VAF.Configuration.Security( ChangeBy = MFiles.VAF.Configuration.SecurityAttribute.UserLevel.VaultSettings)]
		public CyviRel.VaultSettingsManager.Schema.VaultSettings.Security.MfadminSensitiveInfo.MfadminSensitiveInfoNode MfadminSensitiveInfo
		{
			get;
			set;
		}
	}
}
