namespace BriviNor.Structs.Input {
  
	public class ObjectVersionPropertiesInfo {
		public ObjVer ObjVer;

		public System.Collections.Generic.List<PropertyValue> Properties;

		/// <summary>
		/// Indicates whether the given ObjVer can change title.
		/// </summary>
		public bool AllowNameChange;
	}
}
