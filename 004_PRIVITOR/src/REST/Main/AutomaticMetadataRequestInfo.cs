/*
 * Holds the input for an automatic metadata request: the uploads, the property values, the object
 * type and version, and the provider IDs to ask.
 */
namespace BriviNor.Structs.Input {
  using System.Collections.Generic;

  public class AutomaticMetadataRequestInfo {
    public List<int> UploadIds;
    public PropertyValue[] PropertyValues;
    public int ObjectType;
    public ObjVer ObjVer;
    public List<string> MetadataProviderIds;
    public string CustomData;
  }
}
