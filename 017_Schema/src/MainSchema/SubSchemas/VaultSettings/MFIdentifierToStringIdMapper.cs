/*
 * Wraps the library's MFIdentifierToIDMapper so that mapped identifiers are written as id strings
 * rather than numbers. CanMap and CreateMapping each build a fresh base mapper from the current
 * Vault, so a Vault set after construction is picked up.
 */
using MFiles.VAF.Configuration.JsonMapping;
using MFiles.VAF.Configuration.JsonMapping.Converters;
using MFiles.VAF.Configuration.JsonMapping.Mappers;
using Newtonsoft.Json.Linq;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings
{
  public class MFIdentifierToStringIdMapper :
    IVaultDependentJsonValueMapper
  {
    public MFilesAPI.Vault Vault { get; set; }

    public MFIdentifierToStringIdMapper()
    {}

    public MFIdentifierToStringIdMapper(MFilesAPI.Vault vault)
    {
      if (vault == null)
        throw new System.ArgumentNullException(nameof(vault));

      this.Vault = vault;
    }

    public bool CanMap(DataMemberInfo dm, JsonMappingAttribute mapAttr)
    {
      return GetBaseMapper().CanMap(dm, mapAttr);
    }

    public JsonValueMapping CreateMapping(DataMemberInfo dm, JsonMappingAttribute mapAttr, JsonValueMapping mapping)
    {
      // The cast on the next line assumes the base mapper installed an MFIdentiferToIDConverter;
      // any other converter type throws InvalidCastException.
      mapping = GetBaseMapper().CreateMapping(dm, mapAttr, mapping);
      ((MFIdentiferToIDConverter)mapping.Converter).WriteIdAsString = true;
      return mapping;
    }

    private MFIdentifierToIDMapper GetBaseMapper()
    {
      return new MFIdentifierToIDMapper(this.Vault);
    }
  }
}
