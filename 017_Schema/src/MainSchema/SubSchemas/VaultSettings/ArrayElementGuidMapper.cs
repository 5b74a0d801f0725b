/*
 * Mapper that accepts every data member and installs itself as the converter, and its conversion
 * leaves the target token exactly as it was.
 */
using MFiles.VAF.Configuration.JsonMapping;
using Newtonsoft.Json.Linq;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings
{
  public class ArrayElementGuidMapper :
    IJsonValueMapper,
    IJsonValueConverter
  {
    public bool CanMap(DataMemberInfo dm, JsonMappingAttribute mapAttr)
    {
      return true;
    }

    public JsonValueMapping CreateMapping(DataMemberInfo dm, JsonMappingAttribute mapAttr, JsonValueMapping mapping)
    {
      mapping.Converter = this;
      return mapping;
    }


    public void ConvertValue(JToken sourceValue, JToken targetValue)
    { }

    /// <summary>
    /// Returning the same instance makes the reverse direction the same no-op.
    /// </summary>
    public IJsonValueConverter Invert()
    {
      return this;
    }
  }
}
