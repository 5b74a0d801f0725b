/*
 * Exposes REST endpoints over the M-Files vault that sync an object edited offline, read and set
 * version comments, and read or change workflow state. SyncObject checks the object out, then
 * checks that the request targets the latest version. It then applies, in order, file renames,
 * content commits and removals, property values, the version comment and new files, and may check
 * the object in at the end. Because of that order, single-file status is cleared before files
 * change and set to the target value afterwards. The workflow methods read state and transitions
 * from the shared vault, GetWorkflowStates reduces several objects' states to one summary, and
 * SetWorkflowStateForWebApp runs the change on a cloned vault with a push sink that carries
 * e-signature responses.
 */
using PRIVITOR.Utils;

using System.Collections.Generic;
using System.Linq;
using System;

using MFilesAPI;

using CyviRel.Web.Resources;
using BriviNor.Context.Connection;
using BriviNor.Structs;
using BriviNor;

using System.Web;
using System.Runtime.InteropServices;
using BriviNor.Structs.Input;
using BriviNor.Structs.MFilesAPIJSON;

using System.Linq.Expressions;

using Ionic.Crc;
using Ionic.Zlib;
using Ionic.Zip;
using ParserTree;
using BriviNor.Context;
using System.Security.Policy;
using System.IO;
using ObjectVersionAndProperties = MFilesAPI.ObjectVersionAndProperties;
using SessionInfo = MFilesAPI.SessionInfo;
using FileVer = MFilesAPI.FileVer;

namespace PRIVITOR.RestHandlers
{
    public partial class ObjectHandler : RestHandler
    {
        /* /// <summary>
         * legacy Api. Use the SyncObject function with ExtendedObjectVersion returned form function GetObjectVersionAndProperties 
         * Overrides the references to embedded object's files with the contents of other uploaded files. Checks out the object if it is not already checked out. Optionally checks in.
         * </summary>
         */
        [RestMethod("/objects/(type)/(objectid)/(version)/sync", Method = "POST")]
        public ExtendedObjectVersion SyncObject(string typeID, string objectID, string version, OfflineObjectUpdateInfo updateInfo)
        {
            // A null body is rejected before any vault call, so nothing has been checked out yet.
            if (updateInfo == null)
                throw new ArgumentException();

            // The "!CheckedOutOffline_" marker is removed from the version text and remembered;
            // only when it was present can the block after checkout move objVer onto the
            // checked-out version.
            bool hasCheckOutPrefix = false;
            if (version != null && version.Contains("!CheckedOutOffline_"))
            {
                version = version.Replace("!CheckedOutOffline_", "");
                hasCheckOutPrefix = true;
            }

            MFilesAPI.ObjVer objVer = Parser.GetObjVer(typeID, objectID, version, true);
            MFilesAPI.ObjectVersion objVersion = null;
            bool isCheckedOut = false;

            //this variable indicated if properties changed
            bool hasToSetProperties = false;
            //Check out
            try
            {
                // The second argument asks for the latest version's info, so the version check
                // after this block compares the requested version with the newest one on the
                // server.
                objVersion = vault.ObjectOperations.GetObjectInfo(objVer, true, false);
                if (updateInfo.PropertyValues != null)
                {
                    //check if real properties was changed (!not experied 
                    ObjectsUpdateInfo tempPropInfo = new ObjectsUpdateInfo(new BriviNor.Structs.ObjVer(objVersion.ObjVer), updateInfo.PropertyValues, true);
                    // The client values are run through the same preparation used for multi-object
                    // updates; an empty result means no real property change, and the property
                    // step further down is then skipped.
                    hasToSetProperties = PrepareSetPropertiesParamsOfMultipleObjects(tempPropInfo).Count != 0;
                }
                // The version seen before checkout is kept so the offline checksum is compared
                // with it and not with the version CheckOut creates.
                var origObjVersion = objVersion;
                // Checkout happens only when the object is not already checked out to this user on
                // this computer; isCheckedOut records that this call did the checkout, so only
                // then is it undone on a version mismatch.
                if (!objVersion.ObjectCheckedOutToThisUserOnThisComputer)
                {
                    var objID = objVer.ObjID;
                    objVersion = vault.ObjectOperations.CheckOut(objID);
                    isCheckedOut = true;
                }

                if (hasCheckOutPrefix)
                {
                    // The remaining version text is URL-decoded and a leading "/" and then a
                    // leading "u" are removed, e.g. "/uabc" becomes "abc", which is compared with
                    // the external repository version ID.
                    string checkSum = HttpUtility.UrlDecode(version);
                    if (checkSum.StartsWith("/"))
                        checkSum = checkSum.Substring(1);
                    if (checkSum.StartsWith("u"))
                        checkSum = checkSum.Substring(1);
                    // If the checksum matches the pre-checkout version, or the object was checked
                    // out before this call, the request is rebased: objVer, the version text and
                    // each request file's external file version ID are taken from the checked-out
                    // version, so the version check and file matching below succeed.
                    if (checkSum == origObjVersion.ObjVer.VersionEx.ExternalRepositoryVersionID || !isCheckedOut)
                    {
                        objVer = objVersion.ObjVer;

                        // The version string is rebuilt as "u" plus the escaped external version
                        // ID because SetSingleFileObject and SetProperties below take the version
                        // as text.
                        version = "u" + Uri.EscapeDataString(objVersion.ObjVer.VersionEx.ExternalRepositoryVersionID);

                        //for checkout by altering : replace ExternalRepositoryFile versions id and files ids versions id in the request to be fitted to the actual versions used by alter
                        foreach (BriviNor.Structs.ObjectFile f in updateInfo.Files)
                        {
                            foreach (MFilesAPI.ObjectFile DBf in objVersion.Files)
                            {
                                if (f.ExternalRepositoryFileID == DBf.ExternalRepositoryFileID)
                                    f.ExternalRepositoryFileVersionID = DBf.ExternalRepositoryFileVersionID;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure while reading, checking out or rebasing surfaces as one checkout
                // error with the cause kept as inner exception.
                throw new WebAccessException("Checkout failed", e);
            }


            //Verify version
            if (objVersion.ObjVer.Version != objVer.Version || objVersion.ObjVer.VersionEx.ExternalRepositoryVersionID != objVer.VersionEx.ExternalRepositoryVersionID)
            {
                // Undoing only a checkout made by this call leaves an object that was already
                // checked out as it was before the rejected request.
                if (isCheckedOut)
                    vault.ObjectOperations.UndoCheckout(objVersion.ObjVer);
                throw new WebAccessException("Not latest version");
            }

            // Read after checkout; its file list drives the file loop and its properties supply
            // the values kept for read-only properties.
            ObjectVersionAndProperties versionAndProperties = vault.ObjectOperations.GetObjectVersionAndProperties(objVer, false);


            //Create Simple file dictionaries
            Dictionary<int, UploadInfo> modifiedFilesByID = new Dictionary<int, UploadInfo>();
            // Modified files are indexed by file ID, or by external repository file ID when the ID
            // is 0; a duplicate key makes Add throw and rejects the request.
            Dictionary<String, UploadInfo> modifiedFilesByEXtRepositoryID = new Dictionary<string, UploadInfo>();

            if (updateInfo.ModifiedFiles != null)
                foreach (OfflineFileUpdateInfo f in updateInfo.ModifiedFiles)
                {
                    if (f.FileID != 0)
                        modifiedFilesByID.Add(f.FileID, f.UploadInfo);
                    else
                        modifiedFilesByEXtRepositoryID.Add(f.externalRepositoryFileID, f.UploadInfo);
                }


            //Get and set SingleFile status
            bool wasObjectSingleFile;
            // wasObjectSingleFile follows the server's current status as the steps run,
            // shouldBeObjectSingleFile holds the status wanted at the end.
            bool shouldBeObjectSingleFile;


            // If the single object file status is set, we need to remove that since we're going to do the modifications.
            // If the status was single file previously, it will be set back in the end.
            wasObjectSingleFile = versionAndProperties.VersionData.SingleFile;
            // Both start equal, so single-file status is only changed when some step clears it or
            // the client sends a different value.
            shouldBeObjectSingleFile = wasObjectSingleFile;
            if (updateInfo.PropertyValues != null)
                foreach (BriviNor.Structs.PropertyValue v in updateInfo.PropertyValues)
                {
                    // Only the first single-file value counts, and only on objects able to be
                    // single-file: the requested value becomes the target and the value sent on is
                    // forced to false, so the property write cannot turn single-file back on while
                    // files change.
                    if (v.PropertyDef == (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefSingleFile && (objVersion.ObjectCapabilityFlags & MFObjectCapabilityFlag.MFObjectCapabilityFlagSingleFileObj) == MFObjectCapabilityFlag.MFObjectCapabilityFlagSingleFileObj)
                    {
                        // The cast assumes a boolean value; a missing or non-boolean value throws
                        // here.
                        shouldBeObjectSingleFile = (bool)v.TypedValue.Value;
                        v.TypedValue.Value = false;
                        break;
                    }
                }


            //Modify files
            if (updateInfo.Files != null)
                foreach (MFilesAPI.ObjectFile DBFile in versionAndProperties.VersionData.Files)
                {
                    // exists tells whether the client's list still holds this server file with the
                    // same ID, version and external IDs; a file missing from the list is removed
                    // below.
                    bool exists = false;
                    // Check for DBFile existence in the update instructions
                    // Change if needed
                    foreach (BriviNor.Structs.ObjectFile infoFile in updateInfo.Files)
                        if (DBFile.ID == infoFile.ID && DBFile.Version == infoFile.Version && DBFile.ExternalRepositoryFileID == infoFile.ExternalRepositoryFileID && DBFile.ExternalRepositoryFileVersionID == infoFile.ExternalRepositoryFileVersionID)
                        {
                            exists = true;
                            // A different title or extension means a rename, e.g. Name "report"
                            // and Extension "pdf" become "report.pdf", while an empty extension
                            // gives "report"; single-file status is cleared first when still set.
                            if (DBFile.Title != infoFile.Name || DBFile.Extension != infoFile.Extension)
                            {
                                if (wasObjectSingleFile && (objVersion.ObjectCapabilityFlags & MFObjectCapabilityFlag.MFObjectCapabilityFlagSingleFileObj) == MFObjectCapabilityFlag.MFObjectCapabilityFlagSingleFileObj)
                                {
                                    SetSingleFileObject(typeID, objectID, version, false);
                                    wasObjectSingleFile = false;
                                }

                                string displayName = infoFile.Name;
                                if (infoFile.Extension != null && infoFile.Extension.Length > 0)
                                    displayName += "." + infoFile.Extension;

                                RenameFileVersion(DBFile.FileVer, displayName, objVer);
                            }

                            // The lookup key matches how the dictionaries were filled: external
                            // repository file ID when the server file has one, otherwise the
                            // internal file ID.
                            UploadInfo info = null;
                            if (DBFile.ExternalRepositoryFileID != null)
                                modifiedFilesByEXtRepositoryID.TryGetValue(DBFile.ExternalRepositoryFileID, out info);
                            else
                                modifiedFilesByID.TryGetValue(DBFile.ID, out info);
                            // No content entry means only metadata changed; break ends the search
                            // of the client list because the match was found.
                            if (info == null)
                                break;
                            // Content is committed only for a nonzero upload ID; a missing size
                            // throws, and renames or commits done for earlier files are not
                            // undone.
                            if (info.UploadID != null && info.UploadID != 0)
                            {
                                if (info.Size == null)
                                {
                                    string displayName = info.Title;
                                    if (info.Extension != "")
                                        displayName += "." + info.Extension;
                                    throw new ArgumentException(string.Format("Size must be specified when committing uploads. File '{0}' does not have size specified.", displayName));
                                }

                                // A file cannot be replaced while the object is single-file, so
                                // the status is cleared before the commit, at most once since the
                                // flag is then false.
                                if (wasObjectSingleFile && (objVersion.ObjectCapabilityFlags & MFObjectCapabilityFlag.MFObjectCapabilityFlagSingleFileObj) == MFObjectCapabilityFlag.MFObjectCapabilityFlagSingleFileObj)
                                {
                                    SetSingleFileObject(typeID, objectID, version, false);
                                    wasObjectSingleFile = false;
                                }

                                // The uploaded content replaces the existing file version matched
                                // above.
                                vault.ObjectFileOperations.UploadFileCommitEx((int)info.UploadID, objVer.ObjID, DBFile.FileVer, (int)info.Size);
                                break;
                            }
                        }

                    //if DBFile does not exist in the update instructions, remove it
                    if (!exists)
                    {
                        // Removing a file also requires single-file status to be off.
                        if (wasObjectSingleFile && (objVersion.ObjectCapabilityFlags & MFObjectCapabilityFlag.MFObjectCapabilityFlagSingleFileObj) == MFObjectCapabilityFlag.MFObjectCapabilityFlagSingleFileObj)
                        {
                            SetSingleFileObject(typeID, objectID, version, false);
                            wasObjectSingleFile = false;
                        }

                        // Server files the client no longer lists are deleted from the checked-out
                        // version.
                        vault.ObjectFileOperations.RemoveFile(objVer, DBFile.FileVer);
                    }
                }


            //Modify property values
            if (updateInfo.PropertyValues != null & hasToSetProperties)
            {
                // Editable and readable values pass through; read-only but readable ones are
                // replaced by the server's current value; unreadable ones, and any whose
                // definition lookup throws, are left out.
                List<BriviNor.Structs.PropertyValue> values = new List<BriviNor.Structs.PropertyValue>();
                SessionInfo session = vault.SessionInfo;
                foreach (BriviNor.Structs.PropertyValue v in updateInfo.PropertyValues)
                {
                    try
                    {
                        // The definition is wrapped with the current session so its permissions
                        // are those of this user.
                        BriviNor.Structs.PropertyDef pd = new BriviNor.Structs.PropertyDef(vault.PropertyDefOperations.GetPropertyDef(v.PropertyDef), session);

                        //Normal write property from the client
                        if (pd.Permissions.CanEdit && pd.Permissions.CanRead)
                        {
                            values.Add(v);
                            // When the single-file value passes through, it becomes the tracked
                            // status because SetProperties writes it; after the rewrite above that
                            // value is false on single-file-capable objects.
                            if (v.PropertyDef == (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefSingleFile)
                                wasObjectSingleFile = (bool)v.TypedValue.Value;
                        }
                        //readonly properties are unchanged
                        else if (pd.Permissions.CanRead)
                        {
                            foreach (MFilesAPI.PropertyValue tempValue in versionAndProperties.Properties)
                            {
                                if (v.PropertyDef == tempValue.PropertyDef)
                                {
                                    values.Add(new BriviNor.Structs.PropertyValue(tempValue));
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // IGNORE
                    }
                }
                // The session obtained for permission checks is released once the loop is done.
                if (Marshal.IsComObject(session)) Marshal.ReleaseComObject(session);
                // Uses the version text, which after rebasing points at the checked-out version.
                SetProperties(typeID, objectID, version, true, values);
            }


            //Modify version comment
            if (updateInfo.Comment != null)
            {
                // The comment is written to the built-in version comment property as multi-line
                // text, and versionAndProperties takes the returned version.
                MFilesAPI.PropertyValue commentValue = new PropertyValueClass();
                commentValue.PropertyDef = (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefVersionComment;
                commentValue.TypedValue.SetValue(MFDataType.MFDatatypeMultiLineText, updateInfo.Comment);
                versionAndProperties = vault.ObjectPropertyOperations.SetVersionComment(objVer, commentValue);
            }


            //Add new files
            if (updateInfo.NewFiles != null)
            {
                // Each new file with a nonzero upload ID gets an empty file created and its
                // content committed into it; entries without an upload ID are skipped.
                foreach (UploadInfo info in updateInfo.NewFiles)
                {
                    if (info.UploadID != null && info.UploadID != 0)
                    {
                        if (info.Size == null)
                        {
                            string displayName = info.Title;
                            if (info.Extension != "")
                                displayName += "." + info.Extension;
                            throw new ArgumentException(string.Format("Size must be specified when committing uploads. File '{0}' does not have size specified.", displayName));
                        }

                        // Adding a file also needs single-file status cleared first.
                        if (wasObjectSingleFile && (objVersion.ObjectCapabilityFlags & MFObjectCapabilityFlag.MFObjectCapabilityFlagSingleFileObj) == MFObjectCapabilityFlag.MFObjectCapabilityFlagSingleFileObj)
                        {
                            SetSingleFileObject(typeID, objectID, version, false);
                            wasObjectSingleFile = false;
                        }

                        FileVer newFileVer = vault.ObjectFileOperations.AddEmptyFile(objVer, info.Title, info.Extension);
                        vault.ObjectFileOperations.UploadFileCommitEx((int)info.UploadID, objVer.ObjID, newFileVer, (int)info.Size);
                    }
                }
            }
            // Example: an object was single-file and the client sent no single-file value; a
            // rename cleared the status (was false, target true), so it is set back to true here;
            // if no step cleared it, no call is made.
            if (wasObjectSingleFile != shouldBeObjectSingleFile)
            {
                SetSingleFileObject(typeID, objectID, version, shouldBeObjectSingleFile);
            }
            //Check in 
            if (GetParameter("checkIn", "false") == "true")
            {
                // Runs only when the checkIn query parameter is exactly "true"; objVer moves to
                // the checked-in version so the reload below reads it.
                objVersion = vault.ObjectOperations.CheckIn(objVer);
                objVer = objVersion.ObjVer;
            }
            // When the object is no longer visible to the user, the result is built from
            // objVersion alone without reloading properties.
            if (!objVersion.VisibleAfterOperation)
                return new ExtendedObjectVersion(objVersion, null, null, LogicContext);
            else
            {
                // Otherwise the latest properties are reloaded and the result is extended per the
                // include parameter.
                versionAndProperties = vault.ObjectOperations.GetObjectVersionAndProperties(objVer, false);
                return ExtendedObjectVersion.CreateAndFillMissingExtensionsFromServer(versionAndProperties, GetParameter("include", ""), LogicContext);
            }
        }

        /// <summary>
        /// reads the version comment history (sequential) of the given object
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/comments")]
        public List<BriviNor.Structs.VersionComment> GetVersionCommentHistory(
            string typeID, string objectID, string version
        )
        {
            // Resolves the path segments and uses the ObjVer overload below.
            var objVer = Parser.GetObjVer(typeID, objectID, version);
            return GetVersionCommentHistory(objVer);
        }

        /// <summary>
        /// Legacy method to get the version comment history of a given object version
        /// the better method is to use GetVersionCommentHistory()
        /// </summary>
        public List<BriviNor.Structs.VersionComment> GetVersionCommentHistory(
            MFilesAPI.ObjVer objVer
        )
        {
            // Each M-Files comment is converted to the local struct in the order the vault returns
            // them.
            var vVersionComments = vault.ObjectPropertyOperations.GetVersionCommentHistory(objVer);
            List<BriviNor.Structs.VersionComment> lResults = new List<BriviNor.Structs.VersionComment>();
            foreach (MFilesAPI.VersionComment mfVersionComment in vVersionComments)
            {
                lResults.Add(new BriviNor.Structs.VersionComment(mfVersionComment));
            }
            return lResults;
        }

        /// <summary>
        /// set  the version comment and return the new version of the object
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/comments", Method = "PUT")]
        public ExtendedObjectVersion SetVersionComment(
            string typeID, string objectID, string version,
            PrimitiveType<string> comment
        )
        {
            // The new comment is written as multi-line text to the built-in version comment
            // property; SetVersionComment returns the new version, which is extended per the
            // include parameter.
            var objVer = Parser.GetObjVer(typeID, objectID, version);
            //make comment property value
            MFilesAPI.PropertyValue updated_comment = new PropertyValueClass();
            updated_comment.PropertyDef = (int) MFBuiltInPropertyDef.MFBuiltInPropertyDefVersionComment;
            updated_comment.TypedValue.SetValue(MFDataType.MFDatatypeMultiLineText, comment.Value);
            //set comment and return extended object version
            return ExtendedObjectVersion.CreateAndFillMissingExtensionsFromServer(
                vault.ObjectPropertyOperations.SetVersionComment(objVer, updated_comment),
                GetParameter("include", ""),
                LogicContext
            );
        }


        /// <summary>
        /// Returns the signature meaning and reason configured for the transition between two
        /// states, plus the authentication type of the current token.
        /// </summary>
        [RestMethod("/objects/(int:fromStateID)/(int:toStateID)/getstatetransitionsettings")]
        public StateTransitionSettings GetStateTransitionSignatureSettings(string fromStateID, string toStateID)
        {
            //Find out which auth type is being used
            string authType = LogicContext.CurrentAuthenticationToken.GetMFAuthType().ToString();
            // Int32.Parse throws FormatException for text that is not an integer.
            int fromStateIDVar = Int32.Parse(fromStateID);
            int toStateIDVar = Int32.Parse(toStateID);
            //Put the results into Meaning and Reason
            string Meaning = vault.WorkflowOperations.GetStateTransitionSignatureSettings(fromStateIDVar, toStateIDVar).Meaning;
            string Reason = vault.WorkflowOperations.GetStateTransitionSignatureSettings(fromStateIDVar, toStateIDVar).Reason;
            return new BriviNor.Structs.StateTransitionSettings(Meaning, Reason, authType);
        }

        /// <summary>
        /// Same result as above but looked up by transition ID.
        /// </summary>
        [RestMethod("/objects/(int:transitionId)/getstatetransitionsettingsbyid")]
        public StateTransitionSettings GetStateTransitionSignatureSettingsById(string transitionId)
        {
            //Find out which auth type is being used
            string authType = LogicContext.CurrentAuthenticationToken.GetMFAuthType().ToString();
            int transitionIdVar = Int32.Parse(transitionId);
            //Put the results into Meaning and Reason
            string Meaning = vault.WorkflowOperations.GetStateTransitionSignatureSettingsByID(transitionIdVar).Meaning;
            string Reason = vault.WorkflowOperations.GetStateTransitionSignatureSettingsByID(transitionIdVar).Reason;
            return new BriviNor.Structs.StateTransitionSettings(Meaning, Reason, authType);
        }

        /// <summary>
        /// Reduces the workflow states of several objects to one state: blank when workflows
        /// differ, workflow only when states differ, otherwise workflow and state.
        /// </summary>
        [RestMethod("/objects/workflowstates", Method = "POST")]
        public ObjectWorkflowState GetWorkflowStates(List<BriviNor.Structs.ObjVer> objVers)
        {
            bool isMultipleWorkflowsUsed = false;
            bool isMultipleStatesUsed = false;
            bool isFirstDistinctWorkFlow = true;

            List<ObjectWorkflowState> workflowStates = new List<ObjectWorkflowState>();

            ObjectWorkflowState retVal = new ObjectWorkflowState();

            // Get object's workflow in a list
            foreach (BriviNor.Structs.ObjVer objVer in objVers)
            {
                // Each object's access is recorded before its state is read through
                // GetWorkflowState, which also fills the plugin name.
                vault.ObjectOperations.NotifyObjectAccess(objVer.toMFType().ObjID);
                workflowStates.Add(GetWorkflowState(objVer.toMFType()));
            }

            // An empty list throws ArgumentOutOfRangeException here.
            ObjectWorkflowState current = workflowStates[0];

            // From the list, check for multiple workflows used
            for (int i = 1; i < workflowStates.Count; i++)
            {
                // First time to find an object that doesn't use Workflow
                if (current.HasWorkflow.Value)
                {
                    // Each element is compared only with the one before it, and only when that one
                    // has a workflow; e.g. [workflow 1 state 2, workflow 1 state 3] sets
                    // isMultipleStatesUsed, so the result keeps workflow 1 without a state.
                    isFirstDistinctWorkFlow = false;

                    if (current.WorkflowID != workflowStates[i].WorkflowID)
                        isMultipleWorkflowsUsed = true;

                    if (current.StateID != workflowStates[i].StateID)
                        isMultipleStatesUsed = true;
                }

                // current moves forward, so after the loop it is the last object.
                current = workflowStates[i];

            }

            // If all objects don't use Workflow
            if (isFirstDistinctWorkFlow)
            {
                // Reached only when no object before the last had a workflow; if any object from
                // index 1 on has one, the set counts as mixed workflows.
                for (int i = 1; i < workflowStates.Count; i++)
                {
                    if (workflowStates[i].HasWorkflow.Value)
                        isFirstDistinctWorkFlow = false;
                }

                // Show state if only 1 object is selected
                if (isFirstDistinctWorkFlow)
                    retVal = current;
                else
                    isMultipleWorkflowsUsed = true;
            }

            // Workflow and state in the other branches come from current, the last object.
            if (isMultipleWorkflowsUsed)
            {
                retVal.HasWorkflow = false;
                retVal.HasState = false;
                retVal.Workflow = null;
                retVal.State = null;
            }
            else if (isMultipleStatesUsed)
            {
                retVal.HasWorkflow = true;
                retVal.HasState = false;
                retVal.Workflow = current.Workflow;
                retVal.State = null;

            }
            else
            {
                retVal.HasWorkflow = true;
                retVal.HasState = true;
                retVal.Workflow = current.Workflow;
                retVal.State = current.State;
            }

            // With a plugin connection, its name is given so the client knows which e-signature
            // plugin applies.
            if (LogicContext.Connection is PluginConnection)
            {
                PluginConnection currentPluginConnection = (PluginConnection)LogicContext.Connection;
                retVal.ElectronicSignaturePlugin = currentPluginConnection.Plugin.Name;
            }
            return retVal;
        }

        [RestMethod("/objects/(type)/(objectid)/(version)/workflowstate")]
        public ObjectWorkflowState GetWorkflowState(string typeID, string objectID, string version)
        {
            var objVer = Parser.GetObjVer(typeID, objectID, version);
            return GetWorkflowState(objVer);
        }

        public ObjectWorkflowState GetWorkflowState(
            MFilesAPI.ObjVer objVer
        )
        {
            // Convert.ToBoolean accepts "true" or "false" in any case and throws FormatException
            // for other text; the value decides whether the state is refreshed from the server.
            bool update = Convert.ToBoolean(GetParameter("UpdateFromServer ", "false"));
            ObjectWorkflowState ows = new ObjectWorkflowState(vault.ObjectPropertyOperations.GetWorkflowState(objVer, update));
            if (LogicContext.Connection is PluginConnection)
            {
                PluginConnection currentPluginConnection = (PluginConnection)LogicContext.Connection;
                ows.ElectronicSignaturePlugin = currentPluginConnection.Plugin.Name;
            }
            return ows;
        }

        [RestMethod("/objects/(type)/(objectid)/(version)/workflowstate/transitions")]
        public WorkflowState[] GetWorkflowStateTransitions(string typeID, string objectID, string version)
        {
            var objVer = Parser.GetObjVer(typeID, objectID, version);
            // The default -1 means the object's current workflow, which must then exist or the
            // call throws.
            int workflowID = Parser.ParseInteger(GetParameter("workflow", "-1"), "workflow");
            var objectWorkflowState = vault.ObjectPropertyOperations.GetWorkflowState(Parser.GetObjVer(typeID, objectID, version), false);

            if (workflowID == -1 && objectWorkflowState.Workflow.TypedValue.IsNULL())
                throw new System.InvalidOperationException("The object has no workflow");

            if (workflowID == -1)
                workflowID = objectWorkflowState.Workflow.TypedValue.GetLookupID();
            // Transitions are listed from the object's current state.
            var stateToUse = objectWorkflowState.State.TypedValue;
            BriviNor.Structs.MFilesAPIJSON.CMFStateTransitionBasic[] transitions = null;
            try
            {
                // A COM error with the REST proxy error code is swallowed and execution goes on to
                // the final return with transitions still null; any other error is rethrown.
                transitions = Transitions.Deserialize(vault.WorkflowOperations.GetWorkflowStateTransitionsAsJSON(workflowID, stateToUse, objVer)).transitions;

                return WorkflowState.ParseCollection(transitions);
            }
            catch (System.Runtime.InteropServices.COMException ce)
            {
                // Filter out RESTProxyError responses, just return an empty array wiht those
                if (ErrorHelper.ExtractMFilesErrorCode(ce.Message) != (UInt32)MFilesErrorCodes.MFErrorRESTProxyError)
                    throw ce;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return WorkflowState.ParseCollection(transitions);
        }


        /// <summary>
        /// This replaces the legacy endpoint used by the eclectronic signature.
        /// it is not planned to maintain this endpoint in the future version of privitor.
        /// Deprecating this endpoint does not change the functionality of
        ///   standard e-signature use case.
        /// MFiles.ElectronicSignature makes use of this endpoint to set the workflow
        /// state.  
        /// The change between these two functions is that this one will not work with the
        /// transition property.  
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/setworkflowstate", Method = "PUT", Deprecated = true)]
        public ExtendedObjectVersion SetWorkflowStateForWebApp(string typeId, string objectId, string version, ExtendedObjectWorkflowState workflowState)
        {
            // IDs come from the ID fields, and a Workflow or State property value overrides them;
            // a property with no value gives null.
            var objVer = Parser.GetObjVer(typeId, objectId, version);
            int? tempWorkflowID = workflowState.WorkflowID;
            if(workflowState.Workflow != null)
                tempWorkflowID = workflowState.Workflow.TypedValue.HasValue ? new int?(workflowState.Workflow.TypedValue.Lookup.Item) : null;

            int? tempStateID = workflowState.StateID;
            if(workflowState.State != null)
                tempStateID = workflowState.State.TypedValue.HasValue ? new int?(workflowState.State.TypedValue.Lookup.Item) : null;



            // These values need to be only set if no transition is set, since they can interfere with eachother.
            const int workFlowPropertyDef = (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefWorkflow;
            const int statePropertyDef = (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefState;

            // The latest version is read to detect changes; when a transition is given, change
            // detection is skipped and both flags stay false.
            var obj = vault.ObjectOperations.GetLatestObjectVersionAndProperties(objVer.ObjID, true, false);
            bool WorkflowChanged = false;
            bool StateChanged = false;
            if (workflowState.Transition == null)
            {
                WorkflowChanged = CheckPropertyChanged(obj.Properties, workFlowPropertyDef, tempWorkflowID);
                StateChanged = CheckPropertyChanged(obj.Properties, statePropertyDef, tempStateID);
            }

            // Without a comment, a request with no transition, no changed workflow or state and an
            // object not checked out returns the current object unchanged.
            if (string.IsNullOrEmpty(workflowState.VersionComment))
            {
                // If comment is not set and nothing else is changed, go back
                // (even if object is checked out, because there will still be no changes from current)
                if (workflowState.Transition == null && !WorkflowChanged && !StateChanged && !obj.VersionData.ObjectCheckedOut)
                    return ExtendedObjectVersion.CreateAndFillMissingExtensionsFromServer(obj, GetParameter("include", ""), LogicContext);
            }

            // The change runs on a cloned vault with a push sink attached, so the server's push
            // data lands in the sink, whose Request is used when an e-signature error is raised.
            var vaultClone = vault.CloneForParallelActivity();
            ServerDataPushSink sink = new ServerDataPushSink();
            vaultClone.ServerDataPushOperations.SetServerDataPushSink(sink);
            MFilesAPI.Vault signed = null;
            // The signed session comes from the authentication data when present, otherwise from
            // the electronic signature field.
            if (workflowState.Authentication != null && workflowState.Authentication.AuthenticationData != null)
                signed = getSignedVault(workflowState.Authentication, workflowState.Authentication.AuthenticationData);
            else
                signed = getSignedVault(workflowState.Authentication, workflowState.ElectronicSignature);

            if (workflowState.ESignResponses != null)
            {
                // For each prepared response a signed session is detached and its ID stored in the
                // response; the JSON and a fresh vault clone are then added to the sink, so entry
                // i of both lists belongs to response i.
                for (int i = 0; i < workflowState.ESignResponses.Count; i++)
                {
                    MFilesAPI.Vault vault = this.vault.CloneForParallelActivity();
                    if (workflowState.Authentication != null && workflowState.Authentication.AuthenticationData != null)
                        signed = getSignedVault(workflowState.Authentication, workflowState.Authentication.AuthenticationData);
                    else
                        signed = getSignedVault(workflowState.Authentication, workflowState.ElectronicSignature);
                    workflowState.ESignResponses[i].signatureProofSessionId = signed.DetachSession();
                    string response = workflowState.ESignResponses[i].ToJSONString();
                    sink.Responses.Add(response);
                    sink.VaultClones.Add(vault);
                }

            }
            try
            {
                // The transition path reads tempWorkflowID.Value, which throws
                // InvalidOperationException when no workflow ID was given.
                if (workflowState.Transition != null)
                    obj = vaultClone.ObjectPropertyOperations.SetWorkflowStateTransition(objVer, tempWorkflowID.Value, workflowState.Transition.Value, workflowState.VersionComment);
                else
                {
                    // With no target state and the compatibility flag set, the object's current
                    // state is kept as the target.
                    if (tempStateID == null && Helper.GARTANOCompatibility)
                    {
                        BriviNor.Structs.PropertyValue pv = new BriviNor.Structs.PropertyValue(vaultClone.ObjectPropertyOperations.GetWorkflowState(objVer, false).State);
                        if (pv.TypedValue.HasValue)
                            tempStateID = pv.TypedValue.Lookup.Item;
                    }

                    obj = SetWorkflowState(
                            tempWorkflowID,
                            tempStateID,
                            workflowState.VersionComment,
                            objVer,
                            null,
                            vaultClone
                    );
                }
            }
            catch (System.Runtime.InteropServices.COMException x)
            {
                // A COM error whose message contains the e-signature marker becomes an
                // ESignException carrying the sink's request and the request values; the sink is
                // detached before rethrowing in both cases.
                Exception e = x;
                if(x.Message.Contains(ESignException.ErrorMessage))
                    e = new ESignException(sink.Request, LogicContext, tempWorkflowID, tempStateID, workflowState.Transition, workflowState.VersionComment, objVer, workflowState.ESignResponses);

                vaultClone.ServerDataPushOperations.SetServerDataPushSink(null);
                throw e;
            }

            // The sink is detached on success as well, so the clone keeps no sink after the call.
            vaultClone.ServerDataPushOperations.SetServerDataPushSink(null);

            // Release ref count on allocated COM memory block
            // apparently it is not done in setworkflowstate
            if (signed != null)
                if (Marshal.IsComObject(signed)) Marshal.ReleaseComObject(signed);

            // The object returned by the workflow operation is extended per the include parameter.
            return ExtendedObjectVersion.CreateAndFillMissingExtensionsFromServer(obj, GetParameter("include", ""), LogicContext);

        }
    }
}
