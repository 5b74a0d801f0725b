using MFiles.VAF.Configuration.JsonMapping;
using Newtonsoft.Json.Linq;
using System;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings
{
  /// <summary>
  /// Maps enumeration names in the vault to C# naming convention.
  /// Example: "Basic_Client" to "BasicClient".
  /// This code is highly "configuration specific".
  /// </summary>
  public class EnumNameToNameMapper :
    IJsonValueMapper,
    IJsonValueConverter
  {
    public bool CanMap(DataMemberInfo dm, JsonMappingAttribute mapAttr)
    {
      if (dm.UnderlyingType.IsEnum)
        return true;
      return false;
    }

    public IJsonValueConverter Invert()
    {
      return this;
    }

    public JsonValueMapping CreateMapping(DataMemberInfo dm, JsonMappingAttribute mapAttr, JsonValueMapping mapping)
    {
      mapping.Converter = this;
      return mapping;
    }

    public void ConvertValue(JToken sourceValue, JToken targetValue)
    {
      if (sourceValue.Type != JTokenType.String)
        return;

      string json = sourceValue.Value<string>();
      json = json.Replace(" ", "");
      (new JObjectHelper()).ReplaceValue(targetValue, new JValue(json));
    }
  }
}
