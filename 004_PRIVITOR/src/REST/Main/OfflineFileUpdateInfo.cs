/*
 * Update for one file of an offline object: its file ID, an external file ID and the upload.
 */
namespace BriviNor.Structs.Input {
	public class OfflineFileUpdateInfo {
    
    public int FileID;
    public string externalRepositoryFileID;
    public UploadInfo UploadInfo;
  }
}
