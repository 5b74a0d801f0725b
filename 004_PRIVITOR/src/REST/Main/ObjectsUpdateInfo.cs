/*
 * Input for updating the properties of one or more object versions, with an optional named ACL and
 * a flag that applies the ACL change to all versions.
 */
namespace BriviNor.Structs.Input {
	#region Serializable MAGIC!
	public class ObjectsUpdateInfo {
    public System.Collections.Generic.List<ObjectVersionPropertiesInfo> MultipleObjectInfo;

    public NamedACL NamedACL;

    public bool ChangeACLForAllVersions;
    #endregion

    #region Construction
		/// <summary>
		/// Wraps one object version and its properties in a list of one entry. NamedACL stays null
		/// and ChangeACLForAllVersions stays false.
		/// </summary>
		public ObjectsUpdateInfo(ObjVer objVer, System.Collections.Generic.List<PropertyValue> properties,
        bool allowNameChange) {
      MultipleObjectInfo = new System.Collections.Generic.List<ObjectVersionPropertiesInfo>();

			ObjectVersionPropertiesInfo item = new ObjectVersionPropertiesInfo();
      item.ObjVer = objVer;
      item.Properties = properties;
      item.AllowNameChange = allowNameChange;
      
			MultipleObjectInfo.Add(item);
    }

		/// <summary>
		/// Leaves MultipleObjectInfo null; the deserializer or the caller must supply the list.
		/// </summary>
		public ObjectsUpdateInfo() { }
		#endregion
	}
}
