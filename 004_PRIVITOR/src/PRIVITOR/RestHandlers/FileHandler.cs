/*
 * Serves the file endpoints of a REST handler over a document vault. It uploads content in blocks
 * into temporary upload sessions and commits that content onto objects inside a check-out scope.
 * It streams single files, whole zip archives and single zip entries to the HTTP response, and
 * produces PDF or XOD renderings with annotations merged in. Every upload goes through
 * UploadFileToMFiles, which copies a stream in blocks of at most 512000 bytes and may commit;
 * additions and replacements then bind the upload ID to a file while a CheckOutScope holds the
 * object. Downloads resolve an object version and file, may swap in the latest checked-in copy of
 * a file written before the check-out, and read blocks from a download session. Annotation routes
 * find annotation objects by searching two target properties, and GetAnnotationTarget parses those
 * same properties back into a target object and file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using BriviNor.Exceptions;

namespace PRIVITOR.RestHandlers
{
    /// <summary>
    /// Methods marked RawOutput return void and write headers and body to HttpContext.Response
    /// themselves. The other routed methods return data structures. All vault access goes through
    /// LogicContext.Vault, and request values come from HttpContext or GetParameter.
    /// </summary>
    public class FileHandler
        : RestHandler
    {
        /// <summary>
        /// Uploads request content into temporary upload sessions without attaching it to any
        /// object. The returned UploadInfo carries the upload ID that the AddFile overload taking
        /// UploadInfo entries, or the ReplaceFile overload taking an UploadInfo, can later commit
        /// onto an object. The Union holds one UploadInfo in single-file mode and an array
        /// otherwise.
        /// </summary>
        [RestMethod("/filesws", Method = "POST")]
        [RestMethod("/files", Method = "POST")]
        public BriviNor.Structs.Union<BriviNor.Structs.UploadInfo, BriviNor.Structs.UploadInfo[]>
            UploadTemporaryFile()
        {
            // The singleFile value is optional and compared after lowercasing, so "True" and
            // "TRUE" behave like "true". Any value other than true or false acts as if it were
            // absent.
            string singleFileMode = this.HttpContext.Request["singleFile"];
            if (singleFileMode != null)
                singleFileMode = singleFileMode.ToLower();
            // Multipart bodies are handled one posted part at a time. Any other content type is
            // taken as the raw bytes of exactly one file.
            if (this.HttpContext.Request.ContentType.StartsWith("multipart/form-data"))
            {
                // Without an explicit mode, the result shape follows the request: exactly one
                // posted part yields a single UploadInfo, and zero or several yield an array. For
                // example, two parts and no singleFile value give an array of two.
                bool singleFile = this.HttpContext.Request.Files.Count == 1;
                // "true" insists on exactly one posted part and throws ArgumentException
                // otherwise. "false" forces the array shape even for a single part.
                if (singleFileMode == "true")
                {
                    if (!singleFile)
                        throw new System.ArgumentException("Only one file is allowed when using singleFile mode");
                }
                else if (singleFileMode == "false")
                    singleFile = false;
                return this.UploadFormFiles(singleFile);
            }
            else
            {
                // A raw body can only carry one file, so an explicit request for array mode is
                // rejected here instead of returning a one-element array.
                if (singleFileMode == "false")
                    throw new System.ArgumentException("Use multipart/form-data encoding when uploading multiple files");
                // The raw body is uploaded with an empty extension. The response carries no title
                // or extension, only the upload ID and the byte count from Content-Length.
                return new BriviNor.Structs.Union<BriviNor.Structs.UploadInfo, BriviNor.Structs.UploadInfo[]>(
                    new BriviNor.Structs.UploadInfo
                    (
                        UploadID: this.UploadFileToMFiles(this.HttpContext.Request.InputStream, this.HttpContext.Request.ContentLength, fileExtension: ""),
                        Title: null,
                        Extension: null,
                        Size: this.HttpContext.Request.ContentLength
                    ));
            }
        }
        
        /// <summary>
        /// Copies a vault file to a folder through SkyDriveAPI and returns the link string it
        /// reports. The whole file is first read into a MemoryStream. It is then handed over with
        /// the escaped file name, the target folder and the caller's access token, asking for an
        /// edit link.
        /// </summary>
        [RestMethod("/share/skydrive", Method = "PUT")]
        public BriviNor.Structs.SkyDriveLink ShareSkyDrive(BriviNor.Structs.Input.SkydriveUploadObject skydriveUploadObj)
        {
            //Get SkyDrive file
            var fileObjVer = skydriveUploadObj.ObjVer.toMFType();
            // The latest-version flag is taken from the requested ObjVer itself, so one call
            // serves both requests for the latest version and requests for a fixed version number.
            var objectInfo = this.LogicContext.Vault.ObjectOperations.GetObjectInfo(fileObjVer, fileObjVer.IsLatest());
            var sdFile = Parser.GetFileFromFiles(objectInfo.Files, skydriveUploadObj.FileVer.toMFType(), objectInfo);

            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                // The session reports the total FileSize up front. The loop below reads at most
                // 512000 bytes per call at the running offset.
                var downloadSession = this.LogicContext.Vault.ObjectFileOperations.DownloadFileInBlocks_BeginEx2(objectInfo.ObjVer.ObjID, sdFile.FileVer);
                long downloadedSize = 0;
                string fileName = sdFile.Title;
                fileName = PRIVITOR.Utils.Helper.EscapeDocumentFileName(fileName);

                if (!string.IsNullOrEmpty(sdFile.Extension))
                    fileName = string.Format("{0}.{1}", fileName, sdFile.Extension);

                while (downloadSession.FileSize - downloadedSize > 0)
                {
                    // Each block is the smaller of 512000 and the bytes still missing. For a
                    // 1,100,000-byte file the reads are 512000, 512000 and 76000 bytes.
                    int blockSize = System.Math.Min(512000, (int)(downloadSession.FileSize - downloadedSize));
                    var chunk = (byte[])this.LogicContext.Vault.ObjectFileOperations.DownloadFileInBlocks_ReadBlock(downloadSession.DownloadID, blockSize, downloadedSize);
                    stream.Write(chunk, 0, chunk.Length);
                    // The offset advances by the length actually returned, so a shorter block from
                    // the server is followed by a read at the right position.
                    downloadedSize += chunk.Length;
                }

                //Reset the stream so SharedLocations can read from the beginning
                stream.Position = 0;

                //We must do an empty read here (length 0) to complete the download. 
                //Otherwise the file downloader will get stuck in BeginSession until you restart the web server
                this.LogicContext.Vault.ObjectFileOperations.DownloadFileInBlocks_ReadBlock(downloadSession.DownloadID, 1, downloadedSize);

                SharedLocations.SkyDriveAPI skyDriveAPI = new SharedLocations.SkyDriveAPI();
                string uniqueResourceId;
                string result = skyDriveAPI.UploadFile(stream, fileName, skydriveUploadObj.FolderName, skydriveUploadObj.AccessToken, SharedLocations.SkyDriveAPI.LinkType.edit, out uniqueResourceId);
                return new BriviNor.Structs.SkyDriveLink() { link = result };
            }
        }

        /// <summary>
        /// Passes a link through SkyDriveAPI.ShortLink and wraps the result in the same
        /// SkyDriveLink shape the share route returns.
        /// </summary>
        [RestMethod("/share/skydrive/Shorten", Method = "PUT")]
        public BriviNor.Structs.SkyDriveLink ShortLink(BriviNor.Structs.SkyDriveLink link)
        {
            SharedLocations.SkyDriveAPI skyDriveAPI = new SharedLocations.SkyDriveAPI();
            return new BriviNor.Structs.SkyDriveLink 
            { 
                link = skyDriveAPI.ShortLink(link.link) 
            };
        }
        /// <summary>
        /// Replaces the content of one existing file from a multipart or raw request body and
        /// adjusts its extension to the uploaded name. The file is located by ID and external
        /// repository ID within the requested version. The upload is committed onto it inside a
        /// CheckOutScope, and the resulting object version is returned.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/files/(file)", Method = "PUT", Extension = "GARTANO")]
        [RestMethod("/objects/(type)/(objectid)/(version)/files/(file)/content", Method = "PUT")]
		public BriviNor.Structs.ObjectVersion ReplaceFile(string typeID, string id, string version, string fileIDstr)
        {
            // IDParser builds the ObjVer from the three route segments. The file segment is parsed
            // separately into a FileVer, whose ID and ExternalRepositoryFileID are what the lookup
            // below compares.
            PRIVITOR.Utils.IDParser IDParser = new PRIVITOR.Utils.IDParser(this.LogicContext);
            var objVer = IDParser.GetObjVer(typeID, id, version);

            var fileID = Parser.GetFileVer(fileIDstr);
            string oldFilename = null;
            string title = null;
            string extension = null;

            // Only the posted file names are read here, to pick up a new extension. With several
            // parts the last one wins, and a raw body posts no parts, which leaves extension null.
            // Path.GetFileName drops any client-side directory, so "C:\docs\plan.xlsx" gives title
            // "plan.xlsx" and extension "xlsx".
            foreach (string key in this.HttpContext.Request.Files)
            {
                HttpPostedFile file = this.HttpContext.Request.Files[key];
                Stream uploadedStream = file.InputStream;
                title = Path.GetFileName(file.FileName);
                var extensionIndex = title.LastIndexOf('.');
                if (extensionIndex > -1)
                    extension = title.Substring(extensionIndex + 1);
            }

            var objectInfo = this.LogicContext.Vault.ObjectOperations.GetObjectInfo(objVer, objVer.IsLatest());

            // Every change to the object happens inside this scope. Commit is reached only after
            // the upload has been bound to the file, so an exception at any earlier step never
            // commits.
            using (var checkOut = new PRIVITOR.Utils.CheckOutScope(this.LogicContext, objectInfo))
            {
                MFilesAPI.FileVer file = null;
                // The search walks the files of the version read before check-out, and a match
                // needs both the numeric ID and the external repository ID to agree. The existing
                // extension is used when the upload gave none, and the existing title is kept for
                // the rename.
                foreach (MFilesAPI.ObjectFile fileToCheck in objectInfo.Files)
                {
                    if (fileToCheck.ID == fileID.ID && fileToCheck.ExternalRepositoryFileID == fileID.ExternalRepositoryFileID)
                    {
                        file = fileToCheck.FileVer;
                        if (extension == null)
                            extension = fileToCheck.Extension;
                        if (oldFilename != null)
                            break;
                        oldFilename = fileToCheck.Title;
                        break;
                    }
                }

                // A file that is not on the object is reported with the object's ID, version and
                // type before any upload session is opened.
                if (file == null)
                    throw new System.ArgumentException(string.Format("File ID {0} is not present on object ID {1}, version {2}, type {3}.", new BriviNor.Structs.FileVer(fileID).IdAsString(), new BriviNor.Structs.ObjVer(objVer).IdAsString(), new BriviNor.Structs.ObjVer(objVer).VersionAsString(), objVer.Type));

                //get the stream and length from the input stream or from the files array, depending on the request type
                System.IO.Stream inputStream;
                long fileLength;
                // A multipart request must carry exactly one posted part, whose own stream and
                // length are used. Any other content type streams the whole request body, with
                // Content-Length as the size.
                if (this.HttpContext.Request.ContentType.StartsWith("multipart/form-data"))
                {
                    if (this.HttpContext.Request.Files.Count != 1)
                        throw new System.ArgumentException("There must be exactly one file present in the request when replacing file");
                    var postedFile = this.HttpContext.Request.Files[0];
                    inputStream = postedFile.InputStream;
                    fileLength = postedFile.ContentLength;
                }
                else
                {
                    inputStream = this.HttpContext.Request.InputStream;
                    fileLength = this.HttpContext.Request.ContentLength;
                }

                // The content is first copied into a temporary upload session tagged with the
                // chosen extension, and only then bound to the existing FileVer. The same length
                // is passed to both steps.
                int uploadID = UploadFileToMFiles(inputStream, fileLength, fileExtension: extension);
                this.LogicContext.Vault.ObjectFileOperations.UploadFileCommitEx(uploadID, checkOut.ObjectVersion.ObjVer.ObjID, file, fileLength);
                checkOut.Commit();

                MFilesAPI.ObjectVersion renamedObject;
                // If the scope still reports the object as checked out after Commit, the version
                // is re-read from the vault; otherwise the scope's own ObjectVersion is used as it
                // is.
                if (checkOut.ObjectVersion.ObjectCheckedOut)
                    renamedObject = this.LogicContext.Vault.ObjectOperations.GetObjectInfo(checkOut.ObjectVersion.ObjVer);
                else
                    renamedObject = checkOut.ObjectVersion;

                //also rename the file so we get the new title uploaded
                renamedObject = this.LogicContext.Vault.ObjectFileOperations.RenameFile(renamedObject.ObjVer, file, oldFilename, extension, true);
                // The returned version is the one RenameFile produced, which gave the replaced
                // file its previous title and the chosen extension. For example, an existing
                // "Budget.xls" replaced by an upload named "Budget v2.xlsx" ends as "Budget.xlsx".
                return new BriviNor.Structs.ObjectVersion(renamedObject);
            }
        }
		
		/// <summary>
		/// Attaches already uploaded temporary content as new files on one object within a single
		/// check-out, so every successful addition lands in one new version. Each UploadInfo must
		/// carry an UploadID and a Size. A missing title becomes "Unnamed" and a missing extension
		/// an empty string. Vault error code 38 on a file records its name in
		/// DuplicateFilesUploadFailed and the loop continues. Any other error leaves the loop
		/// before Commit.
		/// </summary>
		private BriviNor.Structs.ExtendedObjectVersion addFileToObject(MFilesAPI.ObjectVersion objVersion, System.Collections.Generic.List<BriviNor.Structs.UploadInfo> uploadInfo) {
			var duplicateFilesUploadFailed = new System.Collections.Generic.List<string>();
			var addedfiles = new System.Collections.Generic.List<BriviNor.Structs.FileVer>();
			using (var checkOut = new PRIVITOR.Utils.CheckOutScope(this.LogicContext, objVersion)) {
				foreach (var upload in uploadInfo)
				{
					string title = upload.Title;
					string fileExtension = upload.Extension;
					// Raw-body uploads from the AddFile overload without an upload list reach here
					// with null title and extension, so they are added as "Unnamed" with no
					// extension.
					if (string.IsNullOrEmpty(title)) title = "Unnamed";
					if (string.IsNullOrEmpty(fileExtension)) fileExtension = "";
					try
					{
						// AddFile creates an empty file on the checked-out version and returns its
						// FileVer. UploadFileCommitEx then fills it from the temporary upload,
						// using the size recorded at upload time.
						MFilesAPI.FileVer file = this.LogicContext.Vault.ObjectFileOperations.AddFile(
							checkOut.ObjectVersion.ObjVer,
							title,
							fileExtension,
							""
						);
						this.LogicContext.Vault.ObjectFileOperations.UploadFileCommitEx(upload.UploadID.Value, checkOut.ObjectVersion.ObjVer.ObjID, file, upload.Size.Value);
						addedfiles.Add(new BriviNor.Structs.FileVer(file));
					}
					catch (System.Exception ex)
					{
						// The error code is extracted from the COM message text, and only code 38
						// is tolerated. The skipped file is reported as title + "." + extension,
						// for example "Unnamed." for a nameless raw upload.
						if (PRIVITOR.Utils.ErrorHelper.ExtractMFilesErrorCode(ex.Message) == 38)
						{
							duplicateFilesUploadFailed.Add(title + "." + fileExtension);
							continue;
						}
						else
						{
							throw ex;
						}
					}
				}
				// Commit runs even when every file was skipped, in which case the returned version
				// lists no AddedFiles.
				checkOut.Commit();
				MFilesAPI.ObjectVersion renamedObject;
				if (checkOut.ObjectVersion.ObjectCheckedOut)
					renamedObject = this.LogicContext.Vault.ObjectOperations.GetObjectInfo(checkOut.ObjectVersion.ObjVer);
				else
					renamedObject = checkOut.ObjectVersion;

				// The "include" request parameter (empty by default) is forwarded to
				// CreateAndFillMissingExtensionsFromServer. The added and skipped lists are
				// attached to its result afterwards.
				BriviNor.Structs.ExtendedObjectVersion extObjVers = BriviNor.Structs.ExtendedObjectVersion.CreateAndFillMissingExtensionsFromServer(renamedObject, null, GetParameter("include", ""), this.LogicContext);
				extObjVers.AddedFiles = addedfiles.ToArray();
				extObjVers.DuplicateFilesUploadFailed = duplicateFilesUploadFailed.ToArray();
				return extObjVers;
			}
		}
		
		/// <summary>
		/// Adds files that were uploaded earlier, described by UploadInfo entries in the request
		/// body. Before adding, it renames any entry whose title.extension would collide with a
		/// file already on the object or with an earlier entry in the same batch.
		/// </summary>
		[RestMethod("/objects/(type)/(objectid)/(version)/files/upload", Method = "POST")]
		public BriviNor.Structs.ExtendedObjectVersion AddFile(string typeID, string id, string version, System.Collections.Generic.List<BriviNor.Structs.UploadInfo> uploadInfos)
        {
            PRIVITOR.Utils.IDParser idParser = new PRIVITOR.Utils.IDParser(this.LogicContext);
            var objVer = idParser.GetObjVer(typeID, id, version);

            var objectInfo = this.LogicContext.Vault.ObjectOperations.GetObjectInfo(objVer, objVer.IsLatest());
            var separateFileNextInt = new System.Collections.Generic.List<string>();
            // Existing names are recorded as Title + "." + Extension, so a file without extension
            // becomes "name.". Uploads are keyed the same way below, which keeps the two sides
            // comparable.
            foreach (MFilesAPI.ObjectFile fileToCheck in objectInfo.Files)
            {
                separateFileNextInt.Add(fileToCheck.Title + "." + fileToCheck.Extension);
            }

            System.Collections.Generic.List<BriviNor.Structs.UploadInfo> uploadInfoList = new System.Collections.Generic.List<BriviNor.Structs.UploadInfo>();

            // The entries are changed in place: their titles and extensions are defaulted and
            // possibly renamed on the objects the caller sent.
            foreach (var upload in uploadInfos)
            {
                if (string.IsNullOrEmpty(upload.Title)) upload.Title = "Unnamed";
                if (string.IsNullOrEmpty(upload.Extension)) upload.Extension = ""; // This prevents the server from always adding a period in the end of the title though no extension was provided
				string original = upload.Title + "." + upload.Extension;
				string secondOption = string.Empty;
				int cnt = 0;
				bool again;
				// This searches for a free name. With "Report.pdf" and "Report (1).pdf" present,
				// uploading Report/pdf first hits "Report.pdf" and tries "Report (1).pdf", hits
				// again and tries "Report (2).pdf", which is free. The comparison is exact and
				// case-sensitive.
				do
				{
					again = false;
					foreach(var f in separateFileNextInt)
					{
						if(f == original)
						{
							secondOption = string.Format("{0} ({1})", upload.Title, ++cnt);
							original = secondOption + "." + upload.Extension;
							again = true;
							break;
						}
					}
				} while(again);
				if(!string.IsNullOrEmpty(secondOption))
					upload.Title = secondOption;
                // Registering the chosen name makes a second Report/pdf in the same request walk
                // on to "Report (3).pdf" in the example above instead of colliding with the first.
                separateFileNextInt.Add(upload.Title + "." + upload.Extension);
				uploadInfoList.Add(upload);
            }
			// The renamed list goes to addFileToObject together with the object version read here.
			// Vault error 38 can still mark an entry as skipped there.
			return addFileToObject(objectInfo, uploadInfoList);
			
		}
		
        /// <summary>
        /// Adds files whose content is in this same request. A multipart body contributes one file
        /// per posted part, named from the part; a raw body contributes one unnamed file. Uploads
        /// are made first and then attached in one check-out by addFileToObject, with no collision
        /// renaming on this path.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/files", Method = "POST")]
        public BriviNor.Structs.ExtendedObjectVersion AddFile(string typeID, string id, string version)
        {
            PRIVITOR.Utils.IDParser idParser = new PRIVITOR.Utils.IDParser(this.LogicContext);
            var objVer = idParser.GetObjVer(typeID, id, version);

            var objectInfo = this.LogicContext.Vault.ObjectOperations.GetObjectInfo(objVer, objVer.IsLatest());

            BriviNor.Structs.UploadInfo[] uploadInfo;

            if (this.HttpContext.Request.ContentType.StartsWith("multipart/form-data"))
            {
                // UploadFormFiles(false) returns the array branch of the Union, which the cast
                // relies on. Zero posted parts give an empty array and a commit that adds no
                // files.
                uploadInfo = (BriviNor.Structs.UploadInfo[])UploadFormFiles(false).Value;
            }
            else
            {
                uploadInfo = new BriviNor.Structs.UploadInfo[]
                {
                    new BriviNor.Structs.UploadInfo
                    (
                        UploadID: UploadFileToMFiles(this.HttpContext.Request.InputStream, HttpContext.Request.ContentLength, ""),
                        Title: null,
                        Extension: null,
                        Size: HttpContext.Request.ContentLength
                    )
                };
            }

            return addFileToObject(objectInfo, uploadInfo.ToList());
        }

        /// <summary>
        /// Deprecated route that creates a zero-length file named by fileName on the given version,
        /// through the overload below.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/addemptyfile", Method = "PUT", Deprecated = true)]
        public BriviNor.Structs.FileVer AddEmptyFile(string typeIDParam, string objectIDParam, string versionParam, string fileName)
        {
            var ObjVer = Parser.GetObjVer(typeIDParam, objectIDParam, versionParam);
            return this.AddEmptyFile(ObjVer, fileName);
        }
        
        /// <summary>
        /// The name is split at its last ".", so "notes.v2.txt" becomes title "notes.v2" and
        /// extension "txt", and a trailing "." gives an empty extension. A name without any "."
        /// makes LastIndexOf return -1, and Substring(0, -1) then throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public BriviNor.Structs.FileVer AddEmptyFile(MFilesAPI.ObjVer objVer, string fileName)
        {
            int i = fileName.LastIndexOf('.');
            string title = fileName.Substring(0, i);
            string extension = fileName.Substring(i + 1);

            return new BriviNor.Structs.FileVer(this.LogicContext.Vault.ObjectFileOperations.AddEmptyFile(objVer, title, extension));
        }

        /// <summary>
        /// Serves the only file of a single-file object from a path that ends in an object name.
        /// The object is chosen from typeID, objectID and the two version segments alone.
        /// </summary>
        [RestMethod("/objects/(type)/(int:minID)-(int:maxID)/(objectid)/([lsc])/([lc]|v\\d+)/(:objectname)", RawOutput = true)]
        public void DownloadFileDefaultPath(string typeID, string minID, string maxID, string objectID, string versionType, string version, string objectname)
        {
            var ObjectVersion = this.GetObjectVersionByPathParams(typeID, objectID, versionType, version);

            // A multi-file object answers 404 with a message asking for the file. Otherwise
            // Files[1] is sent, because the vault's file collections are indexed from 1.
            if (!ObjectVersion.SingleFile)
                throw new NotFoundException(string.Format("Please specify the file. Object '{0}' (ID: {1}, Version: {2}) is a multi-file object.", ObjectVersion.Title, new BriviNor.Structs.ObjVer(ObjectVersion.ObjVer).IdAsString(), new BriviNor.Structs.ObjVer(ObjectVersion.ObjVer).VersionAsString()));
            else
                this.DownloadFile(ObjectVersion, ObjectVersion.Files[1]);
        }

        /// <summary>
        /// Same path shape with a trailing file name. The file is the first whose title.extension
        /// equals that name ignoring case, with the dot left out when the file has no extension, so
        /// "README" matches a file titled README with no extension.
        /// </summary>
        [RestMethod("/objects/(type)/(int:minID)-(int:maxID)/(objectid)/([lsc])/([lc]|v\\d+)/(:objectname)/(:filename)", RawOutput = true)]
        public void DownloadFileDefaultPath(string typeID, string minID, string maxID, string objectID, string versionType, string version, string objectname, string filename)
        {
            var ObjectVersion = this.GetObjectVersionByPathParams(typeID, objectID, versionType, version);

            MFilesAPI.ObjectFile file = null;
            foreach (MFilesAPI.ObjectFile f in ObjectVersion.Files)
            {
                string title = f.Title;
                if (!string.IsNullOrEmpty(f.Extension))
                    title += "." + f.Extension;

                if (filename.ToLower() == title.ToLower())
                {
                    file = f;
                    break;
                }

            }

            if (file == null)
                throw new NotFoundException(string.Format("Object {0} (ID {1}, Version {2}) does not contain file named {3}.", ObjectVersion.Title, new BriviNor.Structs.ObjVer(ObjectVersion.ObjVer).IdAsString(), new BriviNor.Structs.ObjVer(ObjectVersion.ObjVer).VersionAsString(), filename));

            this.DownloadFile(ObjectVersion, file);
        }
        
        /// <summary>
        /// Turns the path's version segments into an ObjectVersion. versionType "l" reads the
        /// latest version and ignores the version segment; any other versionType needs a specific
        /// version.
        /// </summary>
        protected MFilesAPI.ObjectVersion GetObjectVersionByPathParams(string typeID, string objectID, string versionType, string version)
        {
            if (versionType == "l")
            {   
                var latestObjVer = Parser.GetObjVer(typeID, objectID, "latest", true);
                return this.LogicContext.Vault.ObjectOperations.GetObjectInfo(latestObjVer, true, false);
            }

            // A specific version must be written as "v" followed by the number, so "v12" reads
            // version 12. The route also admits "l" or "c" in this segment, and those fail this
            // check with ArgumentException whenever versionType is not "l".
            if (version[0] != 'v')
                throw new System.ArgumentException("The version argument must start with 'v' when referring to a specific version");
            string versionNum = version.Substring(1);
            
            var objVer = Parser.GetObjVer(typeID, objectID, versionNum);
            return this.LogicContext.Vault.ObjectOperations.GetObjectInfo(objVer, false, false);
        }
        
        /// <summary>
        /// Downloads a file chosen by its name with the default disposition; otherwise the same as
        /// the /content/ route.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/files;name/(:fileName)", RawOutput = true)]
        public void DownloadFileWithFilename(string typeID, string objectID, string version, string filename)
        {
            this.downloadFileByFilename(typeID, objectID, version, filename);
        }

        /// <summary>
        /// Same lookup as the ";name" route, but asks downloadFile for an inline disposition. That
        /// also sends .html and .htm files as text/html.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/content/(:fileName)", RawOutput = true)]
        public void DownloadFileByFilename(string typeID, string objectID, string version, string fileName)
        {
            this.downloadFileByFilename(typeID, objectID, version, fileName, _dispositionType: "inline");
        }

        /// <summary>
        /// Resolves the object from the route and matches the file name against title.extension
        /// ignoring case, with no dot for files without extension. It streams the first match. No
        /// match raises NotFoundException naming the object and the requested name.
        /// </summary>
        private void downloadFileByFilename(string typeID, string objectID, string version, string filename, string _dispositionType = "")
        {
            MFilesAPI.ObjVer objVer = Parser.GetObjVer(typeID, objectID, version, true);
            MFilesAPI.ObjectVersion objectVersion = this.LogicContext.Vault.ObjectOperations.GetObjectInfo(objVer, objVer.IsLatest());

            MFilesAPI.ObjectFile file = null;
            foreach (MFilesAPI.ObjectFile f in objectVersion.Files)
            {
                string title = f.Title;
                if (!string.IsNullOrEmpty(f.Extension))
                    title += "." + f.Extension;

                if (filename.ToLower() == title.ToLower())
                {
                    file = f;
                    break;
                }
            }

            if (file != null)
            {
                this.downloadFile(objectVersion, file, this.LogicContext.Vault, _dispositionType);
            }
            else
            {
                throw new NotFoundException(string.Format("Object '{0}' (ID: {1}, Version: {2}) has no file named '{3}'",
                    objectVersion.Title, new BriviNor.Structs.ObjVer(objectVersion.ObjVer).IdAsString(), new BriviNor.Structs.ObjVer(objectVersion.ObjVer).VersionAsString(), filename));
            }

        }

        /// <summary>
        /// Runs when the cache drops the entry that DownloadFileByFilenameFromZip registers for a
        /// temporary zip copy. The cached value is the file path, and the file is deleted if it
        /// still exists. A failed delete is rethrown with the path in the message.
        /// </summary>
        private void ClearTempFilesCallBack(string key, Object value, System.Web.Caching.CacheItemRemovedReason reason)
        {
            string path = (string)value;
            try
            {
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error deleteing file: " + path + System.Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Streams one entry out of a zip file stored on an object, for example readme.txt from
        /// archive.zip. The vault file is copied once to a temporary file that later requests for
        /// the same file version reuse. That copy is tracked in the application cache with a
        /// two-minute sliding expiry that deletes it on removal. Failures answer an empty 404
        /// rather than an error page.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/content/(:zipFileName)/(path)", RawOutput = true)]
        public void DownloadFileByFilenameFromZip(string typeID, string objectID, string version, string zipFileName, string contentFileName)
        {
            try
            {

                // Both names are required, and an empty value ends in the same 404 as a missing
                // object or entry.
                if (string.IsNullOrEmpty(zipFileName))
                {
                    throw new NotFoundException();
                }
                if (string.IsNullOrEmpty(contentFileName))
                {
                    throw new NotFoundException();
                }

                MFilesAPI.ObjectVersion objectVersion = null;
                
                MFilesAPI.ObjVer objVer = Parser.GetObjVer(typeID, objectID, version, true);
                objectVersion = this.LogicContext.Vault.ObjectOperations.GetObjectInfo(objVer, objVer.IsLatest());
                // An object with no files cannot hold the zip, so it is treated as not found as
                // well.
                if (objectVersion == null || objectVersion.FilesCount < 1)
                {
                    throw new NotFoundException();
                }

                // Read access is checked explicitly against the object's access control list
                // through the session info. A refusal answers 403 with no body, not 404.
                var objpermission = this.LogicContext.Vault.ObjectOperations.GetObjectPermissions(objectVersion.ObjVer);
                if (!BriviNor.Utils.SessionInfoExtensions.WithSessionInfo(LogicContext.Vault, s => s.CheckObjectAccess(objpermission.AccessControlList, MFilesAPI.MFObjectAccess.MFObjectAccessRead)))
                {
                    this.HttpContext.Response.StatusCode = 403;
                    this.HttpContext.Response.SuppressContent = true;
                    return;
                }

                MFilesAPI.ObjectFile file = null;

                // The zip file is matched by title.extension ignoring case, with the dot always
                // present. A single-file object is checked directly against Files[1]. Otherwise
                // the loop has no break, so when several files share the name the last one wins.
                if (objectVersion.SingleFile && zipFileName.Equals(objectVersion.Files[1].Title + "." + objectVersion.Files[1].Extension, StringComparison.InvariantCultureIgnoreCase))
                {
                    file = objectVersion.Files[1];
                }
                else
                {
                    foreach (MFilesAPI.ObjectFile f in objectVersion.Files)
                    {
                        if (zipFileName.Equals(f.Title + "." + f.Extension, StringComparison.InvariantCultureIgnoreCase))
                        {
                            file = f;
                        }
                    }
                }
                if (file == null)
                {
                    throw new NotFoundException();
                }
                // FileDownloadStream reads the file from the vault. A Length of zero or less is
                // treated as not found before anything touches the disk.
                Utils.FileDownloadStream downloadStream = new PRIVITOR.Utils.FileDownloadStream(this.LogicContext.Vault, file.FileVer, objectVersion.ObjVer);

                //Check if download stream isn't empty
                if (downloadStream.Length <= 0)
                {
                    throw new NotFoundException();
                }

                // The base folder is App_Data under the site root, unless the system-level
                // TempPath setting names a non-blank folder. That folder is created if missing and
                // used instead.
                string tempPath = System.Web.HttpContext.Current.Server.MapPath("~/App_Data/");
                if (!string.IsNullOrEmpty(this.LogicContext.Settings.SystemLevel.TempPath))
                {
                    if (!string.IsNullOrWhiteSpace(this.LogicContext.Settings.SystemLevel.TempPath))
                    {
                        string _temppath = this.LogicContext.Settings.SystemLevel.TempPath;
                        if (!System.IO.Directory.Exists(_temppath))
                            System.IO.Directory.CreateDirectory(_temppath);
                        tempPath = _temppath;
                    }
                }
                // The temporary layout is base + site id (":" replaced by "_"), then the vault
                // GUID, then type-objectid-version, then fileid-fileversion.extension. Invalid
                // characters in the generated folder and file names become "_". The path depends
                // only on site, vault, object version and file version, so every request for the
                // same file version meets the same copy.
                string siteId = PRIVITOR.Utils.Helper.GetSiteIdentification();
                string basetemppath = tempPath + (siteId.Contains(":") ? siteId.Replace(':', '_') : siteId);

                string userFolder = basetemppath + "\\" + LogicContext.Vault.GetGUID();
                string validFolerName = objectVersion.ObjVer.Type + "-" + new BriviNor.Structs.ObjVer(objectVersion.ObjVer).IdAsString() + "-" + new BriviNor.Structs.ObjVer(objectVersion.ObjVer).VersionAsString();
                validFolerName = string.Join("_", validFolerName.Split(System.IO.Path.GetInvalidPathChars()));
                string tempFolderPath = userFolder + "\\" + validFolerName;
                string validFileName = new BriviNor.Structs.ObjectFile(file).IdAsString() + "-" + new BriviNor.Structs.ObjectFile(file).VersionAsString() + "." + file.Extension;
                validFileName = string.Join("_", validFileName.Split(System.IO.Path.GetInvalidFileNameChars()));
                string tempFilePath = tempFolderPath + "\\" + validFileName;
                // Each level is created only when it does not exist yet, so repeated requests
                // reuse the existing folders.
                if (!System.IO.Directory.Exists(basetemppath))
                    System.IO.Directory.CreateDirectory(basetemppath);
                if (!System.IO.Directory.Exists(userFolder))
                    System.IO.Directory.CreateDirectory(userFolder);
                if (!System.IO.Directory.Exists(tempFolderPath))
                    System.IO.Directory.CreateDirectory(tempFolderPath);
                // Only the first request for a file version downloads it. The cache entry is added
                // before the file is written, with the path as both key and value, a two-minute
                // sliding expiry and ClearTempFilesCallBack as removal handler. Later requests
                // read the entry in the else branch, which renews the sliding expiry.
                if (!System.IO.File.Exists(tempFilePath))
                {
                    System.Web.Caching.CacheItemRemovedCallback cacheRemoveCallback = new System.Web.Caching.CacheItemRemovedCallback(ClearTempFilesCallBack);

                    System.Web.HttpContext.Current.Cache.Add(tempFilePath, tempFilePath, null,
                                                            System.Web.Caching.Cache.NoAbsoluteExpiration,
                                                            TimeSpan.FromMinutes(2d),
                                                            System.Web.Caching.CacheItemPriority.Normal,
                                                            cacheRemoveCallback);
                    // The file is created empty and marked Temporary, then filled by
                    // TemporaryFile.WriteFile using the stream's Length. The download stream is
                    // disposed right after the copy.
                    System.IO.FileStream f = System.IO.File.Create(tempFilePath);
                    System.IO.FileInfo fileinfo = new System.IO.FileInfo(tempFilePath);
                    fileinfo.Attributes = System.IO.FileAttributes.Temporary;
                    f.Close();
                    PRIVITOR.Utils.TemporaryFile.WriteFile(tempFilePath, downloadStream, downloadStream.Length);
                    downloadStream.Dispose();
                }
                else
                {
                    var rf = (string)HttpContext.Cache[tempFilePath];
                }
                // A file that another request has created but not finished writing is neither a
                // valid zip nor of the file's LogicalSize. In that case the request polls once a
                // second and stops as soon as the file is a zip or reaches the expected size. The
                // counter allows 15 waits, so after about 15 seconds it gives up with 404.
                if (!Ionic.Zip.ZipFile.IsZipFile(tempFilePath))
                {
                    if (file.LogicalSize != new System.IO.FileInfo(tempFilePath).Length)
                    {
                        int attempts = 15;
                        int attemptscounter = 0;
                        do
                        {
                            if (attemptscounter++ >= attempts)
                            {
                                throw new NotFoundException();
                            }
                            System.Threading.Thread.Sleep(System.TimeSpan.FromSeconds(1));
                        } while (!Ionic.Zip.ZipFile.IsZipFile(tempFilePath) && file.LogicalSize != new System.IO.FileInfo(tempFilePath).Length);
                    }
                }
                // ZipFile.Read opens the cached copy, and the entry is looked up by the name
                // exactly as given in the path. The response gets a MIME type from the entry's
                // extension (octet-stream when unknown), the uncompressed size as Content-Length
                // and an inline disposition. The entry is then decompressed straight into the
                // output stream.
                using (Ionic.Zip.ZipFile zipFile = Ionic.Zip.ZipFile.Read(tempFilePath))
                {
                    if (zipFile.ContainsEntry(contentFileName))
                    {
                        Ionic.Zip.ZipEntry entry_ = zipFile[contentFileName];
                        string extension = System.IO.Path.GetExtension(contentFileName);
                        HttpContext.Response.ContentType = BriviNor.Utils.MimeMapping.GetMimeMapping(extension) ?? "application/octet-stream";
                        HttpContext.Response.AppendHeader("Content-Length", entry_.UncompressedSize.ToString());
                        string dispositionHeaderData = PRIVITOR.Utils.Helper.GetDispositionHeaderData("inline", PRIVITOR.Utils.Helper.EscapeDocumentFileName(entry_.FileName, this.LogicContext), this.LogicContext);
                        HttpContext.Response.AppendHeader("Content-Disposition", dispositionHeaderData);
                        SetResponseNoCache();

                        entry_.Extract(HttpContext.Response.OutputStream);
                        HttpContext.Response.Flush();
                    }
                    else
                    {
                        throw new NotFoundException();
                    }
                }
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                // COM errors from the vault become an empty 404, just like NotFoundException.
                this.HttpContext.Response.StatusCode = 404;
                this.HttpContext.Response.SuppressContent = true;
            }
            catch (NotFoundException)
            {
                this.HttpContext.Response.StatusCode = 404;
                this.HttpContext.Response.SuppressContent = true;
            }
            catch (System.Exception)
            {
                // Any other failure is rethrown only while the client is still connected; once the
                // client has gone, the error is dropped.
                if (this.HttpContext.Response.IsClientConnected)
                    throw;
            }
        }

        private void SetResponseNoCache()
        {
            HttpContext.Response.Cache.SetRevalidation(System.Web.HttpCacheRevalidation.AllCaches);
            HttpContext.Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
            HttpContext.Response.Cache.SetNoStore();
            HttpContext.Response.AppendHeader("Pragma", "no-cache");
            HttpContext.Response.Expires = -1;
            HttpContext.Response.Cache.SetETag(System.Guid.NewGuid().ToString());
            HttpContext.Response.Cache.SetLastModified(DateTime.UtcNow.AddDays(-1d));
        }

        /// <summary>
        /// Downloads one file picked by ID or GUID in the file segment. Vault error code 11 is
        /// turned into a WebAccessException by ThrowFromCOMException, and every other exception is
        /// rethrown.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/files/(file)/download", RawOutput = true)]
        [RestMethod("/objects/(type)/(objectid)/(version)/files/(file)/content", RawOutput = true)]
        public void DownloadFile(string typeID, string objectID, string version, string fileParam)
        {
            try
            {
                var objVer = Parser.GetObjVer(typeID, objectID, version, true);
                this.DownloadFile(objVer, fileParam);
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                if (PRIVITOR.Utils.ErrorHelper.ExtractMFilesErrorCode(e.Message) == 11)
                    WebAccessException.ThrowFromCOMException(e);
                else
                    throw e;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        
        /// <summary>
        /// Overload for callers that already hold an ObjVer. It reads the object, resolves
        /// fileParam among its files with GetFileByIDOrGUID and streams the file with the default
        /// disposition, mapping vault error 11 the same way.
        /// </summary>
        public void DownloadFile(MFilesAPI.ObjVer objVer, string fileParam)
        {
            try
            {
                var objectVersion = this.LogicContext.Vault.ObjectOperations.GetObjectInfo(objVer, objVer.IsLatest());
                var objectFile = Parser.GetFileByIDOrGUID(objectVersion.Files, fileParam, objectVersion);
                this.DownloadFile(objectVersion, objectFile);
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                if (PRIVITOR.Utils.ErrorHelper.ExtractMFilesErrorCode(e.Message) == 11)
                    WebAccessException.ThrowFromCOMException(e);
                else
                    throw e;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Streams a file reached through a shared-link access key rather than the user's session.
        /// A separate server connection is opened on the local machine as the logged-on Windows
        /// account, and its public shared-link operations read the file in blocks of up to 512000
        /// bytes. Each block is flushed to the client at once, and no headers are set here.
        /// </summary>
        public void DownloadSharedFile(string accessKey)
        {
            var serverApp = new MFilesAPI.MFilesServerApplicationClass();
            serverApp.Connect(MFilesAPI.MFAuthType.MFAuthTypeLoggedOnWindowsUser, Type.Missing, Type.Missing, Type.Missing, "ncacn_ip_tcp", "localhost", "2266", "", true);
            var sharedOperations = serverApp.SharedLinkPublicOperations;
            MFilesAPI.NamedValues namedValues = new MFilesAPI.NamedValuesClass();

            // Every block read repeats the vault GUID and access key; the session itself only
            // supplies the download ID and the total size.
            var downloadSession = sharedOperations.DownloadSharedFileInBlocks_Begin(new Guid(LogicContext.Vault.GetGUID()), accessKey, namedValues);
            long downloadedSize = 0;
            while (downloadSession.FileSize - downloadedSize > 0)
            {
                long bytesLeft = downloadSession.FileSize - downloadedSize;
                int bufferSize = 512000;
                // When the remaining byte count is below int.MaxValue the request shrinks to it,
                // so 100000 bytes left asks for 100000. A larger remainder keeps the 512000
                // default, so the int cast never sees a value too large for it.
                if (bytesLeft < int.MaxValue && bytesLeft > 0)
                    bufferSize = System.Math.Min(512000, (int)bytesLeft);

                var chunk = (byte[])sharedOperations.DownloadSharedFileInBlocks_ReadBlock(new Guid(LogicContext.Vault.GetGUID()), accessKey, downloadSession.DownloadID, bufferSize, downloadedSize);
                this.HttpContext.Response.OutputStream.Write(chunk, 0, chunk.Length);
                this.HttpContext.Response.Flush();
                downloadedSize += chunk.Length;
            }
        }

        /// <summary>
        /// Serves a download whose session was opened elsewhere, identified by the download ID and
        /// total size in the path. It is allowed only for requests authenticated as an existing
        /// vault session.
        /// </summary>
        [RestMethod("/existingVaultSession/files/(filesize)/(downloadid)/download", RawOutput = true)]
        public void DownloadFile(string fileSize, string downloadID)
        {
            try
            {
                // Other authentication types are rejected before the path values are parsed.
                if (this.LogicContext.AuthenticationToken.authenticationType != BriviNor.Structs.Input.Authentication.AuthType.ExistingVaultSession)
                    throw new System.Exception("Existing vault session required.");
                long fileSizeInBytes = Parser.ParseLong(fileSize, "File size");
                int downloadIDInt = Parser.ParseInteger(downloadID, "Download ID");

                this.DownloadFile(fileSizeInBytes, downloadIDInt, this.LogicContext.Vault);
            }

            catch (System.Runtime.InteropServices.COMException e)
            {
                if (PRIVITOR.Utils.ErrorHelper.ExtractMFilesErrorCode(e.Message) == 11)
                    WebAccessException.ThrowFromCOMException(e);
                else
                    throw e;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        
        /// <summary>
        /// Returns the raw XFDF text of an annotation object: the first of its files titled "annot"
        /// with extension "xfdf", read in native format and decoded as UTF-8. When there is no such
        /// file or its content cannot be read, the body is an empty XML response rather than an
        /// error.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/xfdf", RawOutput = true, Method = "GET")]
        public void DownloadXFDFFileContentFromAnnotationObject(string typeID, string objectID, string version)
        {
            string content = string.Empty;
            MFilesAPI.Vault vault = LogicContext.Vault;

            RestHandler.Acquire<SessionHandler>(System.Web.HttpContext.Current);

            MFilesAPI.ObjVer objVer = Parser.GetObjVer(typeID, objectID, version, true);
            MFilesAPI.ObjectVersion objectVersion = vault.ObjectOperations.GetObjectInfo(objVer, objVer.IsLatest());

            if (objectVersion.FilesCount > 0)
            {
                MFilesAPI.ObjectFile file = GetAttachedAnnotationFile(objectVersion);

                if (file != null)
                {
                    byte[] xfdf = GetFileContent(objectVersion, file, formatParameter: "native");
                    if (xfdf != null)
                    {
                        content = System.Text.Encoding.UTF8.GetString(xfdf);
                    }
                }
            }

            SetResponseNoCache();
            HttpContext.Response.AppendHeader("Cache-Control", "no-cache, no-store, must-revalidate");
            HttpContext.Response.ContentType = "application/xml";
            HttpContext.Response.Write(content);
            HttpContext.Response.Flush();
        }

        /// <summary>
        /// Finds the annotation payload among an object's files. It scans indexes 1 to FilesCount
        /// because the collection is 1-based, and returns the first file whose lowercased title is
        /// "annot" and lowercased extension is "xfdf", or null.
        /// </summary>
        private MFilesAPI.ObjectFile GetAttachedAnnotationFile(MFilesAPI.ObjectVersion annotObject)
        {
            for (int i = 1; i <= annotObject.FilesCount; i++)
            {   
                MFilesAPI.ObjectFile temp = annotObject.Files[i];
                if (temp.Title.ToLower().Equals("annot") && temp.Extension.ToLower().Equals("xfdf"))
                {
                    return temp;
                }
            }
            return null;
        }

        /// <summary>
        /// Combines the XFDF of every annotation object that targets one file version into a single
        /// document. The first readable XFDF becomes the base. From each later one, only the
        /// content between its first &lt;annots&gt; and the next &lt;/annots&gt; is taken and
        /// inserted before the base's closing &lt;/annots&gt;. Objects without an annot.xfdf file,
        /// unreadable content and exceptions for a single object are skipped, and with no
        /// annotations the body is empty.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/(file)/xfdfs", RawOutput = true, Method = "GET")]
        public void DownloadXFDFFileContentFromMultipleAnnotationObject(string typeID, string objectID, string version, string fileParam)
        {
            int contentCount = 0;
            string xfdfContent = string.Empty;
            string annotContent = string.Empty;
            MFilesAPI.Vault vault = LogicContext.Vault;

            RestHandler.Acquire<SessionHandler>(System.Web.HttpContext.Current);

            MFilesAPI.ObjVer objVer = Parser.GetObjVer(typeID, objectID, version, true);
            MFilesAPI.ObjectVersion objectVersion = vault.ObjectOperations.GetObjectInfo(objVer, objVer.IsLatest());
            MFilesAPI.ObjectFile file = Parser.GetFileByIDOrGUID(objectVersion.Files, fileParam, objectVersion);

            // GetRelatedAnnotations searches by the object's GUID and the file's GUID plus
            // version, so annotations made on another version of the file are not included.
            MFilesAPI.ObjectVersions annotObjectVersions = GetRelatedAnnotations(objVer, objectVersion, file);

            if (annotObjectVersions.Count > 0)
            {
                foreach (MFilesAPI.ObjectVersion annotObject in annotObjectVersions)
                {
                    try
                    {
                        if (annotObject.FilesCount > 0)
                        {
                            MFilesAPI.ObjectFile annotFile = GetAttachedAnnotationFile(annotObject);
                            try
                            {
                                if (annotFile != null)
                                {
                                    byte[] xfdf = GetFileContent(annotObject, annotFile, formatParameter: "native");
                                    if (xfdf == null)
                                    {
                                        continue;
                                    }
                                    if (contentCount < 1)
                                    {
                                        // Line breaks inside the annots tags are removed first, so
                                        // the literal tag searches below can find them.
                                        annotContent = System.Text.Encoding.UTF8.GetString(xfdf);
                                        annotContent = annotContent.Replace("<annots\n>", "<annots>");
                                        annotContent = annotContent.Replace("</annots\n>", "</annots>");
                                        contentCount++;
                                    }
                                    else
                                    {
                                        xfdfContent = System.Text.Encoding.UTF8.GetString(xfdf);
                                        xfdfContent = xfdfContent.Replace("<annots\n>", "<annots>");
                                        xfdfContent = xfdfContent.Replace("</annots\n>", "</annots>");
                                        // The merge works by string replacement, with "|" standing
                                        // in for the tags so Split can cut at them. With base
                                        // "<xfdf><annots><a1/></annots></xfdf>" and next
                                        // "<xfdf><annots><a2/></annots></xfdf>", the piece after
                                        // "<annots>" is cut at "</annots>" and trimmed to "<a2/>".
                                        // "</annots>" is re-appended and replaces the base's
                                        // closing tag, giving
                                        // "<xfdf><annots><a1/><a2/></annots></xfdf>".
                                        xfdfContent = xfdfContent.Replace("<annots>", "|");
                                        string[] xfdfSplit = xfdfContent.Split('|');
                                        // A later document with no "<annots>" tag yields a single
                                        // piece and adds nothing, though it still counts in
                                        // contentCount.
                                        if (xfdfSplit.Length > 1)
                                        {
                                            // A base whose annotation list is the empty element
                                            // "<annots />" has no closing tag to replace, so it is
                                            // expanded to "<annots></annots>" first.
                                            if ((int)annotContent.IndexOf("<annots />") > 0)
                                            {
                                                annotContent = annotContent.Replace("<annots />", "<annots></annots>");
                                            }
                                            xfdfContent = xfdfSplit[1];
                                            xfdfContent = xfdfContent.Replace("</annots>", "|");
                                            xfdfSplit = xfdfContent.Split('|');
                                            xfdfContent = xfdfSplit[0].Trim();
                                            xfdfContent += "</annots>";
                                            annotContent = annotContent.Replace("</annots>", xfdfContent);
                                        }
                                        contentCount++;
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                new System.Exception("Invalid annotation file");
                            }
                        }
                    }
                    catch (Exception)
                    {
                        new System.Exception("Annotation object cannot have multiple annotation files");
                    }
                }
            }

            SetResponseNoCache();
            HttpContext.Response.AppendHeader("Cache-Control", "no-cache, no-store, must-revalidate");
            HttpContext.Response.ContentType = "application/xml";
            HttpContext.Response.Write(annotContent);
            HttpContext.Response.Flush();
        }

        /// <summary>
        /// Lists the ObjVers of the annotation objects tied to one file version, using the same
        /// search as the XFDF merge. The list is empty when there are none.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/(file)/relatedAnnotations", Method = "GET")]
        public List<BriviNor.Structs.ObjVer> GetRelatedAnnotationObjVers(string typeID, string objectID, string version, string fileParam)
        {
            List<BriviNor.Structs.ObjVer> relatedObjVers = new List<BriviNor.Structs.ObjVer>();

            MFilesAPI.Vault vault = LogicContext.Vault;

            RestHandler.Acquire<SessionHandler>(System.Web.HttpContext.Current).GetAnnotationState();

            MFilesAPI.ObjVer objVer = Parser.GetObjVer(typeID, objectID, version, true);
            MFilesAPI.ObjectVersion objectVersion = vault.ObjectOperations.GetObjectInfo(objVer, objVer.IsLatest());
            MFilesAPI.ObjectFile file = Parser.GetFileByIDOrGUID(objectVersion.Files, fileParam, objectVersion);

            MFilesAPI.ObjectVersions annotObjectVersions = GetRelatedAnnotations(objVer, objectVersion, file);

            if (annotObjectVersions.Count > 0)
            {
                foreach (MFilesAPI.ObjectVersion version_ in annotObjectVersions)
                {
                    relatedObjVers.Add(new BriviNor.Structs.ObjVer(version_.ObjVer));
                }
            }

            return relatedObjVers;
        }

        /// <summary>
        /// Form-posted archive download. filesToDownload and objectsToDownload are comma-separated
        /// lists of type/id/version or type/id/version/file entries, merged into one list with
        /// blank entries dropped. The zip name is the fileName field plus a local timestamp. Both
        /// list fields must be present, because Split is called on them directly.
        /// </summary>
        [RestMethod("/objects/files;form", Method = "POST")]
        public void DownloadArchive()
        {
            string filesStr = this.HttpContext.Request.Form["filesToDownload"];
            string objectsStr = this.HttpContext.Request.Form["objectsToDownload"];
            string timezoneOffsetStr = this.HttpContext.Request.Form["timezoneOffset"];
            string fileName = this.HttpContext.Request.Form["fileName"];


            var filesToDownload = filesStr.Split(',').ToList();
            var objectsToDownload = objectsStr.Split(',').ToList();

            filesToDownload = filesToDownload.Concat(objectsToDownload).ToList();

            //Remove empty entries
            filesToDownload = filesToDownload.Where(s => !String.IsNullOrWhiteSpace(s)).ToList();


            // Clearing first drops any output and headers already placed in the response, so the
            // archive starts from an empty response.
            this.HttpContext.Response.Clear();
            this.HttpContext.Response.ClearHeaders();

            // Without a fileName field, a fixed default name is used.
            fileName = fileName ?? "M-Files";

            int timezoneOffset;
            System.DateTime time = System.DateTime.UtcNow;
            // timezoneOffset is the client's offset in minutes, added to UTC, so "120" moves the
            // stamp two hours ahead and an unparsable value keeps UTC. The name becomes "name
            // (yyyy-MM-dd HHmm).zip", formatted with the invariant culture.
            if (!string.IsNullOrEmpty(timezoneOffsetStr) && int.TryParse(timezoneOffsetStr, out timezoneOffset))
                time = time.AddMinutes(timezoneOffset);
            fileName = string.Format("{0} ({1}).zip", fileName, time.ToString("yyyy'-'MM'-'dd' 'HHmm", System.Globalization.CultureInfo.InvariantCulture));

            this.DownloadFilesAsZip(filesToDownload, fileName);
        }

        /// <summary>
        /// Turns type/id/version[/file] strings into zip entries. Each string names an object
        /// version and optionally one file by ID or GUID; without a file it means all of that
        /// version's files. A string with fewer than three "/"-separated parts makes the indexing
        /// throw.
        /// </summary>
        public void DownloadFilesAsZip(System.Collections.Generic.List<string> filesToDownload, string fileName)
        {
            Dictionary<string, MFilesAPI.IObjOrFileVer> filesToBeDownloaded = new Dictionary<string, MFilesAPI.IObjOrFileVer>();

            MFilesAPI.ObjVer objVer = null;
            MFilesAPI.ObjectVersion objectVersion = null;
            MFilesAPI.IObjectFile objectFile = null;

            foreach (string file in filesToDownload)
            {
                string[] objVerandFile = file.Split('/');

                objVer = Parser.GetObjVer(objVerandFile[0] /* type */, objVerandFile[1] /* id */, objVerandFile[2] /* version */);
                string fileParam = objVerandFile.Length == 4 ? objVerandFile[3] : null;
                objectVersion = this.LogicContext.Vault.ObjectOperations.GetObjectInfo(objVer, objVer.IsLatest());
                string directoryName = null;
                // Only multi-file objects get a directory name. AddFileToDownloadList uses its
                // presence to choose between a folder/file entry and a top-level name built from
                // the object.
                if (!objectVersion.SingleFile)
                {
                    directoryName = PRIVITOR.Utils.Helper.ConstructNameForFileSystem(objectVersion, objectVersion.GetNameForFileSystem(false));
                }
                if (fileParam != null)
                {
                    objectFile = Parser.GetFileByIDOrGUID(objectVersion.Files, fileParam, objectVersion);
                    // ThisVersionCheckedOut is passed along so a checked-out object can contribute
                    // each file from its latest checked-in version instead.
                    AddFileToDownloadList(filesToBeDownloaded, objectVersion, objectFile, objectFile.FileVer, objectVersion.ThisVersionCheckedOut, directoryName);
                }
                else
                {
                    foreach (MFilesAPI.IObjectFile eFile in objectVersion.Files)
                    {
                        AddFileToDownloadList(filesToBeDownloaded, objectVersion, eFile, eFile.FileVer, objectVersion.ThisVersionCheckedOut, directoryName);
                    }
                }
            }
            this.DownloadMultipleFiles(filesToBeDownloaded, fileName);
        }

        /// <summary>
        /// Streams every file of one object version as a zip named after the object title,
        /// unbuffered, with support for conditional requests. For a checked-out version the cache
        /// check is skipped and each file comes from GetLatestObjectVersionForFile; otherwise the
        /// files are used as listed.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/files/content", RawOutput = true)]
        public void DownloadArchive(string typeID, string objectID, string version)
        {
            MFilesAPI.ObjVer objVer = Parser.GetObjVer(typeID, objectID, version, true);
            MFilesAPI.ObjectVersion objectVersion = this.LogicContext.Vault.ObjectOperations.GetObjectInfo(objVer, objVer.IsLatest());
            // Buffering is switched off so the zip is sent as it is produced instead of being held
            // whole in server memory.
            this.HttpContext.Response.BufferOutput = false;
            this.HttpContext.Response.Buffer = false;

            string fileName = objectVersion.Title;

            //check caching        
            if (!objectVersion.ThisVersionCheckedOut)
            {
                string modifiedDate = PRIVITOR.Utils.Helper.GetRequestHeaderValue(this.HttpContext.Request.Headers, "If-Modified-Since");
                string eTag = PRIVITOR.Utils.Helper.GetRequestHeaderValue(this.HttpContext.Request.Headers, "If-None-Match");
                // The test starts from "not modified", and either header can disprove it: an
                // If-Modified-Since that parses to a time other than LastModifiedUtc, or an
                // If-None-Match that parses to an integer other than the version number.
                // If-None-Match "4" on version 4 answers 304 with no body, while on version 5 the
                // zip is sent. A header that does not parse leaves the flag unchanged.
                if (!string.IsNullOrEmpty(modifiedDate) || !string.IsNullOrEmpty(eTag))
                {
                    bool modified = true;
                    DateTime dt;
                    if (System.DateTime.TryParse(modifiedDate, out dt) && dt != objectVersion.LastModifiedUtc)
                    {
                        modified = false;
                    }

                    int eTagVersion;
                    if (int.TryParse(eTag, out eTagVersion) &&
                        eTagVersion != objectVersion.ObjVer.Version)
                    {
                        modified = false;
                    }


                    if (modified)
                    {
                        this.HttpContext.Response.StatusCode = 304;
                        this.HttpContext.Response.SuppressContent = true;
                        return;
                    }
                }
            }

            // The IObjectFile.FileVer returns the latest version of the files not the version that was committed to the checked out object.
            // This is a-okay even though we check out the file we are about to download, because all the GUIDs,
            // except that of IObjectFile.FileVer.Version, stay the same after checking out and IObjectFile.FileVer.Version is ignored in
            // downloadFile-method.
            Dictionary<string, MFilesAPI.IObjOrFileVer> filesToBeDownloaded = new Dictionary<string, MFilesAPI.IObjOrFileVer>();

            // For each file, the checked-in version is looked up, and that version's FileVer is
            // paired with the checked-out ObjVer. Keys come from GetNameForFileSystem, and
            // Dictionary.Add throws if two files produce the same name.
            if (objectVersion.ThisVersionCheckedOut)
            {
                foreach (MFilesAPI.IObjectFile file in objectVersion.Files)
                {
                    var eFilename = file.GetNameForFileSystem();
                    MFilesAPI.IObjOrFileVer objectAndFile = new MFilesAPI.ObjOrFileVerClass();
                    var checkedInVersion = GetLatestObjectVersionForFile(objectVersion, file);
                    var latestFileVer = Parser.GetFileFromFiles(checkedInVersion.Files, file.FileVer, checkedInVersion);
                    objectAndFile.ObjVer = objectVersion.ObjVer;
                    objectAndFile.FileVer = latestFileVer.FileVer;
                    filesToBeDownloaded.Add(eFilename, objectAndFile);
                }
            }
            else
            {
                foreach (MFilesAPI.IObjectFile file in objectVersion.Files)
                {
                    var eFilename = file.GetNameForFileSystem();
                    MFilesAPI.IObjOrFileVer objectAndFile = new MFilesAPI.ObjOrFileVerClass();
                    objectAndFile.ObjVer = objectVersion.ObjVer;
                    objectAndFile.FileVer = file.FileVer;
                    filesToBeDownloaded.Add(eFilename, objectAndFile);
                }
            }
            // The ETag is the bare version number and Last-Modified is LastModifiedUtc, which are
            // exactly the values the check above compares on the next request.
            this.HttpContext.Response.Cache.SetETag(objectVersion.ObjVer.Version.ToString());
            this.HttpContext.Response.Cache.SetLastModified(objectVersion.LastModifiedUtc);

            this.DownloadMultipleFiles(filesToBeDownloaded, fileName);
        }
        
        /// <summary>
        /// Writes a zip of the given entries to the response. Dictionary keys become entry names,
        /// where a "/" places the entry in a folder, and each value names the object and file
        /// version to read. The name gets ".zip" when it does not already end with it in any case,
        /// is escaped, and is sent as an attachment.
        /// </summary>
        protected void DownloadMultipleFiles(Dictionary<string, MFilesAPI.IObjOrFileVer> filesToBeDownloaded, string fileName)
        {
            if (!fileName.ToLower().EndsWith(".zip"))
                fileName += ".zip";
			
            fileName = PRIVITOR.Utils.Helper.EscapeDocumentFileName(fileName, this.LogicContext);
            this.HttpContext.Response.ContentType = BriviNor.Utils.MimeMapping.GetMimeMapping(fileName) ?? "application/octet-stream";
            string dispositionHeaderData = PRIVITOR.Utils.Helper.GetDispositionHeaderData("attachment", fileName, this.LogicContext);
            this.HttpContext.Response.AppendHeader("Content-Disposition", dispositionHeaderData);
            // The fileDownload cookie is always HttpOnly, and also Secure when IsSecureURL reports
            // a secure request.
            if (PRIVITOR.Utils.Helper.IsSecureURL(this.HttpContext.Request))
                System.Web.HttpContext.Current.Response.SetCookie(new System.Web.HttpCookie("fileDownload", "true") { Path = "/", HttpOnly = true, Secure = true });
            else
                System.Web.HttpContext.Current.Response.SetCookie(new System.Web.HttpCookie("fileDownload", "true") { Path = "/", HttpOnly = true });

            // Entry names switch to UTF-8 only when the default encoding cannot hold them. Each
            // entry is backed by a FileDownloadStream that Ionic.Zip reads when Save writes the
            // archive into the output stream. The streams are collected in items so all of them
            // are disposed afterwards, even when Save fails.
            using (Ionic.Zip.ZipFile z = new Ionic.Zip.ZipFile())
            {
                List<System.IO.Stream> items = new List<System.IO.Stream>();
                try
                {
                    z.AlternateEncoding = System.Text.Encoding.UTF8;
                    z.AlternateEncodingUsage = Ionic.Zip.ZipOption.AsNecessary;
                    foreach (var pair in filesToBeDownloaded)
                    {
                        var dstream = new PRIVITOR.Utils.FileDownloadStream(this.LogicContext.Vault, pair.Value.FileVer, pair.Value.ObjVer);
                        items.Add(dstream);
                        z.AddEntry(pair.Key, dstream);
                    }
                    z.Save(this.HttpContext.Response.OutputStream);
                }
                finally
                {
                    foreach (var item in items)
                    {
                        item.Dispose();
                    }
                }
            }

        }
        
        /// <summary>
        /// Streams one file to the response with name, type, disposition and length headers,
        /// optionally followed by an HMAC of the content. It may replace the file with its latest
        /// checked-in copy and honours conditional requests against the file's ChangeTimeUtc and
        /// version. It picks native or PDF output from the "format" and "filePreview" parameters
        /// and the print settings, then reads in blocks of up to 512000 bytes. Failures are
        /// rethrown only while the client is connected.
        /// </summary>
        public void downloadFile(MFilesAPI.ObjectVersion objectVersion, MFilesAPI.ObjectFile objectFile, MFilesAPI.Vault Vault, string _dispositionType = "")
        {
            try
            {
                this.HttpContext.Response.BufferOutput = false;
                this.HttpContext.Response.Buffer = false;

                // A single-file object is named after the object, otherwise after the file. The
                // escaped name gets "." + extension when the file has one, so object "Offer" with
                // a docx file gives "Offer.docx".
                string fileName = string.Empty;
                if (objectVersion.SingleFile)
                    fileName = objectVersion.Title;
                else
                    fileName = objectFile.Title;
                fileName = PRIVITOR.Utils.Helper.EscapeDocumentFileName(fileName, this.LogicContext);
                if (!string.IsNullOrEmpty(objectFile.Extension))
                    fileName = string.Format("{0}.{1}", fileName, objectFile.Extension);

                //if the object is checked out to current user and the file timestamp is earlier than check out time, use the previos version
                if (objectVersion.ThisVersionCheckedOut && objectVersion.LatestCheckedInVersion != 0 && objectFile.LastWriteTimeUtc < objectVersion.CheckedOutAtUtc)
                {
                    // The swap needs a version checked out in this session, an earlier checked-in
                    // version and a file written before the check-out. A write time of exactly
                    // 00:00:00 UTC keeps the checked-out copy. When the swap applies, the latest
                    // ObjVer is read and the file is found again in it by its FileVer.
                    if (objectFile.LastWriteTimeUtc.TimeOfDay.TotalSeconds != 0)
                    {
                        MFilesAPI.ObjVer latestObject = Vault.ObjectOperations.GetLatestObjVer(objectVersion.ObjVer.ObjID, false, false);
                        objectVersion = Vault.ObjectOperations.GetObjectInfo(latestObject, false, false);
                        objectFile = Parser.GetFileFromFiles(objectVersion.Files, objectFile.FileVer, objectVersion);
                    }
                }

                //check caching
                string modifiedDate = PRIVITOR.Utils.Helper.GetRequestHeaderValue(this.HttpContext.Request.Headers, "If-Modified-Since");
                string eTag = PRIVITOR.Utils.Helper.GetRequestHeaderValue(this.HttpContext.Request.Headers, "If-None-Match");
                // The same not-modified test as the archive route, applied to the file:
                // If-Modified-Since is compared with ChangeTimeUtc and If-None-Match with the file
                // version.
                if (!string.IsNullOrEmpty(modifiedDate) || !string.IsNullOrEmpty(eTag))
                {
                    bool modified = true;
                    System.DateTime dt;
                    if (System.DateTime.TryParse(modifiedDate, out dt) && dt != objectFile.ChangeTimeUtc)
                    {
                        modified = false;
                    }

                    int version;
                    if (int.TryParse(eTag, out version) &&
                        version != objectFile.Version)
                    {
                        modified = false;
                    }


                    if (modified)
                    {
                        this.HttpContext.Response.StatusCode = 304;
                        this.HttpContext.Response.SuppressContent = true;
                        return;
                    }
                }

                // "pdf" requests conversion to PDF and "displaypdfonly" the display-only PDF, both
                // compared ignoring case. Any other value, including an absent parameter,
                // downloads the native file.
                string format = this.GetParameter("format", "native");
                MFilesAPI.MFFileFormat fileFormat = MFilesAPI.MFFileFormat.MFFileFormatNative;
                if (format.Equals("pdf", StringComparison.InvariantCultureIgnoreCase))
                    fileFormat = MFilesAPI.MFFileFormat.MFFileFormatPDF;
                else if (format.Equals("displaypdfonly", StringComparison.InvariantCultureIgnoreCase))
                    fileFormat = MFilesAPI.MFFileFormat.MFFileFormatDisplayPDFOnly;

                string filePreviewParam = GetParameter("filePreview", "");

                string dispositionType = "attachment";                

                // The MIME type starts from the file extension, falling back to
                // application/octet-stream when the mapping returns null. PDF outputs override it
                // below.
                this.HttpContext.Response.ContentType = BriviNor.Utils.MimeMapping.GetMimeMapping(objectFile.Extension) ?? "application/octet-stream";

                // PDF output is shown inline. For a preview, print prevention enabled at vault
                // level, or not configured there and enabled at system level, switches to the
                // display-only PDF; otherwise a PDF file is sent natively and anything else is
                // converted. Without a preview, only a PDF file changes, to native. For example, a
                // docx preview with printing allowed is sent as a converted PDF.
                if (fileFormat == MFilesAPI.MFFileFormat.MFFileFormatPDF)
                {
                    this.HttpContext.Response.ContentType = "application/pdf";
                    dispositionType = "inline";
                    if (!string.IsNullOrEmpty(filePreviewParam))
                    {
                        if (this.LogicContext.Settings.VaultLevel.PreventPrint == MivaLia.Settings.PrintSetting.Enabled
                        || (this.LogicContext.Settings.VaultLevel.PreventPrint == MivaLia.Settings.PrintSetting.NotConfigured && this.LogicContext.Settings.SystemLevel.PreventPrint == MivaLia.Settings.PrintSetting.Enabled))
                        {
                            fileFormat = MFilesAPI.MFFileFormat.MFFileFormatDisplayPDFOnly;
                        }
                        else
                        {
                            if (objectFile.Extension.Equals("pdf", StringComparison.InvariantCultureIgnoreCase))
                            {
                                fileFormat = MFilesAPI.MFFileFormat.MFFileFormatNative;
                            }
                            else
                            {
                                fileFormat = MFilesAPI.MFFileFormat.MFFileFormatPDF;
                            }
                        }
                    }
                    else
                    {
                        if (objectFile.Extension.Equals("pdf", StringComparison.InvariantCultureIgnoreCase))
                            fileFormat = MFilesAPI.MFFileFormat.MFFileFormatNative;
                    }
                }
                else if (fileFormat == MFilesAPI.MFFileFormat.MFFileFormatDisplayPDFOnly)
                {
                    this.HttpContext.Response.ContentType = "application/pdf";
                    dispositionType = "inline";
                }


                // An "inline" parameter with any non-empty value, or the caller's "inline"
                // disposition, forces inline display. Files with extension html or htm, compared
                // case-sensitively, are then sent as text/html.
                if (!string.IsNullOrEmpty(this.GetParameter("inline", "")) || (!string.IsNullOrEmpty(_dispositionType) && _dispositionType.Equals("inline", StringComparison.InvariantCultureIgnoreCase)))
                {
                    dispositionType = "inline";
                    if (new string[] { "html", "htm" }.Contains(objectFile.Extension))
                    {
                        this.HttpContext.Response.ContentType = "text/html";
                    }
                }

                string dispositionHeaderData = PRIVITOR.Utils.Helper.GetDispositionHeaderData(dispositionType, fileName, this.LogicContext);
                this.HttpContext.Response.AppendHeader("Content-Disposition", dispositionHeaderData);
                // Same fileDownload cookie as for archives.
                if (PRIVITOR.Utils.Helper.IsSecureURL(this.HttpContext.Request))
                    System.Web.HttpContext.Current.Response.SetCookie(new System.Web.HttpCookie("fileDownload", "true") { Path = "/", HttpOnly = true, Secure = true });
                else
                    System.Web.HttpContext.Current.Response.SetCookie(new System.Web.HttpCookie("fileDownload", "true") { Path = "/", HttpOnly = true });

                // Add cookie used to communicate browser that the server considers file downloading to be completed.
                if (!string.IsNullOrEmpty(filePreviewParam))
                {
                    // downloadComplete is set without HttpOnly, so script in the page can read it,
                    // unlike fileDownload.
                    System.Web.HttpContext.Current.Response.SetCookie(new System.Web.HttpCookie("downloadComplete", "true") { Path = "/" });
                }
                MFilesAPI.FileDownloadSession downloadSession = null;
                try
                {
                    // The session is opened in the chosen format, and its FileSize, not the stored
                    // file's size, is what is sent as Content-Length.
                    downloadSession = Vault.ObjectFileOperations.DownloadFileInBlocks_BeginEx3(objectVersion.ObjVer.ObjID, objectFile.FileVer, fileFormat);
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    // Since the download session had not yet begun, we cannot do a download of 0 bytes to complete the session but must
                    // instead suppress the rest of the output.
                    System.Web.HttpContext.Current.Response.End();
                    return;
                }

                long downloadedSize = 0;
                long totalSize = downloadSession.FileSize;

                // An HMAC is computed when the request carries an X-Hmac header, whose value
                // RSAKeyManager decrypts into the HMACSHA256 key. Failing that, it is computed
                // when the "mac" parameter is true, using the context's file-transfer cipher. The
                // header takes precedence.
                bool mac = GetBooleanParameter("mac", false);
                string xHmacHeader = PRIVITOR.Utils.Helper.GetRequestHeaderValue(this.HttpContext.Request.Headers, "X-Hmac");
                System.Security.Cryptography.HMAC activeHmac = null;
                if (!string.IsNullOrEmpty(xHmacHeader))
                {
                    activeHmac = new System.Security.Cryptography.HMACSHA256(PRIVITOR.Utils.RSAKeyManager.AccessKeyManager(this.LogicContext.Application).Decrypt(xHmacHeader));
                }
                else if (mac)
                {
                    activeHmac = this.LogicContext.GetFileTransferMACCipher();
                }
                // With HMACSHA256, HashSize is 256 bits, so 32 bytes are added: a 1,000,000-byte
                // file is announced as 1,000,032 bytes.
                if (activeHmac != null)
                {
                    // We insert the HMAC last in the output stream and thus the content length must also consider it.
                    totalSize += activeHmac.HashSize / 8;
                    // Though it is quite probable that the checksum will fit in a single block we must in theory support multiblock processing.
                    if (!activeHmac.CanTransformMultipleBlocks)
                        throw new System.SystemException();
                }

                // All headers are set before the first block is written, because they cannot
                // change after the first Flush. The random ETag and backdated Last-Modified are
                // the same set that SetResponseNoCache writes.
                this.HttpContext.Response.AppendHeader("Content-Length", totalSize.ToString());
                this.HttpContext.Response.Cache.SetRevalidation(System.Web.HttpCacheRevalidation.AllCaches);
                this.HttpContext.Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
                this.HttpContext.Response.Cache.SetNoStore();
                this.HttpContext.Response.AppendHeader("Pragma", "no-cache");
                this.HttpContext.Response.Expires = -1;
                this.HttpContext.Response.Cache.SetETag(System.Guid.NewGuid().ToString());
                this.HttpContext.Response.Cache.SetLastModified(DateTime.UtcNow.AddDays(-1d));
                // Each block is fed to the HMAC before it is written, in sending order, so the MAC
                // covers exactly the bytes the client receives ahead of it.
                while (downloadSession.FileSize - downloadedSize > 0)
                {
                    long bytesLeft = downloadSession.FileSize - downloadedSize;
                    int bufferSize = 512000;
                    if (bytesLeft < int.MaxValue && bytesLeft > 0)
                        bufferSize = System.Math.Min(bufferSize, (int)bytesLeft);

                    byte[] chunk = (byte[])Vault.ObjectFileOperations.DownloadFileInBlocks_ReadBlock(downloadSession.DownloadID, bufferSize, downloadedSize);
                    
                    if (activeHmac != null)
                        activeHmac.TransformBlock(chunk, 0, chunk.Length, chunk, 0);

                    this.HttpContext.Response.OutputStream.Write(chunk, 0, chunk.Length);
                    this.HttpContext.Response.Flush();
                    downloadedSize += chunk.Length;
                }
                //We must do an empty read here (length 0) to complete the download.
                //Otherwise the file downloader will get stuck in BeginSession until you restart the web server
                Vault.ObjectFileOperations.DownloadFileInBlocks_ReadBlock(downloadSession.DownloadID, 1, downloadedSize);
                // With an empty final block, TransformFinalBlock returns no bytes and finalises
                // Hash. The checks confirm that, and that the hash has HashSize / 8 bytes, before
                // it is appended after the content.
                if (activeHmac != null)
                {
                    Byte[] input = new Byte[0];
                    Byte[] output = activeHmac.TransformFinalBlock(input, 0, 0);
                    if (output.Length != 0)
                        throw new System.SystemException();
                    Byte[] hmacResult = activeHmac.Hash;
                    if (hmacResult.Length != activeHmac.HashSize / 8)
                        throw new System.SystemException();
                    this.HttpContext.Response.OutputStream.Write(hmacResult, 0, hmacResult.Length);
                    this.HttpContext.Response.Flush();
                }
            }
            catch
            {
                // A failure after the client has gone, such as a write to a closed connection, is
                // swallowed; with a connected client it propagates.
                if (this.HttpContext.Response.IsClientConnected)
                    throw;
            }
        }

        /// <summary>
        /// Streams blocks of a download session opened elsewhere and known only by its ID and size.
        /// With no file name available, the response is always an octet-stream attachment whose
        /// Content-Disposition carries the download ID. HMAC handling matches downloadFile, but the
        /// loop is bounded by the caller's fileSize instead of a session object.
        /// </summary>
        public void DownloadFile(long fileSize, int downloadID, MFilesAPI.Vault Vault)
        {
            try
            {
                this.HttpContext.Response.BufferOutput = false;
                this.HttpContext.Response.Buffer = false;

                // The mime type is always octet-stream, as we do not know the name of the file we are downloading
                this.HttpContext.Response.ContentType = "application/octet-stream";
                string dispositionType = "attachment"; // We always want the file as an attachment, never inline
                this.HttpContext.Response.AppendHeader("Content-Disposition", dispositionType + "; downloadID=\"" + downloadID + "\"");

                if (PRIVITOR.Utils.Helper.IsSecureURL(this.HttpContext.Request))
                    System.Web.HttpContext.Current.Response.SetCookie(new System.Web.HttpCookie("fileDownload", "true") { Path = "/", HttpOnly = true, Secure = true });
                else
                    System.Web.HttpContext.Current.Response.SetCookie(new System.Web.HttpCookie("fileDownload", "true") { Path = "/", HttpOnly = true });

                long downloadedSize = 0;
                // We know the length of the file content
                // as a MAC checksum may be appended to this length we must embelish it...
                long totalSize = fileSize;

                bool mac = GetBooleanParameter("mac", false);
                string xHmacHeader = PRIVITOR.Utils.Helper.GetRequestHeaderValue(this.HttpContext.Request.Headers, "X-Hmac");
                System.Security.Cryptography.HMAC activeHmac = null;
                if (!string.IsNullOrEmpty(xHmacHeader))
                {
                    activeHmac = new System.Security.Cryptography.HMACSHA256(PRIVITOR.Utils.RSAKeyManager.AccessKeyManager(LogicContext.Application).Decrypt(xHmacHeader));
                }
                else if (mac)
                {
                    activeHmac = LogicContext.GetFileTransferMACCipher();
                }
                if (activeHmac != null)
                {
                    // We insert the HMAC last in the output stream and thus the content length must also consider it.
                    totalSize += activeHmac.HashSize / 8;
                    // Though it is quite probable that the checksum will fit in a single block we must in theory support multiblock processing.
                    if (!activeHmac.CanTransformMultipleBlocks)
                        throw new System.SystemException();
                }

                this.HttpContext.Response.AppendHeader("Content-Length", totalSize.ToString());
                this.HttpContext.Response.Cache.SetRevalidation(System.Web.HttpCacheRevalidation.AllCaches);
                this.HttpContext.Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
                this.HttpContext.Response.Cache.SetNoStore();
                this.HttpContext.Response.AppendHeader("Pragma", "no-cache");
                this.HttpContext.Response.Expires = -1;
                this.HttpContext.Response.Cache.SetETag(System.Guid.NewGuid().ToString());
                this.HttpContext.Response.Cache.SetLastModified(DateTime.UtcNow.AddDays(-1d));
                // Reads are sized as in the other loops: a fileSize of 600000 gives reads of
                // 512000 and 88000 bytes at offsets 0 and 512000.
                while (fileSize - downloadedSize > 0)
                {

                    long bytesLeft = fileSize - downloadedSize;
                    int bufferSize = 512000;
                    if (bytesLeft < int.MaxValue && bytesLeft > 0)
                        bufferSize = System.Math.Min(512000, (int)bytesLeft);

                    byte[] chunk = (byte[])Vault.ObjectFileOperations.DownloadFileInBlocks_ReadBlock(downloadID, bufferSize, downloadedSize);

                    if (activeHmac != null)
                        activeHmac.TransformBlock(chunk, 0, chunk.Length, chunk, 0);

                    this.HttpContext.Response.OutputStream.Write(chunk, 0, chunk.Length);
                    this.HttpContext.Response.Flush();
                    downloadedSize += chunk.Length;
                }
                if (activeHmac != null)
                {
                    Byte[] input = new Byte[0];
                    Byte[] output = activeHmac.TransformFinalBlock(input, 0, 0);
                    if (output.Length != 0)
                        throw new System.SystemException();
                    Byte[] hmacResult = activeHmac.Hash;
                    if (hmacResult.Length != activeHmac.HashSize / 8)
                        throw new System.SystemException();
                    this.HttpContext.Response.OutputStream.Write(hmacResult, 0, hmacResult.Length);
                    this.HttpContext.Response.Flush();
                }
            }
            catch
            {
                if (this.HttpContext.Response.IsClientConnected)
                    throw;
            }
        }

        /// <summary>
        /// Default-disposition shortcut used by the ObjVer-based download and the default-path
        /// routes.
        /// </summary>
        protected void DownloadFile(MFilesAPI.ObjectVersion objectVersion, MFilesAPI.ObjectFile objectFile)
        {
            this.downloadFile(objectVersion, objectFile, LogicContext.Vault);
        }
        
        /// <summary>
        /// Uploads every posted part of a multipart request into its own temporary upload session.
        /// Each part's name is split at the last "." into title and extension: "scan.final.pdf"
        /// gives "scan.final" and "pdf", and a name without a dot keeps an empty extension. In
        /// single-file mode the first part is returned at once and a request without parts fails.
        /// Otherwise all results come back as an array.
        /// </summary>
        protected BriviNor.Structs.Union<BriviNor.Structs.UploadInfo, BriviNor.Structs.UploadInfo[]> UploadFormFiles(bool singleFileMode)
        {
            List<BriviNor.Structs.UploadInfo> uploadInfo = new List<BriviNor.Structs.UploadInfo>();
            for (int i = 0; i < this.HttpContext.Request.Files.Count; i++)
            {
                HttpPostedFile file = this.HttpContext.Request.Files[i];
                Stream uploadedStream = file.InputStream;
                var title = file.FileName;
                string extension = "";
                var extensionIndex = title.LastIndexOf('.');
                if (extensionIndex > -1)
                {
                    extension = title.Substring(extensionIndex + 1);
                    title = title.Remove(extensionIndex);
                }

                long size = file.ContentLength;

                string tempFilePath = string.Empty;
                // Message files (msg, eml, emlx and mbs) are also kept as a local temporary file,
                // whose path is returned in TempFilePath. They are matched in lower case because
                // Enum.IsDefined compares names exactly. The part is read into memory once, and
                // the temp file and the vault upload each get a MemoryStream over those bytes,
                // since the reader has consumed the original stream.
                if (Enum.IsDefined(typeof(supportMessageFileTypes), extension.ToLower()))
                {
                    tempFilePath = PRIVITOR.Utils.TemporaryFile.CreateTempFile(extension, this.LogicContext);
                    byte[] content = new byte[size];
                    Stream tempUploadedStream;
                    using (BinaryReader reader = new BinaryReader(uploadedStream))
                    {
                        content = reader.ReadBytes((int)size);
                    }
                    tempUploadedStream = new MemoryStream(content);
                    uploadedStream = new MemoryStream(content);
                    PRIVITOR.Utils.TemporaryFile.WriteFile(tempFilePath, tempUploadedStream, size);
                }

                // FileInformationType is 0 for every part here. Only the message-file branch fills
                // TempFilePath; the others send an empty string.
                var info =
                    new BriviNor.Structs.UploadInfo
                    (
                        UploadID: UploadFileToMFiles(uploadedStream, size, fileExtension: extension),
                        Title: title,
                        Extension: extension,
                        Size: size,
                        FileInformationType: 0,
                        TempFilePath: tempFilePath
                    );

                if (singleFileMode)
                    return new BriviNor.Structs.Union<BriviNor.Structs.UploadInfo, BriviNor.Structs.UploadInfo[]>(info);
                uploadInfo.Add(info);
            }

            if (singleFileMode)
                throw new System.ArgumentException("The file is required when posting files in single file mode");

            return new BriviNor.Structs.Union<BriviNor.Structs.UploadInfo, BriviNor.Structs.UploadInfo[]>(uploadInfo.ToArray());
        }

        /// <summary>
        /// Opens a temporary upload session tagged with the file extension, copies the whole stream
        /// into it and commits with the given size. Returns the upload ID.
        /// </summary>
        protected int UploadFileToMFiles(System.IO.Stream inputStream, long size, string fileExtension)
        {
            int uploadID = this.LogicContext.Vault.ObjectFileOperations.UploadTemporaryFileBlockBegin_32bit(fileExtension);
            return UploadFileToMFiles(inputStream, size, uploadID);
        }

        /// <summary>
        /// Copies into an existing upload session starting at offset 0, then commits.
        /// </summary>
        protected int UploadFileToMFiles(System.IO.Stream inputStream, long size, int uploadID)
        {
            return UploadFileToMFiles(inputStream, size, uploadID, startingPoint: 0, commitUpload: true);
        }

        /// <summary>
        /// Core block copy: reads blocks of at most 512000 bytes and sends each to the session at
        /// the running offset, from startingPoint up to size. size is an end offset, not a length,
        /// so a chunk of 1000 bytes starting at 2000 needs size 3000. If requested, the commit
        /// declares size as the total. Size 1,200,000 from 0 sends 512000, 512000 and 176000 bytes
        /// at offsets 0, 512000 and 1,024,000.
        /// </summary>
        protected int UploadFileToMFiles(System.IO.Stream inputStream, long size, int uploadID, long startingPoint, bool commitUpload)
        {
            int blockSize = 512000;
            byte[] chunk = new byte[blockSize];
            long readSize = 0;

            long uploadedbytes = startingPoint;
            while (uploadedbytes < size)
            {
                int readlength = System.Math.Min(blockSize, (int)(size - uploadedbytes));

                // The array is kept at exactly the requested block length, so the last, shorter
                // block gets a new array of its own size.
                if (chunk.Length != readlength)
                    chunk = new byte[readlength];

                // The offset advances by what Read returned, which for a request stream can be
                // less than asked.
                readSize = inputStream.Read(chunk, 0, readlength);

                this.LogicContext.Vault.ObjectFileOperations.UploadTemporaryFileBlock(uploadID, readSize, uploadedbytes, chunk);
                uploadedbytes += readSize;
            }
            if (commitUpload)
                this.LogicContext.Vault.ObjectFileOperations.UploadTemporaryFileCommit(uploadID, size);
            return uploadID;
        }
		
        /// <summary>
        /// Lists the file metadata of one object version straight from the vault.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/files", Method = "GET")]
        public BriviNor.Structs.ObjectFile[] GetFiles(string typeID, string objectID, string version)
        {
            MFilesAPI.ObjVer objVer = Parser.GetObjVer(typeID, objectID, version, false);
            return this.LogicContext.Vault.ObjectFileOperations.GetFiles(objVer).Cast<MFilesAPI.ObjectFile>().Select(of => new BriviNor.Structs.ObjectFile(of)).ToArray();
        }

        [RestMethod("/objects/(type)/(objectid)/(version)/files/(file)", Method = "GET")]
        public BriviNor.Structs.ObjectFile GetFileInfo(string typeID, string objectID, string version, string fileParam)
        {
            MFilesAPI.ObjVer objVer = Parser.GetObjVer(typeID, objectID, version);
            return this.GetFileInfo(objVer, fileParam);
        }
        
        /// <summary>
        /// Resolves fileParam, which is an ID or a GUID, among the version's files. DeleteFile
        /// relies on this to turn the parameter into a FileVer.
        /// </summary>
        public BriviNor.Structs.ObjectFile GetFileInfo(MFilesAPI.ObjVer objVer, string fileParam)
        {
            MFilesAPI.ObjectFiles files = this.LogicContext.Vault.ObjectFileOperations.GetFiles(objVer);
            MFilesAPI.ObjectFile file = Parser.GetFileByIDOrGUID(files, fileParam);

            return new BriviNor.Structs.ObjectFile(file);
        }
        
        [RestMethod("/objects/(type)/(objectid)/(version)/files/(file)", Method = "DELETE")]
        public BriviNor.Structs.ObjectVersion DeleteFile(string typeID, string objectID, string version, string fileParam)
        {
            MFilesAPI.ObjVer objVer = Parser.GetObjVer(typeID, objectID, version);
            return this.DeleteFile(objVer, fileParam);
        }

        /// <summary>
        /// Removes the file from the given version and returns the version that RemoveFile reports.
        /// </summary>
        public BriviNor.Structs.ObjectVersion DeleteFile(MFilesAPI.ObjVer objVer, string fileParam)
        {
            BriviNor.Structs.ObjectFile fileInfo = this.GetFileInfo(objVer, fileParam);

            return new BriviNor.Structs.ObjectVersion(this.LogicContext.Vault.ObjectFileOperations.RemoveFile(objVer, fileInfo.toMFType()));
        }

        /// <summary>
        /// Returns only the file's Title, without its extension.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/files/(file)/title", Method = "GET")]
        public string GetFileName(string typeID, string objectID, string version, string fileParam)
        {
            MFilesAPI.ObjVer objVer = Parser.GetObjVer(typeID, objectID, version, true);
            MFilesAPI.ObjectVersion objectVersion = this.LogicContext.Vault.ObjectOperations.GetObjectInfo(objVer, objVer.IsLatest());
            MFilesAPI.ObjectFile file = Parser.GetFileByIDOrGUID(objectVersion.Files, fileParam, objectVersion);
            return file.Title;
        }

        /// <summary>
        /// First step of a chunked upload: opens a temporary upload session for the given extension
        /// and returns the same UploadInfo with its UploadID set. E-mail message uploads also get a
        /// local temporary file, whose name the client passes back as TempFilePath to UploadBlock
        /// so each chunk is mirrored there.
        /// </summary>
        [RestMethod("/files/upload", Method = "POST")]
        public BriviNor.Structs.UploadInfo StartUploadSession(BriviNor.Structs.UploadInfo fileUploadInfo)
        {
            fileUploadInfo.UploadID = this.LogicContext.Vault.ObjectFileOperations.UploadTemporaryFileBlockBegin_32bit(fileUploadInfo.Extension);
            if (fileUploadInfo.FileInformationType == MFilesAPI.MFFileInformationType.MFFileInformationTypeEmailMessage)
            {
                fileUploadInfo.TempFilePath = PRIVITOR.Utils.TemporaryFile.CreateTempFile(fileUploadInfo.Extension, this.LogicContext);
            }
            return fileUploadInfo;
        }

        /// <summary>
        /// Final step of a chunked upload: commits the temporary upload "id" as the content of an
        /// existing file of the object version sent in the body. size is parsed as a double and
        /// truncated, so "1024" and "1024.0" both give 1024. fileParam and version form the target
        /// FileVer.
        /// </summary>
        [RestMethod("/files/(id)/(file)/(version)/(int:size)/uploadcommit", Method = "POST")]
        public BriviNor.Structs.ObjectVersion EndUploadSession(string id, string fileParam, string version, string size, BriviNor.Structs.ObjVer objVerInfo) 
        {
            PRIVITOR.Utils.IDParser IDParser = new PRIVITOR.Utils.IDParser(this.LogicContext);
            MFilesAPI.ObjVer objVer = objVerInfo.toMFType();
            MFilesAPI.FileVer file = Parser.GetFileVer(fileParam, version);
            int idInt = IDParser.ParseInteger(id, "Upload ID");
            long sizeBytes = (long)System.Convert.ToDouble(size);

            // The target object is read and checked out, and after Commit it is re-read if the
            // scope still flags it as checked out.
            var objectInfo = this.LogicContext.Vault.ObjectOperations.GetObjectInfo(objVer, objVer.IsLatest());
            using (var checkOut = new PRIVITOR.Utils.CheckOutScope(this.LogicContext, objectInfo))
            {
                this.LogicContext.Vault.ObjectFileOperations.UploadFileCommitEx(idInt, checkOut.ObjectVersion.ObjVer.ObjID, file, sizeBytes);
                checkOut.Commit();

                MFilesAPI.ObjectVersion renamedObjectVersion;
                if (checkOut.ObjectVersion.ObjectCheckedOut)
                {
                    renamedObjectVersion = this.LogicContext.Vault.ObjectOperations.GetObjectInfo(checkOut.ObjectVersion.ObjVer);
                }
                else
                {
                    renamedObjectVersion = checkOut.ObjectVersion;
                }                

                return new BriviNor.Structs.ObjectVersion(renamedObjectVersion);
            }
        }

        [RestMethod("/objects/(type)/(objectid)/(version)/createSharedLink", Method = "PUT")]
        public void CreateSharedLink(string type, string objectID, string version, string fileID)
        {
            try
            {
                // ObjectHandler is acquired for its Parser, which the latest-version file lookup
                // below uses.
                var handler = RestHandler.Acquire<ObjectHandler>(System.Web.HttpContext.Current);
                var objVer = Parser.GetObjVer(type, objectID, version, true);

                PRIVITOR.Utils.Helper.log(string.Format("CreateSharedLink > calling PrepareObjectFileForCoAuthoring, objVer: {0}-{1}",
                    objVer.ID, objVer.Version));

                // The link is permission-controlled and bound to the requested version and the
                // file resolved from fileID.
                BriviNor.Structs.ObjectFile fileInfo = this.GetFileInfo(objVer, fileID);
                var sharedLink = new MFilesAPI.SharedLinkInfoClass();
                sharedLink.LinkType = MFilesAPI.MFSharedLinkType.MFSharedLinkTypePermissionControlled;
                sharedLink.Set(objVer, fileInfo.toMFType());


                this.LogicContext.Vault.SharedLinkOperations.CreateSharedLink(sharedLink);

                // After the link exists, the first file of the requested version is found again in
                // the object's latest version. That latest copy is prepared for co-authoring
                // together with the requested version's info.
                var latestVer = objVer;
                var objectVersion = this.LogicContext.Vault.ObjectOperations.GetObjectInfo(latestVer);
                var fileVer = this.LogicContext.Vault.ObjectFileOperations.GetFiles(latestVer).Cast<MFilesAPI.ObjectFile>().FirstOrDefault();

                var latestObjectVer = this.LogicContext.Vault.ObjectOperations.GetLatestObjVer(latestVer.ObjID, false, false);
                var latestObjectVersion = this.LogicContext.Vault.ObjectOperations.GetObjectInfo(latestObjectVer, false, false);
                var latestFileVer = handler.Parser.GetFileFromFiles(latestObjectVersion.Files, fileVer.FileVer, latestObjectVersion);

                PRIVITOR.Utils.Helper.PrepareObjectFileForCoAuthoring(handler, this.LogicContext, objectVersion, latestFileVer);
            }
            catch (Exception ex)
            {
                // Errors are logged with message and stack trace, then rethrown unchanged.
                PRIVITOR.Utils.Helper.log(string.Format("CreateSharedLink > Exception : {0}{1}{2}", ex.Message, Environment.NewLine, ex.StackTrace));
                throw;
            }
        }

        /// <summary>
        /// Writes the request body as new content of a shared file, through a local server
        /// connection and the public shared-link operations keyed by vault GUID and access key. The
        /// body goes in 1 MiB blocks, so 2.5 MiB is sent as 1, 1 and 0.5 MiB, and each block call
        /// returns the upload ID for the next. Transfer errors are only logged; the commit in
        /// finally runs whenever an upload ID was obtained, declaring the full Content-Length.
        /// </summary>
        public void UploadSharedBlockAndCommit(string accessKey)
        {
            // We grap the uploadID from the try block and since it lies within a different lexical scoped block we need to create the variable we will use later on.
            int uploadID = 0;
            long uploadContentLength = 0;

            // We connect to the server application to enable update access using the anonymous login.
            // NOTE: this.LogicContext has pre access using current user so we need to create the anonymous login here.
            var serverApp = new MFilesAPI.MFilesServerApplicationClass();
            serverApp.Connect(MFilesAPI.MFAuthType.MFAuthTypeLoggedOnWindowsUser, Type.Missing, Type.Missing, Type.Missing, "ncacn_ip_tcp", "localhost", "2266", "", true);
            var sharedOperations = serverApp.SharedLinkPublicOperations;
            try
            {
                // The access key is logged only in partially masked form.
                PRIVITOR.Utils.Helper.log(string.Format("FileHandler > UploadSharedBlockAndCommit > UploadSharedFileBlockBegin with access key: {0}", PRIVITOR.Utils.StringExtensions.ToPartiallyMasked(accessKey)));
                uploadID = sharedOperations.UploadSharedFileBlockBegin(new Guid(this.LogicContext.Vault.GetGUID()), accessKey, (MFilesAPI.NamedValues)null);

                // Loop the data in
                long uploadedbytes = 0;
                uploadContentLength = this.HttpContext.Request.ContentLength;
                Stream uploadedStream = this.HttpContext.Request.InputStream;
                long blockSize = 0x100000 /* = 1024KiB */;

                long bytesLeft = uploadContentLength;
                int loopCounter = 0;
                using (BinaryReader reader = new BinaryReader(uploadedStream))
                {
                    while (bytesLeft > 0)
                    {
                        var readlength = bytesLeft > blockSize ? blockSize : bytesLeft;
                        PRIVITOR.Utils.Helper.log(string.Format("FileHandler > UploadSharedBlockAndCommit > UploadSharedFileBlock upload loop, bytesLeft: {0},bufferSize: {1}, offset: {2}", bytesLeft, readlength, uploadedbytes));
                        byte[] chunk = new byte[readlength];

                        chunk = reader.ReadBytes((int)readlength);

                        uploadID = sharedOperations.UploadSharedFileBlock(new Guid(this.LogicContext.Vault.GetGUID()), accessKey, uploadID, uploadContentLength, uploadedbytes, chunk);
                        uploadedbytes += readlength;
                        bytesLeft -= readlength;
                        loopCounter++;
                    }
                }
                PRIVITOR.Utils.Helper.log(string.Format("FileHandler > UploadSharedBlockAndCommit > {0} blocks uploaded.", loopCounter));
            }
            catch (Exception exc)
            {
                PRIVITOR.Utils.Helper.log(string.Format("FileHandler > UploadSharedBlockAndCommit > exception: {0}", (exc.Message)));
            }
            finally
            {
                // Do this always:

                // Close the upload up and let the server know that a new version can be committed
                if (uploadID != 0)
                {
                    PRIVITOR.Utils.Helper.log(string.Format("FileHandler > UploadSharedBlockAndCommit > Calling UploadSharedFileCommit with accessKey: '{0}' uploadID: {1}", PRIVITOR.Utils.StringExtensions.ToPartiallyMasked(accessKey), uploadID));
                    sharedOperations.UploadSharedFileCommit(new Guid(this.LogicContext.Vault.GetGUID()), accessKey, uploadID, uploadContentLength);
                }
            }
        }
        
        /// <summary>
        /// Receives one chunk of a resumable upload into an existing upload session. The start
        /// offset is chunkNumber * chunkSize - chunkSize, so chunk 3 of size 1000 starts at 2000.
        /// The session is committed only when chunkNumber equals resumableTotalChunks. Data comes
        /// from the single posted part of a multipart body or from the raw body.
        /// </summary>
        [RestMethod("/files/upload/(id)", Method = "POST")]
        public BriviNor.Structs.UploadInfo UploadBlock(string uploadID)
        {
            long startingpoint = 0L;
            long chunkNumber = Parser.ParseLong(GetParameter("resumableChunkNumber", "0"), "Chunk size");
            long chunkSize = Parser.ParseLong(GetParameter("resumableChunkSize", "0"), "Chunk size");
            long totalChunks = Parser.ParseLong(GetParameter("resumableTotalChunks", "0"), "Chunk count");


            if (chunkNumber >= 0 && chunkSize > 0)
                startingpoint = (chunkNumber * chunkSize) - chunkSize;
            bool LastchunkFlag = (chunkNumber == totalChunks);

            Stream uploadedStream = null;
            long size = 0;
            if (this.HttpContext.Request.ContentType.StartsWith("multipart/form-data"))
            {
                if (this.HttpContext.Request.Files.Count != 1)
                    throw new System.ArgumentException("Request must contain only one segment of file data.");
                uploadedStream = this.HttpContext.Request.Files[0].InputStream;
                size = this.HttpContext.Request.Files[0].ContentLength;
            }
            else
            {
                uploadedStream = this.HttpContext.Request.InputStream;
                size = this.HttpContext.Request.ContentLength;
            }
            // size becomes the end offset of this chunk, as UploadFileToMFiles expects: 1000 bytes
            // at 2000 give 3000. On the last chunk, that end offset is also the total that gets
            // committed.
            size = size + startingpoint;

            string filePath = string.Empty;
            // Only the file-name part of TempFilePath is kept and placed under BuildTemporaryPath,
            // so any directory sent by the client is dropped. The chunk is mirrored into that file
            // only if it already exists, as created by StartUploadSession.
            string guiFileName = System.IO.Path.GetFileName(GetParameter("TempFilePath", string.Empty));
            if (!string.IsNullOrEmpty(guiFileName))
            {
                filePath = PRIVITOR.Utils.Helper.BuildTemporaryPath(this.LogicContext) + "\\" + guiFileName;

                if (System.IO.File.Exists(filePath))
                {
                    // As in UploadFormFiles, the data is read into memory once and handed to both
                    // the temp file and the upload through separate MemoryStreams.
                    byte[] content = new byte[size];
                    Stream tempUploadedStream;
                    using (BinaryReader reader = new BinaryReader(uploadedStream))
                    {
                        content = reader.ReadBytes((int)size);
                    }
                    tempUploadedStream = new MemoryStream(content);
                    uploadedStream = new MemoryStream(content);
                    PRIVITOR.Utils.TemporaryFile.WriteFile(filePath, tempUploadedStream, size);

                }
            }
            return new BriviNor.Structs.UploadInfo
                (
                    UploadID: UploadFileToMFiles(uploadedStream, (long)size, Convert.ToInt32(uploadID), startingPoint: startingpoint, commitUpload: LastchunkFlag),
                    Title: null,
                    Extension: null,
                    Size: size,
                    FileInformationType: 0,
                    TempFilePath: filePath
                );
        }
        
        /// <summary>
        /// Replaces a file's content with an upload made earlier through the upload routes. The
        /// file is resolved by ID or GUID on the checked-out version. The upload is then committed
        /// with its recorded size and the check-out is committed.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/files/(file)/upload", Method = "PUT")]
        public BriviNor.Structs.ObjectVersion ReplaceFile(string typeID, string id, string version, string fileParam, BriviNor.Structs.UploadInfo uploadInfo)
        {
            PRIVITOR.Utils.IDParser IDParser = new PRIVITOR.Utils.IDParser(this.LogicContext);
            var objVer = IDParser.GetObjVer(typeID, id, version);
            string oldFilename = null;
            MFilesAPI.ObjectVersion objectInfo = null;
            // Reading the object first maps vault error code 11 to WebAccessException before any
            // check-out is attempted.
            try
            {
                objectInfo = this.LogicContext.Vault.ObjectOperations.GetObjectInfo(objVer, objVer.IsLatest());
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                if (PRIVITOR.Utils.ErrorHelper.ExtractMFilesErrorCode(e.Message) == 11)
                    WebAccessException.ThrowFromCOMException(e);
                else
                    throw e;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            using (var checkOut = new PRIVITOR.Utils.CheckOutScope(this.LogicContext, objectInfo))
            {
                MFilesAPI.ObjectFile file = Parser.GetFileByIDOrGUID(checkOut.ObjectVersion.Files, fileParam, checkOut.ObjectVersion);
				
                if (file == null)
                    throw new System.ArgumentException(string.Format("File ID {0} is not present on object ID {1}, version {2}, type {3}.", new BriviNor.Structs.FileVer(file.FileVer).IdAsString(), new BriviNor.Structs.ObjVer(objVer).IdAsString(), new BriviNor.Structs.ObjVer(objVer).VersionAsString(), objVer.Type));

                if (oldFilename == null)
                {
                    oldFilename = file.Title;
                }
                // A null extension means keep the file's current one; any other value, even an
                // empty string, counts as given.
                if(uploadInfo.Extension == null)
                    uploadInfo.Extension = file.Extension;
                // Title and extension are compared case-sensitively. RenameFile is given the
                // current title, so only the extension can change: an upload Budget/xlsx on
                // "Budget.xls" leaves "Budget.xlsx".
                if (uploadInfo.Title != file.Title || uploadInfo.Extension != file.Extension)
                {
                    this.LogicContext.Vault.ObjectFileOperations.RenameFile(checkOut.ObjectVersion.ObjVer, file.FileVer, oldFilename, uploadInfo.Extension, true);
                }
                this.LogicContext.Vault.ObjectFileOperations.UploadFileCommitEx(uploadInfo.UploadID.Value, checkOut.ObjectVersion.ObjVer.ObjID, file.FileVer, uploadInfo.Size.Value);
                checkOut.Commit();

                MFilesAPI.ObjectVersion renamedObjectVersion;
                if (checkOut.ObjectVersion.ObjectCheckedOut)
                {
                    renamedObjectVersion = this.LogicContext.Vault.ObjectOperations.GetObjectInfo(checkOut.ObjectVersion.ObjVer);
                }
                else
                {
                    renamedObjectVersion = checkOut.ObjectVersion;
                }

                return new BriviNor.Structs.ObjectVersion(renamedObjectVersion);
            }
        }
		
        /// <summary>
        /// Adds one file to the archive plan under a unique entry name. For a checked-out object,
        /// the file is first replaced by its copy in the version GetLatestObjectVersionForFile
        /// picks. Inside a folder the name is folder/file. At top level, the part before the last
        /// "." goes through ConstructNameForFileSystem with the object and the extension is
        /// re-appended, so "minutes.v2.docx" keeps "minutes.v2". A name already in the plan is
        /// skipped, so the first file with that name wins.
        /// </summary>
        private void AddFileToDownloadList(Dictionary<string, MFilesAPI.IObjOrFileVer> filesToBeDownloaded, MFilesAPI.ObjectVersion objectVersion, MFilesAPI.IObjectFile objectFile, MFilesAPI.FileVer fileVer, bool isCheckedOut, string directoryName)
        {
            string fileName = string.Empty;
            MFilesAPI.ObjOrFileVer objectAndFile = new MFilesAPI.ObjOrFileVerClass();
            if (isCheckedOut)
            {
                objectVersion = GetLatestObjectVersionForFile(objectVersion, objectFile);
                objectFile = Parser.GetFileFromFiles(objectVersion.Files, fileVer, objectVersion);
            }
            fileName = objectFile.GetNameForFileSystem();
            if (directoryName != null)
            {
                fileName = string.Format("{0}/{1}", directoryName, fileName);
            }
            else
            {
                string[] fileNameAndExtension = fileName.Split('.');
                string name = string.Join(".", fileNameAndExtension, 0, fileNameAndExtension.Length - 1);
                fileName = PRIVITOR.Utils.Helper.ConstructNameForFileSystem(objectVersion, name);
                fileName = string.Format("{0}.{1}", fileName, objectFile.Extension);
            }

            if (!filesToBeDownloaded.Keys.Contains(fileName))
            {
                objectAndFile.FileVer = objectFile.FileVer;
                objectAndFile.ObjVer = objectVersion.ObjVer;
                filesToBeDownloaded.Add(fileName, objectAndFile);
            }
        }

        /// <summary>
        /// Returns the latest checked-in version of the object when the file was last written
        /// before the check-out and its write time is not exactly midnight UTC. Otherwise it
        /// returns the version passed in. Callers then look the file up again in the returned
        /// version.
        /// </summary>
        private MFilesAPI.ObjectVersion GetLatestObjectVersionForFile(MFilesAPI.ObjectVersion objectVersion, MFilesAPI.IObjectFile objectFile)
        {
            MFilesAPI.ObjVer latestObject = null;
            MFilesAPI.ObjectVersion checkedInObjectVersion = null;
            MFilesAPI.ObjectVersion noMoreAssigments = null;
            if (objectFile.LastWriteTimeUtc < objectVersion.CheckedOutAtUtc)
            {
                if (objectFile.LastWriteTimeUtc.TimeOfDay.TotalSeconds != 0)
                {
                    if (latestObject == null)
                    {
                        latestObject = this.LogicContext.Vault.ObjectOperations.GetLatestObjVer(objectVersion.ObjVer.ObjID, false, false);
                        checkedInObjectVersion = this.LogicContext.Vault.ObjectOperations.GetObjectInfo(latestObject, false, false);
                    }
                    noMoreAssigments = checkedInObjectVersion;
                }
                else
                {
                    noMoreAssigments = objectVersion;
                }
            }
            else
            {
                noMoreAssigments = objectVersion;
            }


            return noMoreAssigments;
        }

        /// <summary>
        /// Copies one file from a source object version to a new file on a destination object,
        /// optionally converted to PDF. The content is piped from a download session into a fresh
        /// upload session in 8192-byte blocks. It is then attached to the destination inside a
        /// check-out, and the destination's ExtendedObjectVersion is returned.
        /// </summary>
        [RestMethod("/objects/copyFile", Method = "POST")]
        public BriviNor.Structs.ExtendedObjectVersion CopyFile(BriviNor.Structs.CopyFileInfo copyFileInfo)
        {
            var copyFromObjVer = copyFileInfo.CopyFromObjVer;
            var copyToObjVer = copyFileInfo.CopyToObjVer;

            MFilesAPI.Vault vault = this.LogicContext.Vault;

            MFilesAPI.ObjVer destinationObjVer = copyToObjVer.toMFType();
            MFilesAPI.ObjVer sourceObjVer = copyFromObjVer.toMFType();
            MFilesAPI.ObjectVersion sourceObjectVersion = vault.ObjectOperations.GetObjectInfo(sourceObjVer, sourceObjVer.IsLatest());
            MFilesAPI.ObjectFile sourceFile = Parser.GetFileByIDOrGUID(sourceObjectVersion.Files, copyFileInfo.fileParam, sourceObjectVersion);
            MFilesAPI.FileVer sourceFileVer = sourceFile.FileVer;

            // The new file takes the given name and format, falling back to the source title and
            // extension, and the format string becomes the new file's extension. Conversion
            // happens only for format "pdf" on a source whose extension is not "pdf", both
            // compared case-sensitively. So "Plan.docx" with format "pdf" becomes the PDF
            // "Plan.pdf".
            string fileName = string.IsNullOrWhiteSpace(copyFileInfo.fileName) ? sourceFile.Title : copyFileInfo.fileName;
            string fileFormat = string.IsNullOrWhiteSpace(copyFileInfo.format) ? sourceFile.Extension : copyFileInfo.format;
            MFilesAPI.MFFileFormat mffileFormat = (fileFormat == "pdf" && sourceFile.Extension != "pdf") ? MFilesAPI.MFFileFormat.MFFileFormatPDF : MFilesAPI.MFFileFormat.MFFileFormatNative;


            int chunkSize = 8192;
            long readSize = 0;
            int uploadID = vault.ObjectFileOperations.UploadFileBlockBegin();
            MFilesAPI.FileDownloadSession downloadSession = null;
            try
            {
                // When the source is checked out to this user and its file version is above 1,
                // file version minus 1 is read by file ID. Otherwise the file version as listed is
                // read.
                if (sourceObjectVersion.ObjectCheckedOutToThisUser && sourceFileVer.Version > 1)
                    downloadSession = vault.ObjectFileOperations.DownloadFileInBlocks_BeginEx(sourceFile.ID, sourceFile.Version - 1, mffileFormat);
                else
                    downloadSession = vault.ObjectFileOperations.DownloadFileInBlocks_BeginEx3(sourceObjectVersion.ObjVer.ObjID, sourceFile.FileVer, mffileFormat);

                while (readSize < downloadSession.FileSize)
                {
                    // The last block is cut to what remains, so a 20000-byte source goes across as
                    // 8192, 8192 and 3616 bytes. readSize ends equal to FileSize and is the size
                    // committed below.
                    int chunksize = (int)System.Math.Min(chunkSize, downloadSession.FileSize - readSize);
                    vault.ObjectFileOperations.UploadFileBlock(uploadID, chunksize, readSize, vault.ObjectFileOperations.DownloadFileInBlocks_ReadBlock(downloadSession.DownloadID, chunksize, readSize));
                    readSize += chunksize;
                }
            }
            catch (Exception)
            {
                throw;

            }

            // The destination is checked out from its ObjVer, and the file is added and filled
            // from the upload only within this scope.
            using (var checkOut = new PRIVITOR.Utils.CheckOutScope(this.LogicContext, destinationObjVer))
            {

                MFilesAPI.FileVer addedFile = vault.ObjectFileOperations.AddFile(checkOut.ObjectVersion.ObjVer, fileName, fileFormat, "");
                vault.ObjectFileOperations.UploadFileCommitEx(uploadID, checkOut.ObjectVersion.ObjVer.ObjID, addedFile, readSize);
                checkOut.Commit();
                MFilesAPI.ObjectVersion renamedObjectVersion;
                if (checkOut.ObjectVersion.ObjectCheckedOut)
                {
                    renamedObjectVersion = this.LogicContext.Vault.ObjectOperations.GetObjectInfo(checkOut.ObjectVersion.ObjVer);
                }
                else
                {
                    renamedObjectVersion = checkOut.ObjectVersion;
                }
                return BriviNor.Structs.ExtendedObjectVersion.CreateAndFillMissingExtensionsFromServer(renamedObjectVersion, null, GetParameter("include", ""), this.LogicContext);
            }
        }

        /// <summary>
        /// Saves an annotation payload from the raw request body into an existing annotation file,
        /// after uploading the body as a temporary file with extension "xml". If the route type is
        /// the annotation object type, the named file of that object is the target. If the type ID
        /// is 0, exactly one annotation object must relate to the named file, and its first file is
        /// the target. Without a target, nothing is committed.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/files/(file)/annotations", Method = "POST")]
        public void SaveAnnotations(string typeID, string objectID, string version, string fileParam)
        {
            int uploadId = -1;
            MFilesAPI.Vault vault = LogicContext.Vault;

            long size = System.Web.HttpContext.Current.Request.InputStream.Length;
            if (size > -1)
                uploadId = UploadFileToMFiles(System.Web.HttpContext.Current.Request.InputStream, size, fileExtension: "xml");

            MFilesAPI.ObjVer objVer = Parser.GetObjVer(typeID, objectID, version, true);
            MFilesAPI.ObjectVersion objectVersion = vault.ObjectOperations.GetObjectInfo(objVer, objVer.IsLatest());

            using (var checkOut = new PRIVITOR.Utils.CheckOutScope(this.LogicContext, objectVersion))
            {
                MFilesAPI.ObjectFile file = null;
                // The annotation type is looked up by alias, and a result of -1 skips the first
                // branch. typeID must be an integer, because Int32.Parse is used on it.
                int annotationTypeId = vault.ObjectTypeOperations.GetObjectTypeIDByAlias("M-Files.DMS.Annotation");
                if (annotationTypeId != -1 && vault.ObjectTypeOperations.GetObjectType(Int32.Parse(typeID)).ID == annotationTypeId)
                {
                    file = Parser.GetFileByIDOrGUID(objectVersion.Files, fileParam, objectVersion);
                }
                else if (vault.ObjectTypeOperations.GetObjectType(Int32.Parse(typeID)).ID == 0)
                {
                    // Zero or several related annotations raise an exception telling the caller to
                    // save an individual annotation.
                    var annotObjectVersions = GetRelatedAnnotations(objVer, objectVersion, Parser.GetFileByIDOrGUID(objectVersion.Files, fileParam, objectVersion));
                    if (annotObjectVersions.Count != 1)
                    {
                        throw new System.Exception("Unable to save annotation. Try saving individual annotation.");
                    }
                    foreach (MFilesAPI.ObjectVersion annotObject in annotObjectVersions)
                    {
                        fileParam = annotObject.Files[1].FileGUID;
                        file = Parser.GetFileByIDOrGUID(annotObject.Files, fileParam, annotObject);
                    }
                }

                if (file != null)
                {
                    vault.ObjectFileOperations.UploadFileCommitEx(uploadId, checkOut.ObjectVersion.ObjVer.ObjID, file.FileVer, size);
                    checkOut.Commit();
                }
            }
        }
        
        /// <summary>
        /// Renders a file as XOD with or without annotations. For an annotation object, a stored
        /// annot.pdf is sent when annotations are shown, otherwise the target's PDF; an annot.xfdf
        /// is merged into the target's PDF when shown. Other files are converted to PDF and related
        /// annotations merged when requested. Annotations count as shown only when the session
        /// state is "Show" and annotationsRequested is exactly "true", the default.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/files/(file)/xod", RawOutput = true, Method = "GET")]
        public void DownloadXodFile(string typeID, string objectID, string version, string fileParam)
        {
            MFilesAPI.Vault vault = LogicContext.Vault;
            string annotState = RestHandler.Acquire<SessionHandler>(System.Web.HttpContext.Current).GetAnnotationState();
            MFilesAPI.ObjVer objVer = Parser.GetObjVer(typeID, objectID, version, true);
            MFilesAPI.ObjectVersion objectVersion = vault.ObjectOperations.GetObjectInfo(objVer, objVer.IsLatest());
            MFilesAPI.ObjectFile file = Parser.GetFileByIDOrGUID(objectVersion.Files, fileParam, objectVersion);
            string format = GetParameter("format", "native");
            bool annotationsRequested = GetParameter("annotationsRequested", "true") == "true" ? true : false;

            // PDFNet must be initialised before any pdftron document is created.
            pdftron.PDFNet.Initialize();
            int annotationTypeId = vault.ObjectTypeOperations.GetObjectTypeIDByAlias("M-Files.DMS.Annotation");
            if (vault.ObjectTypeOperations.GetObjectType(Int32.Parse(typeID)).ID == annotationTypeId)
            {
                // A PDF file asks for "pdf", which GetFileContent reads natively anyway; other
                // files keep the requested format.
                format = (file.Extension == "pdf") ? "pdf" : format;
                byte[] fileData = GetFileContent(objectVersion, file, formatParameter: format);
                MFilesAPI.ObjectVersion annotTargetObject;
                MFilesAPI.ObjectFile annotTargetFile;
                // The target object and file come from the annotation's target properties. The
                // target is always fetched as PDF, as the base for both branches below.
                GetAnnotationTarget(objVer, out annotTargetObject, out annotTargetFile);

                byte[] originalData = GetFileContent(annotTargetObject, annotTargetFile, formatParameter: "pdf");
                pdftron.PDF.PDFDoc xfdfDoc = null;

                try
                {
                    if (file.Title.ToLower() == "annot" && file.Extension == "pdf")
                    {
                        if (annotState == "Show" && annotationsRequested)
                        {
                            xfdfDoc = new pdftron.PDF.PDFDoc(fileData, fileData.Length);
                        }
                        else
                        {
                            xfdfDoc = new pdftron.PDF.PDFDoc(originalData, originalData.Length);
                        }

                        xfdfDoc.InitSecurityHandler();
                    }
                    else if (file.Title.ToLower() == "annot" && file.Extension == "xfdf")
                    {
                        xfdfDoc = new pdftron.PDF.PDFDoc(originalData, originalData.Length);
                        xfdfDoc.InitSecurityHandler();
                        if (fileData != null && fileData.Length != 0 && annotState == "Show" && annotationsRequested)
                        {
                            // The XFDF is written to a file in TempAnnotations under the site
                            // root, because CreateFromXFDF reads from a path. The name depends
                            // only on the current user ID, so each such request by the same user
                            // overwrites that file.
                            string annotDir = HttpContext.Server.MapPath("~") + @"\" + "TempAnnotations" + @"\";
                            if (!Directory.Exists(annotDir))
                            {
                                Directory.CreateDirectory(annotDir);
                            }
                            string _annotFile = annotDir + vault.CurrentLoggedInUserID + @"-" + "annot.xfdf";
                            File.WriteAllBytes(_annotFile, fileData);

                            pdftron.FDF.FDFDoc fdfDoc = new pdftron.FDF.FDFDoc(pdftron.FDF.FDFDoc.CreateFromXFDF(_annotFile));
                            xfdfDoc.FDFMerge(fdfDoc);
                        }
                    }

                    // The finished document is converted and streamed, and the finally block
                    // closes it whether or not that succeeded.
                    StreamXodFromFile(xfdfDoc);
                }
                catch
                {
                    throw;
                }
                finally
                {
                    if (xfdfDoc != null)
                        xfdfDoc.Close();
                }
            }
            else
            {
                // Non-annotation files are always fetched as PDF, whatever format was requested.
                // An empty or unreadable result writes nothing.
                format = "pdf";
                byte[] fileData = GetFileContent(objectVersion, file, formatParameter: format);

                if (fileData != null && fileData.Length != 0)
                {
                    pdftron.PDF.PDFDoc xodDoc = null;
                    try
                    {
                        xodDoc = new pdftron.PDF.PDFDoc(fileData, fileData.Length);
                        xodDoc.InitSecurityHandler();

                        if (annotationsRequested)
                        {
                            MergeAnnotationsToFile(objVer, objectVersion, file, xodDoc);
                        }

                        StreamXodFromFile(xodDoc);
                    }
                    catch
                    {
                        throw;
                    }
                    finally
                    {
                        if (xodDoc != null)
                            xodDoc.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Merges the annotations of every related annotation object into an open PDF, but only
        /// when the session's annotation state is "Show". An annotation object may hold at most one
        /// file. An annot.xfdf is imported through the per-user temporary file, and an annot.pdf
        /// contributes its annotations. Any other file, or an object with several files, throws,
        /// while an object with no files adds nothing.
        /// </summary>
        private void MergeAnnotationsToFile(MFilesAPI.ObjVer objVer, MFilesAPI.ObjectVersion objectVersion, MFilesAPI.ObjectFile file, pdftron.PDF.PDFDoc pdfDoc)
        {
            MFilesAPI.ObjectVersions annotObjectVersions = GetRelatedAnnotations(objVer, objectVersion, file);
            string annotState = RestHandler.Acquire<SessionHandler>(System.Web.HttpContext.Current).GetAnnotationState();
            if (annotObjectVersions.Count > 0 && annotState == "Show")
            {
                pdftron.FDF.FDFDoc fdfDoc = null;
                foreach (MFilesAPI.ObjectVersion annotObject in annotObjectVersions)
                {
                    if (annotObject.FilesCount <= 1)
                    {
                        foreach (MFilesAPI.ObjectFile temp in annotObject.Files)
                        {
                            if (temp.Title.ToLower() == "annot" && temp.Extension.ToLower() == "xfdf")
                            {
                                byte[] fileData = GetFileContent(annotObject, temp, formatParameter: "native");
                                string annotDir = HttpContext.Server.MapPath("~") + @"\" + "TempAnnotations" + @"\";
                                if (!Directory.Exists(annotDir))
                                {
                                    Directory.CreateDirectory(annotDir);
                                }
                                string _annotFile = annotDir + LogicContext.Vault.CurrentLoggedInUserID + @"-" + "annot.xfdf";

                                if (fileData != null && fileData.Length != 0)
                                {
                                    File.WriteAllBytes(_annotFile, fileData);
                                    fdfDoc = new pdftron.FDF.FDFDoc(pdftron.FDF.FDFDoc.CreateFromXFDF(_annotFile));
                                    pdfDoc.FDFMerge(fdfDoc);
                                }
                            }
                            else if (temp.Title.ToLower() == "annot" && temp.Extension.ToLower() == "pdf")
                            {
                                byte[] fileData = GetFileContent(annotObject, temp, formatParameter: "native");
                                // e_annots_only extracts only the annotations from the stored PDF,
                                // and those are what get merged into the target document.
                                pdftron.PDF.PDFDoc _xfdfDoc = new pdftron.PDF.PDFDoc(fileData, fileData.Length);
                                _xfdfDoc.InitSecurityHandler();
                                fdfDoc = _xfdfDoc.FDFExtract(pdftron.PDF.PDFDoc.ExtractFlag.e_annots_only);
                                pdfDoc.FDFMerge(fdfDoc);
                            }
                            else
                            {
                                throw new Exception("Invalid annotation file");
                            }
                        }
                    }
                    else
                    {
                        throw new Exception("Annotation object cannot have multiple annotation files");
                    }
                }

            }
        }

        /// <summary>
        /// HEAD on the content and annotation routes only sets the PDF content type; no vault
        /// lookup is made.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/files/(file)/annotation", Method = "HEAD")]
        [RestMethod("/objects/(type)/(objectid)/(version)/files/(file)/content", Method = "HEAD")]
        public void SetContentType(string typeID, string objectID, string version, string fileID)
        {
            this.HttpContext.Response.ContentType = "application/pdf";
        }

        /// <summary>
        /// Streams a file as a linearized PDF, with related annotations merged in when requested
        /// and shown. The file is fetched in the requested "format", native by default, and must
        /// open as a PDF. An empty or unreadable result writes nothing.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/files/(file)/annotation", RawOutput = true, Method = "GET")]
        public void DownloadFileWithAnnotations(string typeID, string objectID, string version, string fileParam)
        {
            MFilesAPI.Vault vault = LogicContext.Vault;
            string annotState = RestHandler.Acquire<SessionHandler>(System.Web.HttpContext.Current).GetAnnotationState();
            MFilesAPI.ObjVer objVer = Parser.GetObjVer(typeID, objectID, version, true);
            MFilesAPI.ObjectVersion objectVersion = vault.ObjectOperations.GetObjectInfo(objVer, objVer.IsLatest());
            MFilesAPI.ObjectFile file = Parser.GetFileByIDOrGUID(objectVersion.Files, fileParam, objectVersion);
            string format = GetParameter("format", "native");
            bool annotationsRequested = GetParameter("annotationsRequested", "true") == "true" ? true : false;

            pdftron.PDFNet.Initialize();
            byte[] fileData = GetFileContent(objectVersion, file, formatParameter: format);

            if (fileData != null && fileData.Length != 0)
            {
                pdftron.PDF.PDFDoc pdfDoc = null;
                try
                {
                    pdfDoc = new pdftron.PDF.PDFDoc(fileData, fileData.Length);
                    pdfDoc.InitSecurityHandler();

                    if (annotationsRequested && annotState == "Show")
                    {
                        MergeAnnotationsToFile(objVer, objectVersion, file, pdfDoc);
                    }

                    StreamPDFDocToResponse(pdfDoc);
                }
                catch
                {
                    throw;
                }
                finally
                {
                    if (pdfDoc != null)
                        pdfDoc.Close();
                }
            }
        }

        /// <summary>
        /// Returns the annotation objects for one file version as ObjectVersion structures, using
        /// the same search as the merging routes.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/files/(file)/annotations", Method = "GET")]
        public BriviNor.Structs.ObjectVersion[] GetAnnotationObjects(string typeID, string objectID, string version, string fileParam)
        {
            MFilesAPI.ObjVer objVer = Parser.GetObjVer(typeID, objectID, version, true);
            MFilesAPI.ObjectVersion objectVersion = this.LogicContext.Vault.ObjectOperations.GetObjectInfo(objVer, objVer.IsLatest());
            MFilesAPI.ObjectFile file = Parser.GetFileByIDOrGUID(objectVersion.Files, fileParam, objectVersion);

            return BriviNor.Structs.ObjectVersion.ParseVersions(this.GetRelatedAnnotations(objVer, objectVersion, file)).ToArray();
        }

        /// <summary>
        /// Returns the object an annotation object points at, as read from its target properties.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/annotationTarget", Method = "GET")]
        public BriviNor.Structs.ObjectVersion GetAnnotationTarget(string typeID, string objectID, string version)
        {
            MFilesAPI.ObjVer objVer = Parser.GetObjVer(typeID, objectID, version, true);

            MFilesAPI.ObjectVersion annotTargetObject;
            MFilesAPI.ObjectFile annotTargetFile;
            GetAnnotationTarget(objVer, out annotTargetObject, out annotTargetFile);

            return new BriviNor.Structs.ObjectVersion(annotTargetObject);
        }

        /// <summary>
        /// Converts an open PDF to XOD without thumbnails and streams it unbuffered in 512 KiB
        /// reads, flushing after each. A failure sets status 500, which reaches the client only if
        /// nothing has been flushed yet.
        /// </summary>
        protected void StreamXodFromFile(pdftron.PDF.PDFDoc doc)
        {
            HttpContext.Response.Clear();
            HttpContext.Response.ContentType = "application/vnd.ms-xpsdocument";
            HttpContext.Response.BufferOutput = false;
            HttpContext.Response.Buffer = false;
            HttpContext.Response.AppendHeader("Cache-Control", "no-cache, no-store, must-revalidate");
            HttpContext.Response.AppendHeader("Pragma", "no-cache");
            HttpContext.Response.AppendHeader("Expires", "0");
            try
            {
                pdftron.PDF.Convert.XODOutputOptions opts = new pdftron.PDF.Convert.XODOutputOptions();
                opts.SetOutputThumbnails(false);
                pdftron.Filters.FilterReader reader = new pdftron.Filters.FilterReader(pdftron.PDF.Convert.ToXod(doc, opts));
                byte[] buf = new byte[1024 * 512];
                int read_size = 0;
                read_size = reader.Read(buf);
                int totalSize = 0;
                while (read_size > 0)
                {
                    HttpContext.Response.OutputStream.Write(buf, 0, read_size);
                    HttpContext.Response.Flush();
                    totalSize = totalSize + read_size;
                    read_size = reader.Read(buf);
                }
            }
            catch (System.Exception)
            {
                HttpContext.Response.StatusCode = 500;
            }
        }

        /// <summary>
        /// Saves the document linearized straight into the response stream, with the same no-cache
        /// headers as the XOD route.
        /// </summary>
        protected void StreamPDFDocToResponse(pdftron.PDF.PDFDoc doc)
        {
            HttpContext.Response.Clear();
            HttpContext.Response.ContentType = "application/pdf";
            HttpContext.Response.BufferOutput = false;
            HttpContext.Response.Buffer = false;
            HttpContext.Response.AppendHeader("Cache-Control", "no-cache, no-store, must-revalidate");
            HttpContext.Response.AppendHeader("Pragma", "no-cache");
            HttpContext.Response.AppendHeader("Expires", "0");
            doc.Save(System.Web.HttpContext.Current.Response.OutputStream, pdftron.SDF.SDFDoc.SaveOptions.e_linearized);
            HttpContext.Response.Flush();
        }

        /// <summary>
        /// Reads the annotation's TargetObject and TargetFile property values as text. The object
        /// value is split at its last "-": the part before is used as a GUID and the part after as
        /// a version, so "&lt;guid&gt;-7" reads version 7. Of the file value, only the part before
        /// the last "-" is used, to find the file by GUID in that target version. Both values need
        /// a "-", because LastIndexOf would give -1 and Substring would throw.
        /// </summary>
        private void GetAnnotationTarget(MFilesAPI.ObjVer objVer, out MFilesAPI.ObjectVersion targetObjectVersion, out MFilesAPI.ObjectFile targetObjectFile)
        {
            MFilesAPI.Vault vault = LogicContext.Vault;
            int annotTargetObjectPropertyDefId = vault.PropertyDefOperations.GetPropertyDefIDByAlias("M-Files.DMS.Annotation.TargetObject");
            int annotTargetFilePropertyDefId = vault.PropertyDefOperations.GetPropertyDefIDByAlias("M-Files.DMS.Annotation.TargetFile");

            MFilesAPI.PropertyValues properties = vault.ObjectPropertyOperations.GetProperties(objVer);
            string targetFile_ = "";
            string targetObject_ = "";

            foreach (MFilesAPI.PropertyValue prop in properties)
            {
                if (prop.PropertyDef == annotTargetFilePropertyDefId)
                {
                    targetFile_ = prop.TypedValue.Value.ToString();
                }
                else if (prop.PropertyDef == annotTargetObjectPropertyDefId)
                {
                    targetObject_ = prop.TypedValue.Value.ToString();
                }
            }

            int lastUnderscoreIndex = targetObject_.LastIndexOf('-');
            string targetObjGUID = targetObject_.Substring(0, lastUnderscoreIndex);
            // Taking the single character when exactly one follows the "-" yields the same text as
            // Substring would; either way the version is everything after the last "-".
            string targetObjVersion = (lastUnderscoreIndex + 1 == targetObject_.Length - 1) ? targetObject_[lastUnderscoreIndex + 1].ToString() : targetObject_.Substring(lastUnderscoreIndex + 1);

            lastUnderscoreIndex = targetFile_.LastIndexOf('-');
            string targetFileGUID = targetFile_.Substring(0, lastUnderscoreIndex);

            MFilesAPI.ObjVer targetObjVer = Parser.GetObjVer("guid", targetObjGUID, targetObjVersion);
            targetObjectVersion = vault.ObjectOperations.GetObjectInfo(targetObjVer, targetObjVer.IsLatest());
            targetObjectFile = Parser.GetFileByIDOrGUID(targetObjectVersion.Files, targetFileGUID, targetObjectVersion);
        }

        /// <summary>
        /// Searches for non-deleted annotation objects whose TargetObject contains the object's
        /// GUID and whose TargetFile equals file GUID + "-" + file version, the same form
        /// GetAnnotationTarget parses. The number of results is capped by the "limit" parameter,
        /// 200 by default. Annotations on another version of the file do not match.
        /// </summary>
        private MFilesAPI.ObjectVersions GetRelatedAnnotations(MFilesAPI.ObjVer objVer, MFilesAPI.ObjectVersion objectVersion, MFilesAPI.ObjectFile file)
        {
            MFilesAPI.Vault vault = LogicContext.Vault;

            int annotTargetObjectPropertyDefId = vault.PropertyDefOperations.GetPropertyDefIDByAlias("M-Files.DMS.Annotation.TargetObject");
            int annotTargetFilePropertyDefId = vault.PropertyDefOperations.GetPropertyDefIDByAlias("M-Files.DMS.Annotation.TargetFile");

            MFilesAPI.SearchConditions conditions = new MFilesAPI.SearchConditionsClass();

            MFilesAPI.SearchCondition condition = new MFilesAPI.SearchConditionClass();
            MFilesAPI.SearchCondition condition2 = new MFilesAPI.SearchConditionClass();
            MFilesAPI.SearchCondition condition3 = new MFilesAPI.SearchConditionClass();

            condition.ConditionType = MFilesAPI.MFConditionType.MFConditionTypeContains;
            condition.Expression.SetPropertyValueExpression(annotTargetObjectPropertyDefId, MFilesAPI.MFParentChildBehavior.MFParentChildBehaviorNone, null);
            condition.Expression.DataPropertyValueDataFunction = MFilesAPI.MFDataFunction.MFDataFunctionNoFunction;
            string annotTargetObject = objectVersion.ObjectGUID;
            condition.TypedValue = TypedValueConverter.ToValue(annotTargetObject, MFilesAPI.MFDataType.MFDatatypeText);
            conditions.Add(-1, condition);

            condition2.ConditionType = MFilesAPI.MFConditionType.MFConditionTypeEqual;
            condition2.Expression.SetPropertyValueExpression(annotTargetFilePropertyDefId, MFilesAPI.MFParentChildBehavior.MFParentChildBehaviorNone, null);
            condition2.Expression.DataPropertyValueDataFunction = MFilesAPI.MFDataFunction.MFDataFunctionNoFunction;
            string annotTargetFile = file.FileGUID + "-" + file.FileVer.Version;
            condition2.TypedValue = TypedValueConverter.ToValue(annotTargetFile, MFilesAPI.MFDataType.MFDatatypeText);
            conditions.Add(-1, condition2);

            condition3.ConditionType = MFilesAPI.MFConditionType.MFConditionTypeEqual;
            condition3.TypedValue.SetValue(MFilesAPI.MFDataType.MFDatatypeBoolean, false);
            condition3.Expression.SetStatusValueExpression(MFilesAPI.MFStatusType.MFStatusTypeDeleted, null);
            conditions.Add(-1, condition3);

            int limit = Parser.ParseInteger(GetParameter("limit", "200"), "limit");

            MFilesAPI.ObjectSearchResults results = vault.ObjectSearchOperations.SearchForObjectsByConditionsEx(conditions, MFilesAPI.MFSearchFlags.MFSearchFlagNone, false, limit, 60);

            return results.GetAsObjectVersions();
        }

        /// <summary>
        /// Commits a temporary upload of the given size without attaching it to an object and
        /// returns the upload ID. size is parsed as a double and truncated to whole bytes.
        /// </summary>
        [RestMethod("/files/(id)/(int:size)/uploadtemporarycommit", Method = "POST")]
        public int UploadTemporaryFileCommit(string id, string size) {
            PRIVITOR.Utils.IDParser IDParser = new PRIVITOR.Utils.IDParser(this.LogicContext);
            int idInt = IDParser.ParseInteger(id, "Upload ID");
            long sizeBytes = (long)System.Convert.ToDouble(size);

            this.LogicContext.Vault.ObjectFileOperations.UploadTemporaryFileCommit(idInt, sizeBytes);
            return idInt;
        }

        /// <summary>
        /// Reads a whole file into memory, returning null when the download session cannot be
        /// opened. "pdf" in any case asks for PDF conversion, except for a file whose extension is
        /// already pdf, which is read natively. Other values read natively. For a version checked
        /// out in this session whose file predates the check-out and was not written at exactly
        /// midnight, the latest checked-in copy is read instead.
        /// </summary>
        protected byte[] GetFileContent(MFilesAPI.ObjectVersion objectVersion, MFilesAPI.ObjectFile objectFile, string formatParameter = "native")
        {
            List<byte> dataStreamList = new List<byte>();

            //if the object is checked out to current user and the file timestamp is earlier than check out time, use the previos version
            if (objectVersion.ThisVersionCheckedOut && objectFile.LastWriteTimeUtc < objectVersion.CheckedOutAtUtc)
            {
                if (objectFile.LastWriteTimeUtc.TimeOfDay.TotalSeconds != 0)
                {
                    MFilesAPI.ObjVer latestObject = this.LogicContext.Vault.ObjectOperations.GetLatestObjVer(objectVersion.ObjVer.ObjID, false, false);
                    objectVersion = this.LogicContext.Vault.ObjectOperations.GetObjectInfo(latestObject, false, false);
                    objectFile = Parser.GetFileFromFiles(objectVersion.Files, objectFile.FileVer, objectVersion);
                }
            }

            string format = formatParameter;
            MFilesAPI.MFFileFormat fileFormat = MFilesAPI.MFFileFormat.MFFileFormatNative;
            if (format.Equals("pdf", StringComparison.InvariantCultureIgnoreCase))
                fileFormat = MFilesAPI.MFFileFormat.MFFileFormatPDF;
            if (fileFormat == MFilesAPI.MFFileFormat.MFFileFormatPDF && objectFile.Extension.Equals("pdf", StringComparison.InvariantCultureIgnoreCase))
                fileFormat = MFilesAPI.MFFileFormat.MFFileFormatNative;

            MFilesAPI.FileDownloadSession downloadSession = null;

            try
            {
                // The session is opened by file ID and file version alone, without the object ID.
                downloadSession = this.LogicContext.Vault.ObjectFileOperations.DownloadFileInBlocks_BeginEx(objectFile.ID, objectFile.Version, fileFormat);
                
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                return null;
            }

            long downloadedSize = 0;
            long totalSize = downloadSession.FileSize;

            while (downloadSession.FileSize - downloadedSize > 0)
            {
                long bytesLeft = downloadSession.FileSize - downloadedSize;
                int bufferSize = 512000;
                if (bytesLeft < int.MaxValue && bytesLeft > 0)
                    bufferSize = System.Math.Min(bufferSize, (int)bytesLeft);

                byte[] chunk = (byte[])this.LogicContext.Vault.ObjectFileOperations.DownloadFileInBlocks_ReadBlock(downloadSession.DownloadID, bufferSize, downloadedSize);

                // Blocks are appended to a List<byte> and copied into an array at the end, so the
                // whole file is held in memory.
                dataStreamList.AddRange(chunk);
                downloadedSize += chunk.Length;
            }
            //We must do an empty read here (length 0) to complete the download.
            //Otherwise the file downloader will get stuck in BeginSession until you restart the web server
            this.LogicContext.Vault.ObjectFileOperations.DownloadFileInBlocks_ReadBlock(downloadSession.DownloadID, 1, downloadedSize);

            return dataStreamList.ToArray();
        }
        /// <summary>
        /// Lowercase extensions whose uploads UploadFormFiles also keeps as a local temporary file.
        /// </summary>
        public enum supportMessageFileTypes
        {
            msg,
            eml,
			emlx,
            mbs
        }
        public enum enumFileDownloadFlags
        {
            efdfNone = 0,
            efdfHMACSHA256 = 1
        }
    }
}
