/*
 * Changes made to an object while offline: new property values, a comment, newly uploaded files,
 * modified files and the object's file list.
 */
namespace BriviNor.Structs.Input {
  #region Serializable MAGIC!
  public class OfflineObjectUpdateInfo {
  #endregion
    public System.Collections.Generic.List<PropertyValue> PropertyValues;

    public string Comment;

    public System.Collections.Generic.List<UploadInfo> NewFiles;

    public System.Collections.Generic.List<OfflineFileUpdateInfo> ModifiedFiles;

    public System.Collections.Generic.List<ObjectFile> Files;
	}
}
