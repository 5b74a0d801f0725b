/*
 * Selects list members that carry a VaultElementReferenceAttribute and maps them with
 * MFIdentifiersToCommaSeparatedIdsConverter, passing the attribute's AttributeType as the element
 * type to resolve.
 */
using Newtonsoft.Json.Linq;
using MFiles.VAF.Configuration.JsonMapping;
using System.Linq;
using MFilesAPI;
using System;
using MFiles.VAF.Configuration;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings
{
  [Obsolete("Configuration UI will not be able to represent these values correctly. Use ArrayElementGuidMapper.")]
  class MFIdentifiersToCommaSeparatedIdsMapper :
    IVaultDependentJsonValueMapper
  {
    public MFilesAPI.Vault Vault { get; set; }

    public MFIdentifiersToCommaSeparatedIdsMapper()
    { }

    public MFIdentifiersToCommaSeparatedIdsMapper(Vault vault)
    {
      if (vault == null)
        throw new ArgumentNullException(nameof(vault));

      this.Vault = vault;
    }

    public bool CanMap(DataMemberInfo dm, JsonMappingAttribute mapAttr)
    {
      return
        dm.IsList &&
        GetVaultElementReferenceAttribute(dm) != null;
    }

    public JsonValueMapping CreateMapping(DataMemberInfo dm, JsonMappingAttribute mapAttr, JsonValueMapping mapping)
    {
      // Relies on CanMap having returned true, because without the attribute this dereferences
      // null. Vault must be set by then, since the converter constructor rejects null.
      var elementType = GetVaultElementReferenceAttribute(dm).AttributeType;
      mapping.Converter = new MFIdentifiersToCommaSeparatedIdsConverter(this.Vault, elementType);
      return mapping;
    }

    public VaultElementReferenceAttribute GetVaultElementReferenceAttribute(DataMemberInfo dm)
    {
      // An attribute on the member itself wins; otherwise the first attribute on the underlying
      // type whose RefMember equals the member's name is used, or null if none matches.
      var vea = dm.GetAttribute<VaultElementReferenceAttribute>();
      if (vea != null)
        return vea;

      return
        dm.UnderlyingType
        .GetCustomAttributes(false)
        .Select((a) => { return a as VaultElementReferenceAttribute; })
        .Where((a) => { return a != null && a.RefMember == dm.Name; })
        .FirstOrDefault();
    }
  }
}
