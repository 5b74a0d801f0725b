namespace BriviNor.Structs.Input
{
	using System;

	/// <summary>
	/// Specifies the object creation information.
	/// </summary>
  public class ObjectCreationInfo
	{
		/// <summary>
		/// The property values of the new object.
		/// </summary>
		public System.Collections.Generic.List<PropertyValue> PropertyValues;

		/// <summary>
		/// Files to be used for creating the object. Empty file object can be given to create objects without files.
		/// </summary>
		public System.Collections.Generic.List<UploadInfo> Files;

		/// <summary>
		/// Objver object specifying which object should be used as a template for new files.
		/// </summary>
		public ObjVer TemplateForFiles;

		/// <summary>
		/// ID of the named ACL to use when creating the object. 
		/// </summary>
		public System.Nullable<int> NamedACL;

		/// <summary>
		/// Custom ACL to use when creating the object.
		/// </summary>
    public AccessControlList ACL;

		/// <summary>
		/// Workflow ID to use when creating the object.
		/// </summary>
		public System.Nullable<int> Workflow;

		/// <summary>
		/// Defines if the object should be created with the basic default settings if no information is specified.
		/// </summary>
		public bool IsBlankTemplate;

		/// <summary>
		/// References to source to copy property values from the source object to the new object.
		/// </summary>
    public System.Collections.Generic.List<SourceObjectFile> SourceObjectFiles;
  }
}
