/*
 * Exposes REST endpoints that rename a file on a vault object and create new vault objects,
 * working through the M-Files API on `LogicContext.Vault`. Renaming parses the route strings into
 * an ObjVer and FileVer, then `RenameFileVersion` splits the new name and returns early if nothing
 * changed. Otherwise it may set the name property of a single-file object, checks the object out
 * if needed, renames the file, and then checks in or undoes the checkout. Creation first declares
 * empty file slots in a fixed order: uploads, then template files, then copied source files. It
 * creates the object, fills each slot in that same order through a running index, sets the
 * workflow state and optionally checks in. The other helpers resolve object type identifiers and
 * language codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PRIVITOR.Utils;
using BriviNor.Structs;
using System.IO;
using MFilesAPI;
using BriviNor.Structs.Input;
using BriviNor.Registry;
using Input = BriviNor.Structs.Input;
using ObjectVersion = BriviNor.Structs.ObjectVersion;
using ObjVer = MFilesAPI.ObjVer;
using FileVer = MFilesAPI.FileVer;
using ObjectFile = MFilesAPI.ObjectFile;
using PropertyValue = MFilesAPI.PropertyValue;
using TypedValue = MFilesAPI.TypedValue;
using Lookup = MFilesAPI.Lookup;
using AccessControlList = MFilesAPI.AccessControlList;
using SourceObjectFile = BriviNor.Structs.SourceObjectFile;
using UploadInfo = BriviNor.Structs.UploadInfo;
using ObjType = MFilesAPI.ObjType;
using ObjectVersionAndProperties = MFilesAPI.ObjectVersionAndProperties;
using Vault = MFilesAPI.Vault;

namespace PRIVITOR.RestHandlers {
    public partial class ObjectHandler : RestHandler {
        #region "/objects/"

        /// <summary>
        /// Two routes bind to this handler: the `title` route and the deprecated `rename` route.
        /// The route segments arrive as strings and the new name arrives as the request body.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/files/(file)/(version)/title", Method="PUT")]
        [RestMethod("/objects/(int:typeID)/(int:objID)/(:version)/files/(int:fileID)/(int:fileVersion)/rename", Method="PUT", Deprecated=true)]
        public ObjectVersion RenameFile(
            string typeID,
            string objectID,
            string version,
            string fileID,
            string fileVersion,
            PrimitiveType<string> fileNewName)
        {
            // Both parsed values are M-Files types, which `RenameFileVersion` compares against the
            // object's file list.
            var objVer = Parser.GetObjVer(typeID, objectID, version);
            var fileVer = Parser.GetFileVer(fileID, fileVersion);

            return RenameFileVersion(fileVer, fileNewName, objVer);
        }

        /// <summary>
        /// Checks if the given ObjectType ID is valid or not 
        /// </summary>
        /// <param name="targetObjectTypeID">ID of the object type</param>
        /// <returns>True or False</returns>
        private bool IsValidObjectTypeID(string targetObjectTypeID)
        {
            // Fetches the full object type list on every call, so `GetObjectTypeID` makes one such
            // vault call for each digit-only entry.
            var objectTypes = LogicContext.Vault.ObjectTypeOperations.GetObjectTypes();

            foreach(ObjType objType in objectTypes)
            {
                // The target is parsed again on each pass. An empty string passes the caller's
                // `All(Char.IsDigit)` check, because `All` is true on an empty sequence, and then
                // `Int32.Parse` throws FormatException. A digit string beyond int range, such as
                // "99999999999", throws OverflowException.
                if( objType.ID == Int32.Parse(targetObjectTypeID))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Make the correct object type IDs, which can be GUID in NVS, Alias in GARTANO or Integer in MFWM
        /// </summary>
        /// <param name="NVSObjectTypeEntries">List of the ObjectType IDs from the data source</param>
        private IList<string> GetObjectTypeID(IList<string> NVSObjectTypeEntries)
        {
            IList<String> result = new List<string>();

            Guid tmpGUID = new Guid();
            int objectTypeID;

            // Each entry is tried in order: a digit string naming an existing type is kept
            // unchanged, then a GUID is looked up, and anything else is treated as an alias. A
            // digit string that is not a valid type ID falls through to the GUID and alias checks.
            // The result has one entry per input, in input order.
            foreach (string targetEntry in NVSObjectTypeEntries)
            {
                // If all the characters of the ID are digits e.g 0-9 then 
                if(targetEntry.All(Char.IsDigit) && IsValidObjectTypeID(targetEntry))
                {
                    result.Add(targetEntry);
                }
                else if (Guid.TryParse(targetEntry, out tmpGUID))
                {
                    // `ToString()` re-formats the parsed GUID in the hyphenated "D" form whatever
                    // form the input used, for example with braces.
                    objectTypeID = LogicContext.Vault.ObjectTypeOperations.GetObjectTypeIDByGUID(tmpGUID.ToString());
                    result.Add(objectTypeID.ToString());
                }
                else
                {
                    objectTypeID = LogicContext.Vault.ObjectTypeOperations.GetObjectTypeIDByAlias(targetEntry);
                    result.Add(objectTypeID.ToString());
                }
            }

            return result;
        }
        
        /// <summary>
        /// Get the language code for the given languageID by fetching all the Vault languages (for NVS)
        /// </summary>
        /// <param name="languageID">Language ID</param>
        /// <returns>language code e.g en-US</returns>
        public string getUpdatedLanguageCode(int languageID)
        {
            // Scans the vault languages linearly and returns null when no language has the given
            // ID.
            var allLanguages = LogicContext.Vault.VaultLanguages;

            foreach (Language language in allLanguages)
            {
                if (languageID == language.ID)
                {
                    string languageCode = language.LanguageCode;
                    return languageCode;                    
                }
            }
            return null;
        }
        #region private implementation

        /// <summary>
        /// Resolves both paths to absolute form and tests for a prefix match, ignoring case. The
        /// trailing separator stops "C:\tmpl" from matching "C:\tmpl2\a.docx". It also makes a path
        /// equal to the folder itself return false. An empty or null folder means the current
        /// directory, and any exception from path resolution, such as invalid characters, yields
        /// false.
        /// </summary>
        private static bool IsPathInsideFolder(string folder, string path)
        {
            try
            {
                string baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? Directory.GetCurrentDirectory() : folder);
                if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    baseFull += Path.DirectorySeparatorChar;
                string full = Path.GetFullPath(path);
                return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        internal ObjectVersion RenameFileVersion(FileVer fileVer, PrimitiveType<string> fileNewName, ObjVer objVer)
        {
            // The name is split at its last dot. "report.v2.pdf" gives title "report.v2" and
            // extension "pdf", "README" gives extension "", and "name." gives title "name" with
            // extension "".
            var fileTitle = fileNewName.Value;
            var fileNewNameSplit = fileNewName.Value;

            var fileExt = "";
            var dotIndex = fileNewNameSplit.LastIndexOf('.');

            //filename contains an extension
            if (dotIndex != -1)
            {
                fileTitle = fileTitle.Substring(0, dotIndex);
                fileExt = fileNewNameSplit.Substring(dotIndex + 1);
            }

            var objVersion = LogicContext.Vault.ObjectOperations.GetObjectInfo(objVer, true, true);
            int? propertyDefId = null;
            // Looks for the target file by ID and external repository ID. If its title and
            // extension already equal the new ones, the current version is returned without any
            // checkout. A differing name, or no match at all, continues to the rename.
            foreach (ObjectFile file in objVersion.Files)
            {
                if (file.FileVer.ID == fileVer.ID && file.FileVer.ExternalRepositoryFileID == fileVer.ExternalRepositoryFileID)
                {
                    if (file.Title != fileTitle || file.Extension != fileExt)
                    {
                        break;
                    }
                    else
                    {
                        return new ObjectVersion(objVersion);
                    }
                }
            }
            // For a single-file object whose title differs from the new file title, this finds the
            // property that holds the object's name so it can follow the file title. Objects from
            // an external repository skip this.
            if (objVersion.SingleFile && fileTitle != objVersion.Title)
            {
                var propertyValues = LogicContext.Vault.ObjectPropertyOperations.GetProperties(objVersion.ObjVer, false);
                if (objVer.ExternalRepositoryObjectID == null)
                {
                    ObjType objType = LogicContext.Vault.ObjectTypeOperations.GetObjectType(objVer.Type);
                    // Reads the object's class from the built-in Class property. The class
                    // supplies the default name property.
                    var _tClassId = propertyValues.SearchForProperty((int)MFBuiltInPropertyDef.MFBuiltInPropertyDefClass).TypedValue.GetValueAsLookup().Item;
                    var objectClassNamePropertyDefID = LogicContext.Vault.ClassOperations.GetObjectClass(_tClassId).NamePropertyDef;
                    // Translatable object types take their name property from
                    // `GetTranslatedProperty`. When `IsMobileApp` is set, the class name property
                    // is used in every case.
                    int translatablePropVal = (objType.Translatable) ? GetTranslatedProperty(_tClassId, propertyValues, objVer, objType) : objectClassNamePropertyDefID;
                    int _propertyDefId = (LogicContext.Options.IsMobileApp) ? objectClassNamePropertyDefID : translatablePropVal;
                    var namePropertyDef = LogicContext.Vault.PropertyDefOperations.GetPropertyDef(_propertyDefId);
                    // When the name property is automatically generated, the rename proceeds only
                    // if property 37 exists and holds true. A missing property 37, a null value or
                    // false all throw with the same message.
                    if (namePropertyDef.AutomaticValueType != MFAutomaticValueType.MFAutomaticValueTypeNone)
                    {
                        object IsAutoGeneratedValue = null;
                        try
                        {
                            IsAutoGeneratedValue = propertyValues.SearchForProperty(37).TypedValue.Value;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("The property '" + namePropertyDef.Name + "' has an automatically generated value.", ex);
                        }
                        if (propertyValues.SearchForProperty(37).TypedValue.IsNULL() || (bool)IsAutoGeneratedValue == false)
                        {
                            throw new Exception("The property '" + namePropertyDef.Name + "' has an automatically generated value.");
                        }
                    }
                    // A property ID of zero leaves `propertyDefId` null, so no name property is
                    // written below.
                    if (_propertyDefId != 0)
                    {
                        propertyDefId = _propertyDefId;
                    }
                }
            }
            // Remembers whether the object was already checked out to this user, so that only a
            // checkout made here is later checked in or undone.
            bool isCheckedOutToThisUser = objVersion.ObjectCheckedOutToThisUser;
            if (!isCheckedOutToThisUser)
                objVersion = LogicContext.Vault.ObjectOperations.CheckOut(objVer.ObjID);

            try
            {
                // fileVer may have changed
                foreach (ObjectFile file in objVersion.Files)
                {
                    if (file.FileVer.ID == fileVer.ID && file.FileVer.ExternalRepositoryFileID == fileVer.ExternalRepositoryFileID)
                    {
                        fileVer = file.FileVer;
                        break;
                    }
                }

                // Writes the title without its extension to the name property; for "report.v2.pdf"
                // that value is "report.v2".
                if (objVersion.SingleFile && propertyDefId.HasValue)
                {
                    var propvalue = new PropertyValue();
                    propvalue.PropertyDef = propertyDefId.Value;
                    propvalue.TypedValue.SetValue(MFDataType.MFDatatypeText, fileTitle);
                    LogicContext.Vault.ObjectPropertyOperations.SetProperty(objVersion.ObjVer, propvalue);
                }

                // When `isTranslatedTextEffective` is set, the file itself is not renamed and only
                // the property change above, if any, takes effect.
                if(!isTranslatedTextEffective)
                    objVersion = LogicContext.Vault.ObjectFileOperations.RenameFile(
                        objVersion.ObjVer,
                        fileVer,
                        fileTitle,
                        fileExt, true);

                // An existing checkout is kept, and the checked-out version is returned. Otherwise
                // the object is checked in and the new checked-in version is returned.
                return (isCheckedOutToThisUser)
                           ? new ObjectVersion(objVersion)
                           : new ObjectVersion(LogicContext.Vault.ObjectOperations.CheckIn(objVersion.ObjVer));
            }
            catch (Exception e)
            {
                // Undoes only a checkout made by this call, then rethrows the original exception.
                if (!isCheckedOutToThisUser)
                    LogicContext.Vault.ObjectOperations.UndoCheckout(objVersion.ObjVer);
                throw;
            }
        }

        #endregion

        /// <summary>
        /// The route segment is an object type ID, and `checkIn` comes from a request parameter
        /// that defaults to "true". Only FormatException is converted to ArgumentException, so a
        /// value such as "yes" fails that way while an out-of-range type number propagates as
        /// OverflowException.
        /// </summary>
        [RestMethod("/objects/(type)", Method="POST")]
        public ObjectVersion CreateObject(
            string typeID,
            Input.ObjectCreationInfo creationInfo)
        {
            // Despite its name, `objId` holds the object type ID passed on to `CreateNewObjectEx`.
            int objId;
            bool checkIn;

            try
            {
                objId = Int32.Parse(typeID);
                checkIn = Boolean.Parse(GetParameter("checkIn", "true"));
            }
            catch (FormatException fEx)
            {
                throw new System.ArgumentException("Could not parse arguments", fEx);
            }

            return CreateObject(objId, creationInfo, checkIn);
        }

        public ObjectVersion CreateObject(
            int objId,
            Input.ObjectCreationInfo creationInfo,
            bool checkIn)
        {
            // A null file list is replaced with an empty one so the loops below and the later
            // upload pass can iterate it.
            if(creationInfo.Files == null)
                creationInfo.Files = new List<UploadInfo>();
            // Empty file slots are added in a fixed order: uploads, then template files, then
            // source-object copies. The fill pass after creation walks the slots in exactly this
            // order.
            SourceObjectFiles sourceObjectFiles = new SourceObjectFilesClass();
            foreach (UploadInfo uploadInfo in creationInfo.Files)
            {
                sourceObjectFiles.AddEmptyFile(
                    uploadInfo.Title,
                    uploadInfo.Extension);
            }

            // add files from template
            MFilesAPI.ObjectVersion templObj = null;

            BriviNor.Structs.ObjVer tmpl = creationInfo.TemplateForFiles;
            if (tmpl != null)
            {
                templObj = LogicContext.Vault.ObjectOperations.GetObjectInfo(tmpl.toMFType(), false, false);

                foreach (ObjectFile templFile in templObj.Files)
                    sourceObjectFiles.AddEmptyFile(
                        templFile.Title,
                        templFile.Extension);
            }

            if (creationInfo.SourceObjectFiles != null)
            {
                foreach (SourceObjectFile sourceObjFile in creationInfo.SourceObjectFiles)
                    sourceObjectFiles.AddEmptyFile(sourceObjFile.Title, sourceObjFile.Extension);
            }

            // `singleFile` starts true only when exactly one slot exists. An explicit single-file
            // property value overrides it, so two uploads plus a true property still create a
            // single-file object.
            var propertyVals = new PropertyValuesClass();

            bool singleFile = false;
            if (sourceObjectFiles.Count == 1)
                singleFile = true;
            
            // `PropertyValues` must not be null, and entries without a typed value are skipped.
            // The single-file property value must hold a boolean for the cast below.
            foreach (var prop in creationInfo.PropertyValues)
            {
                if (prop.TypedValue != null)
                {
                    propertyVals.Add(-1, prop.toMFType());

                    if (prop.PropertyDef == (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefSingleFileObject)
                        singleFile = (bool)prop.TypedValue.Value;
                }
            }

            // The workflow lookup points at the latest version of the workflow item and is added
            // as the built-in Workflow property.
            if (creationInfo.Workflow.HasValue)
            {
                Lookup workflowLookup = new LookupClass();
                workflowLookup.Item = creationInfo.Workflow.Value;
                workflowLookup.Version = -1;
                workflowLookup.VersionEx.Type = MFObjVerVersionType.MFObjVerVersionTypeLatest;

                TypedValue workflowTV = new TypedValueClass();
                workflowTV.SetValueToLookup(workflowLookup);

                PropertyValue workflowPV = new PropertyValueClass();
                workflowPV.PropertyDef = (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefWorkflow;
                workflowPV.Value = workflowTV;

                propertyVals.Add(-1, workflowPV);
            }

            AccessControlList acl = null;
            // A named ACL takes precedence over an explicit ACL. If loading the named ACL fails
            // while `GARTANOCompatibility` is set, the error is swallowed and `acl` stays null.
            if (creationInfo.NamedACL.HasValue)
            {
                try
                {
                    acl = LogicContext.Vault.NamedACLOperations.GetNamedACL(creationInfo.NamedACL.Value).AccessControlList;
                }
                catch (Exception ex)
                {
                    if (!Utils.Helper.GARTANOCompatibility)
                    {
                        throw;
                    }
                }
            }
            else if (creationInfo.ACL != null)
            {
                acl = creationInfo.ACL.ToMFType();
            }
            var addToRecentList = false;
            ObjectVersionAndProperties outObj;
            if (acl == null)
                outObj = LogicContext.Vault.ObjectOperations.CreateNewObjectEx(
                    objId,
                    propertyVals,
                    sourceObjectFiles,
                    singleFile,
                    addToRecentList,
                    null);
            else
                outObj = LogicContext.Vault.ObjectOperations.CreateNewObjectEx(
                    objId,
                    propertyVals,
                    sourceObjectFiles,
                    singleFile,
                    addToRecentList,
                    acl);

            // A cloned vault carries a push sink that captures data the server pushes during the
            // operation. The check-in below goes through this clone, and on failure the captured
            // request is used to build an ESignException. The sink is cleared on both the success
            // and the failure path.
            Vault mtVault = LogicContext.Vault.CloneForParallelActivity();

            BriviNor.Structs.MFilesAPIJSON.ServerDataPushSink pushSink = new BriviNor.Structs.MFilesAPIJSON.ServerDataPushSink();
            mtVault.ServerDataPushOperations.SetServerDataPushSink(pushSink);
            ObjectVersion retObj = null;

            try
            {
                // `objIndex` starts at 1 because the created object's file collection is indexed
                // from 1. It advances only when a slot is actually written.
                int objIndex = 1;

                foreach (UploadInfo uploadInfo in creationInfo.Files)
                {
                    FileVer fileVer = outObj.VersionData.Files[objIndex].FileVer;

                    if (creationInfo.IsBlankTemplate)
                    {
                        // For a blank template, the upload title names a file in this type's
                        // template folder. A title such as "..\x.docx" resolves outside that
                        // folder and is ignored, as is a missing file.
                        String templateFolder = TemplateDialogState.GetTemplatePath(objId);
                        String path = Path.Combine(templateFolder, uploadInfo.Title);
                        if (IsPathInsideFolder(templateFolder, path) && File.Exists(path))
                        {
                            LogicContext.Vault.ObjectFileOperations.UploadFileEx(outObj.ObjVer.ObjID, fileVer, path);
                            objIndex++;
                        }
                    }

                    // Committing a prior upload needs its size. The error names the file as title
                    // plus "." plus extension, or just the title when the extension is empty.
                    if (uploadInfo.UploadID.HasValue && uploadInfo.UploadID != 0)
                    {
                        if (!uploadInfo.Size.HasValue)
                        {
                            string fileName = uploadInfo.Title;
                            if (uploadInfo.Extension != "")
                            {
                                fileName = fileName + "." + uploadInfo.Extension;
                            }
                            throw new ArgumentException(string.Format("Size must be specified when committing uploads. File '{0}' does not have size specified.", fileName));
                        }
                        LogicContext.Vault.ObjectFileOperations.UploadFileCommitEx(
                            uploadInfo.UploadID.Value,
                            outObj.ObjVer.ObjID,
                            fileVer,
                            uploadInfo.Size.Value);
                        objIndex++;
                    }

                }


                // copy from template
                if (templObj != null)
                    foreach (ObjectFile templFile in templObj.Files)
                    {
                        // The template file is streamed into the slot in blocks of at most 8192
                        // bytes. A 20000-byte file is copied as 8192, 8192 and 3616 bytes before
                        // the commit with the total length.
                        FileVer uploadFileVer = outObj.VersionData.Files[objIndex].FileVer;

                        // do not CopyFile since it doesn't work in MF Server 2017-03-16 (bug 66003)
                        int iBufLen = 8192;
                        long totalCopiedLen = 0;
                        int sessionId = LogicContext.Vault.ObjectFileOperations.UploadFileBlockBegin();
                        FileDownloadSession downSess = null;
                        // When the template is checked out to this user and the file version is
                        // above 1, the previous file version is read; otherwise the listed FileVer
                        // is read.
                        if (templObj.ObjectCheckedOutToThisUser && templFile.Version > 1)
                            downSess = LogicContext.Vault.ObjectFileOperations.DownloadFileInBlocks_Begin(templFile.ID, templFile.Version - 1);
                        else
                            downSess = LogicContext.Vault.ObjectFileOperations.DownloadFileInBlocks_BeginEx2(templObj.ObjVer.ObjID, templFile.FileVer);

                        while (totalCopiedLen < downSess.FileSize)
                        {
                            int curCopyLen = (int)Math.Min(iBufLen, downSess.FileSize - totalCopiedLen);
                            LogicContext.Vault.ObjectFileOperations.UploadFileBlock(sessionId, curCopyLen, totalCopiedLen,
                                LogicContext.Vault.ObjectFileOperations.DownloadFileInBlocks_ReadBlock(downSess.DownloadID, curCopyLen, totalCopiedLen));
                            totalCopiedLen += curCopyLen;
                        }

                        LogicContext.Vault.ObjectFileOperations.UploadFileCommitEx(sessionId, outObj.ObjVer.ObjID, uploadFileVer, totalCopiedLen);
                        objIndex++;
                    }

                if(creationInfo.SourceObjectFiles != null)
                {
                    foreach(SourceObjectFile copyFileSource in creationInfo.SourceObjectFiles)
                    {
                        FileVer uploadFileVer = outObj.VersionData.Files[objIndex].FileVer;

                        MFilesAPI.ObjectVersion copySourceObj = LogicContext.Vault.ObjectOperations.GetObjectInfo(copyFileSource.ObjOrFileVer.ObjVer.toMFType(), false, false);
                        FileVer srcFileVer = copyFileSource.ObjOrFileVer.FileVer.toMFType();
                        bool fileExists = false;
                        foreach(ObjectFile copyFile in copySourceObj.Files)
                        {
                            // The source file must match on ID, version and both external
                            // repository identifiers, or creation fails.
                            if (copyFile.ID == srcFileVer.ID
                                && copyFile.Version == srcFileVer.Version
                                && copyFile.ExternalRepositoryFileID == srcFileVer.ExternalRepositoryFileID
                                && copyFile.ExternalRepositoryFileVersionID == srcFileVer.ExternalRepositoryFileVersionID)
                            {
                                fileExists = true;
                                break;
                            }
                        }
                        if(!fileExists)
                        {
                            throw new Exception("Source object file not found");
                        }

                        // do not CopyFile since it doesn't work in MF Server 2017-03-16 (bug 66003)
                        int iBufLen = 8192;
                        long totalCopiedLen = 0;
                        int sessionId = LogicContext.Vault.ObjectFileOperations.UploadFileBlockBegin();
                        FileDownloadSession downSess = null;
                        // The same version choice and block copy as for template files, applied to
                        // the requested source file.
                        if (copySourceObj.ObjectCheckedOutToThisUser && srcFileVer.Version > 1)
                            downSess = LogicContext.Vault.ObjectFileOperations.DownloadFileInBlocks_Begin(srcFileVer.ID, srcFileVer.Version - 1);
                        else
                            downSess = LogicContext.Vault.ObjectFileOperations.DownloadFileInBlocks_BeginEx2(copySourceObj.ObjVer.ObjID, srcFileVer);

                        while (totalCopiedLen < downSess.FileSize)
                        {
                            int curCopyLen = (int)Math.Min(iBufLen, downSess.FileSize - totalCopiedLen);
                            LogicContext.Vault.ObjectFileOperations.UploadFileBlock(sessionId, curCopyLen, totalCopiedLen,
                                LogicContext.Vault.ObjectFileOperations.DownloadFileInBlocks_ReadBlock(downSess.DownloadID, curCopyLen, totalCopiedLen));
                            totalCopiedLen += curCopyLen;
                        }

                        LogicContext.Vault.ObjectFileOperations.UploadFileCommitEx(sessionId, outObj.ObjVer.ObjID, uploadFileVer, totalCopiedLen);
                        objIndex++;
                    }
                }

                // Once all files are in place, the object is moved to the state given by
                // `PSEUDOVALUE_FIRSTSTATE` in its workflow.
                if (creationInfo.Workflow.HasValue)
                {
                    // Assign object to the workflow state, once the object is created.
                    ObjectVersionWorkflowState wfState = LogicContext.Vault.ObjectPropertyOperations.GetWorkflowState(outObj.ObjVer, false);
                    wfState.State.TypedValue.SetValue(MFDataType.MFDatatypeLookup, PSEUDOVALUE_FIRSTSTATE);
                    outObj = LogicContext.Vault.ObjectPropertyOperations.SetWorkflowState(outObj.ObjVer, wfState);
                }
                
                // Without check-in, the checked-out version data is returned as is.
                if (checkIn)
                    retObj = new ObjectVersion(mtVault.ObjectOperations.CheckIn(outObj.ObjVer));                
                else
                    retObj = new ObjectVersion(outObj.VersionData);
            }
            catch (Exception e)
            {
                // Any failure undoes the checkout of the new object. An error whose message
                // contains the e-sign marker is replaced by an ESignException built from the
                // captured push request, and the sink is cleared before the exception is thrown.
                LogicContext.Vault.ObjectOperations.UndoCheckout(outObj.ObjVer);
                Exception pushEx = e;
                if(e.Message.Contains(ESignException.ErrorMessage))
                {
                    pushEx = new ESignException(pushSink.Request, LogicContext);
                }
                mtVault.ServerDataPushOperations.SetServerDataPushSink(null);
                throw pushEx;
            }
            
            mtVault.ServerDataPushOperations.SetServerDataPushSink(null);
                        
            return retObj;
        }
        #endregion
    }
}
