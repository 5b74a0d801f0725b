/*
 * Plain field-only data holder describing one pinboard update, with no logic of its own.
 */
namespace BriviNor.Structs.Input {
  #region Serializable MAGIC!
  public class PinboardUpdateInfo {
    public string DisplayName;

    public ObjVer ObjVer;

    public string FolderPath;

    public MFilesAPI.MFFolderContentItemType FolderContentItemType;
    #endregion
	}
}
