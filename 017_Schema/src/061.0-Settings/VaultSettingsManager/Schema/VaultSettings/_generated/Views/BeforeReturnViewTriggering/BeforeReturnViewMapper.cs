/*
 * Attaches a vault-bound converter to any data member whose underlying type is
 * BeforeReturnViewTriggeringNode. CanMap tests that type, and CreateMapping sets the converter on
 * the given mapping. The parameterless constructor leaves Vault null, so Vault must be set before
 * CreateMapping if the converter is to get a vault.
 */
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Views.BeforeReturnViewTriggering
{
	using System;
	using MFiles.VAF.Configuration;
	using MFiles.VAF.Configuration.JsonMapping;
	
	public class BeforeReturnViewMapper : CyviRel.VaultSettingsManager.IVaultDependentJsonValueMapper
	{
		public MFilesAPI.Vault Vault { get; set; }
		
		public BeforeReturnViewMapper()
		{}
		
		public BeforeReturnViewMapper(MFilesAPI.Vault vault)
		{
			if (null == vault)
				throw new ArgumentNullException("vault");

			this.Vault = vault;
		}
		
		public bool CanMap(DataMemberInfo dm, JsonMappingAttribute mapAttr)
		{
			return typeof(CyviRel.VaultSettingsManager.Schema.VaultSettings.Views.BeforeReturnViewTriggering.BeforeReturnViewTriggeringNode) == dm.UnderlyingType;
		}
		
		/// <summary>
		/// Changes the passed mapping in place and returns that same object.
		/// </summary>
		public JsonValueMapping CreateMapping(DataMemberInfo dm, JsonMappingAttribute mapAttr, JsonValueMapping mapping)
		{
			mapping.Converter = new CyviRel.VaultSettingsManager.Schema.VaultSettings.Views.BeforeReturnViewTriggering.BeforeReturnViewConverter(Vault);
			return mapping;
		}
	}
}
