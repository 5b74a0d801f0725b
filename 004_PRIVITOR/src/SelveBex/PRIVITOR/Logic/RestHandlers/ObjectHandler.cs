/*
 * Exposes REST endpoints that read and change vault objects: titles, single or merged property
 * values, history and a combined properties-pane view, check-in and check-out toggles and batches,
 * undoing checkouts or destroying objects, prefill properties taken from uploaded temp files,
 * automatic metadata suggestions, demotion of objects and the recent-template list. Most route
 * methods turn path strings into vault identifiers through Parser, make one or a few calls on
 * LogicContext.Vault, and wrap the returned API objects in serializable structs. Write endpoints
 * pass the "include" query parameter to ExtendedObjectVersion so the response can carry extra
 * server data. The helpers write PNG bytes straight to the HTTP response, or load an object
 * version with its properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using MFilesAPI;

using PRIVITOR.Utils;

using BriviNor.Structs;
using BriviNor.Structs.Input;
using BriviNor.Registry;
using BriviNor.Structs.MFilesAPIJSON;
using System.IO;
using System.Drawing;

using ObjectVersion = BriviNor.Structs.ObjectVersion;
using PropertyValue = BriviNor.Structs.PropertyValue;
using PropertyValueSuggestion = BriviNor.Structs.PropertyValueSuggestion;

namespace PRIVITOR.RestHandlers
{
    public partial class ObjectHandler : RestHandler
    {

        #region GET methods

        [RestMethod("/objects/(type)/(objectid)/(version)/title", Method = "GET")]
        public string GetObjectName(string typeID, string objectID, string version)
        {
            var objVer = Parser.GetObjVer(typeID, objectID, version, true);
            // The latest-version flag follows objVer.IsLatest(), so a request for the latest
            // version reads the newest version and a numbered request reads that exact version;
            // the last argument leaves the server copy un-refreshed.
            var info = LogicContext.Vault.ObjectOperations.GetObjectInfo(objVer, objVer.IsLatest(), false);
            return info.Title;
        }

        #endregion

        #region POST methods

        /// <summary>
        /// SetProperties writes only the posted values and leaves the version's other properties as
        /// they are, which is the merge this route offers.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/properties", Method = "POST")]
        public ExtendedObjectVersion MergeProperties(string typeID, string objectID, string version, PropertyValue[] propertyValues)
        {
            var objVer = Parser.GetObjVer(typeID, objectID, version);
            var properties = PropertyValue.ParseProperties(propertyValues);
			// An empty "include" value is the default, so the response carries only what
			// SetProperties returned plus whatever the factory fills in from the server.
			return ExtendedObjectVersion.CreateAndFillMissingExtensionsFromServer(LogicContext.Vault.ObjectPropertyOperations.SetProperties(objVer, properties), GetParameter("include", ""), LogicContext);
        }

        /// <summary>
        /// The (id) segment arrives as propertyDef and must parse as an integer; otherwise Parser
        /// raises an error naming "Property ID".
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/properties/(id)", Method = "GET")]
        public PropertyValue GetSinglePropertyValue(string typeID, string objectID, string version, string propertyDef)
        {
            var objVer = Parser.GetObjVer(typeID, objectID, version);
            return GetSinglePropertyValue(objVer, propertyDef);
        }

        /// <summary>
        /// Overload for callers that already hold a resolved ObjVer, so they skip parsing the path
        /// strings again.
        /// </summary>
        public PropertyValue GetSinglePropertyValue(MFilesAPI.ObjVer objVer, string propertyDef)
        {
            return new PropertyValue(LogicContext.Vault.ObjectPropertyOperations.GetProperty(objVer, Parser.ParseInteger(propertyDef, "Property ID")));
        }

        [RestMethod("/objects/(type)/(objectid)/(version)/properties/(id)", Method = "PUT")]
        public ExtendedObjectVersion SetSinglePropertyValue(string typeID, string objectID, string version, string propertyDef, PropertyValue singlePropertyValue)
        {
            var objVer = Parser.GetObjVer(typeID, objectID, version);
            // The property that is written is the one identified inside singlePropertyValue,
            // converted by toMFType.
            return ExtendedObjectVersion.CreateAndFillMissingExtensionsFromServer(LogicContext.Vault.ObjectPropertyOperations.SetProperty(objVer, singlePropertyValue.toMFType()), GetParameter("include", ""), LogicContext);
        }

        [RestMethod("/objects/(type)/(objectid)/(version)/properties/(id)", Method = "DELETE")]
        public ExtendedObjectVersion DeletePropertyValue(string typeID, string objectID, string version, string propertyDef)
        {
            var objVer = Parser.GetObjVer(typeID, objectID, version);
            int propertyDefID = Parser.ParseInteger(propertyDef, "propertyDef");
			// RemoveProperty returns the updated version, which is wrapped with the same "include"
			// handling as the other write routes.
			return ExtendedObjectVersion.CreateAndFillMissingExtensionsFromServer(LogicContext.Vault.ObjectPropertyOperations.RemoveProperty(objVer, propertyDefID), GetParameter("include", ""), LogicContext);
        }


        /// <summary>
        /// Toggles the checkout state of the latest version when forceAction is true. Traced cases:
        /// not checked out leads to CheckOut; checked out to this user leads to CheckIn; checked
        /// out to another user returns the current info unchanged. With forceAction false, the
        /// current info is returned and nothing changes.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/checkedouttome", Method = "PUT")]
        public ObjectVersion CheckedInCheckedOut(string typeID, string objectID, PrimitiveType<bool> forceAction)
        {
            // Called only for its checks and its result is discarded; because it sits outside the
            // try block, any exception it raises is not wrapped as "Operation Failed".
            Parser.GetObjID(typeID, objectID);
            try
            {
                // Reads the latest version, passing true as the latest flag, so the checkout flags
                // reflect the object's current state.
                var objInfo = new ObjectVersion(LogicContext.Vault.ObjectOperations.GetObjectInfo(Parser.GetObjVer(typeID, objectID, "latest", true), true, false));
                //If you want to check in objects untill they are checked out to the current user, do not check whether the object is already checked out:
                if (forceAction)
                {
                    if (objInfo.ObjectCheckedOut)
                    {
                        if (objInfo.ObjectCheckedOutToThisUser)
                        {
                            objInfo = CheckIn(typeID, objectID, "latest");
                        }
                    }
                    else
                    {
                        objInfo = CheckOut(typeID, objectID);
                    }
                }
                return objInfo;
            }
            catch (Exception ex)
            {
                // Every failure inside the try, including those from CheckIn or CheckOut, is
                // replaced by this generic exception, with the original kept as InnerException.
                throw new Exception("Operation Failed", ex);
            }
        }

        /// <summary>
        /// Two routes lead here; the first is marked deprecated and tagged with an extension name,
        /// and both share the same query parameters.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/checkedout", Method = "DELETE", Deprecated = true, Extension = "GARTANO")]
        [RestMethod("/objects/(type)/(objectid)/(version)", Method = "DELETE")]
        public Union<ObjectVersion, HttpStatus> UndoCheckout(string typeID, string objectID, string version)
        {
            // Both flags come from the query string, default to false, and fail through Parser if
            // they are not valid booleans.
            var allVersions = Parser.ParseBoolean(GetParameter("allVersions", "false"), "allVersions");
            var force = Parser.ParseBoolean(GetParameter("force", "false"), "force");
            var objVer = Parser.GetObjVer(typeID, objectID, version);

            if (allVersions)
            {
                // With allVersions set, the whole object is destroyed: the true argument selects
                // all versions, and -1 is passed as the version. The response is then an empty 204
                // status rather than an object.
                LogicContext.Vault.ObjectOperations.DestroyObject(objVer.ObjID, true, -1);
                return new Union<ObjectVersion, HttpStatus>(new HttpStatus(204));
            }
            else
            {
                // force chooses ForceUndoCheckout over the plain UndoCheckout call; both work on
                // the parsed version.
                var ver = force
                ? LogicContext.Vault.ObjectOperations.ForceUndoCheckout(objVer)
                         : LogicContext.Vault.ObjectOperations.UndoCheckout(objVer);
                // A null version from the vault yields a null response, not a Union wrapping an
                // empty value.
                if (ver == null) return null;
                else return new Union<ObjectVersion, HttpStatus>(new ObjectVersion(ver));
            }
        }

        /// <summary>
        /// Reads properties for several objects named in one path. For example "0/12/latest;0/13"
        /// splits into the groups ["0","12","latest"] and ["0","13"].
        /// </summary>
        [RestMethod("/objects/properties;(*objects)", Method = "GET")]
        public PropertyValue[][] GetPropertiesOfMultipleObjects(string objects)
        {
            /* Format:
             * /objects/properties;[/objectType/objectId/(version);]+
             */

            var objectGroups = from objectGroup in objects.Split(';') select objectGroup.Split('/');

            // The version segment is optional, so a group with only a type and an id, such as
            // "0/13", is handed to Parser with an empty version string.
            var objVers = from objectGroup in objectGroups
                          select Parser.GetObjVer(objectGroup[0], objectGroup[1], objectGroup.Length > 2 ? objectGroup[2] : "");

            ObjVers objVersList = new ObjVersClass();

            foreach (var objVer in objVers)
            {
                // Index -1 appends to the collection, so the objects keep the order in which they
                // appear in the path.
                objVersList.Add(-1, objVer);
            }

            // Handing over to the overload that takes an ObjVers collection, which produces one
            // property array per object.
            return GetPropertiesOfMultipleObjects(objVersList);
        }

        [RestMethod("/objects/(type)/(objectid)/history")]
        public ObjectVersion[] GetHistoryVersions(string typeID, string objectID)
        {
            var objID = Parser.GetObjID(typeID, objectID);
            // GetHistory takes only the ObjID, so every version of the object is listed regardless
            // of any version in the request.
            return ObjectVersion.ParseVersions(LogicContext.Vault.ObjectOperations.GetHistory(objID)).ToArray();
        }
        [RestMethod("/objects/(type)/(objectid)/(version)/GetPropertiesPaneObject")]
        public PropertiesPaneObject GetPropertiesPaneObject(string typeID, string objectID, string version)
        {
            // Three separate calls build the pane, and each one parses the same type, id and
            // version again.
            return new PropertiesPaneObject()
            {
                ExtendedObjectVersion = this.GetObject(typeID, objectID, version),
                PropertyValues = this.GetPropertiesForDisplay(typeID, objectID, version),
                VersionComments = this.GetVersionCommentHistory(typeID, objectID, version),
            };
        }

        #endregion

        #region POST methods
        /// <summary>
        /// Moves the posted template to the front of the recent list for the object type given in
        /// the (id) segment. For example, if the stored list is [A, B, C] and template B is posted,
        /// the list written back is [B, A, C].
        /// </summary>
        [RestMethod("/session/recenttemplates/(id)", Method = "POST")]
        public ObjectTemplateSelectorItem NotifyRecentlyUsedTemplate(string objectTypeParam, ObjectTemplateSelectorItem item)
        {
            int objectType = Parser.ParseInteger(objectTypeParam, "Object type");

            TemplateDialogState tdState = new TemplateDialogState(LogicContext);
            List<ObjectTemplateSelectorItem> recentTemplates = tdState.GetRecentTemplates(objectType).ToList();

            //in a case of an existing object it flushes the model in order to allow same order of recent templates as it was in the list send to client
            if (item.Type == ObjectTemplateSelectorItemType.Template)
            {
                // Only template items have their earlier entry removed; for other item types the
                // item is just prepended, so older entries with the same ObjectID stay.
                recentTemplates = recentTemplates.Where(t => t.ObjectID != item.ObjectID).ToList();
            }

            recentTemplates.Insert(0, item);
            tdState.WriteRecentTemplates(objectType, recentTemplates);

            // A non-negative ClassID also makes this template the stored default for that class;
            // negative class ids leave the default untouched.
            if (item.Type == ObjectTemplateSelectorItemType.Template && item.ClassID >= 0)
            {
                tdState.WriteDefaultTemplate(objectType, item.ClassID, item.ObjectID);
            }

            return item;
        }

        /// <summary>
        /// Builds prefill property sets from uploaded files in the session's temporary folder. The
        /// result holds entries only for files that exist and yield extracted information, so it
        /// can be shorter than the input; callers match entries by UploadID.
        /// </summary>
        [RestMethod("/objects/propertiesFromFile", Method = "POST")]
        public BriviNor.Structs.PrefillProperties[] ExtractPropertiesFromFile(BriviNor.Structs.UploadInfo[] fileUploadInfos)
        {
            MFilesAPI.PropertyValues propertyValues = null;
            MFilesAPI.FileInformation info = null;
            BriviNor.Structs.PrefillProperties result = null;
            List<BriviNor.Structs.PrefillProperties> results = new List<BriviNor.Structs.PrefillProperties>();

            // The backslash is appended so the temp file name can be joined to the folder by plain
            // concatenation.
            string tempPath = Utils.Helper.BuildTemporaryPath(LogicContext) + "\\";
            for (int i = 0; i < fileUploadInfos.Length; i++)
            {
                // GetFileName keeps only the last path segment, so the file is always looked up
                // inside the temporary folder, whatever directory TempFilePath names.
                string tempFile = System.IO.Path.GetFileName(fileUploadInfos[i].TempFilePath);
                if (!String.IsNullOrEmpty(tempFile))
                {
                    info = new MFilesAPI.FileInformationClass();
                    result = new BriviNor.Structs.PrefillProperties();
                    string fullName = tempPath + tempFile;

                    if (System.IO.File.Exists(fullName))
                    {
                        try
                        {
                            info.ExtractFromFile(fullName);
                            // Files whose type allows no extraction are skipped: they are not
                            // deleted and get no entry in the results.
                            if (info.FileType != MFilesAPI.MFFileInformationType.MFFileInformationNoExtraction)
                            {
                                propertyValues = LogicContext.Vault.ObjectPropertyOperations.CreatePropertiesFromFileInformation(info);
                                // The temp file is deleted once its properties have been built,
                                // before the result is filled in.
                                Utils.TemporaryFile.DeleteTmpFile(fullName);

                                result.Properties = BriviNor.Structs.PropertyValue.ParseProperties(propertyValues);
                                result.UploadID = fileUploadInfos[i].UploadID.Value;
                                results.Add(result);
                            }
                        }
                        catch (Exception ex)
                        {
                            // On any failure, the temp file is deleted before the exception
                            // propagates, and the remaining uploads in the loop are not processed.
                            Utils.TemporaryFile.DeleteTmpFile(fullName);
                            throw ex;
                        }
                    }
                }
            }
            return results.ToArray();
        }

        /// <summary>
        /// Each batch route shares one pattern: the request list is copied into an API collection,
        /// appended with index -1, one bulk vault call is made, and each returned version is
        /// wrapped in an ObjectVersion.
        /// </summary>
        [RestMethod("/objects/checkedin", Method = "POST")]
        public ObjectVersion[] CheckInMultipleObjects(List<BriviNor.Structs.ObjVer> objVers)
        {
            MFilesAPI.ObjVers mfObjVers = new MFilesAPI.ObjVersClass();
            List<ObjectVersion> objectVersions = new List<ObjectVersion>();

            foreach (BriviNor.Structs.ObjVer it in objVers)
            {
                mfObjVers.Add(-1, it.toMFType());
            }

            foreach (MFilesAPI.ObjectVersion it in LogicContext.Vault.ObjectOperations.CheckInMultipleObjects(mfObjVers))
            {
                objectVersions.Add(new ObjectVersion(it));
            }

            return objectVersions.ToArray();
        }

        [RestMethod("/objects/checkedout", Method = "POST")]
        public ObjectVersion[] CheckOutMultipleObjects(List<BriviNor.Structs.ObjID> objIDs)
        {
            // Checking out needs only object ids, not versions, so the request carries ObjID
            // structs.
            MFilesAPI.ObjIDs mfObjIDs = new MFilesAPI.ObjIDsClass();
            List<ObjectVersion> objectVersions = new List<ObjectVersion>();

            foreach (BriviNor.Structs.ObjID it in objIDs)
            {
                mfObjIDs.Add(-1, it.toMFType());
            }

            foreach (MFilesAPI.ObjectVersion it in LogicContext.Vault.ObjectOperations.CheckOutMultipleObjects(mfObjIDs))
            {
                objectVersions.Add(new ObjectVersion(it));
            }

            return objectVersions.ToArray();
        }

        [RestMethod("/objects/undocheckedout", Method = "POST")]
        public ObjectVersion[] UndoCheckoutMultipleObjects(List<BriviNor.Structs.ObjVer> objVers)
        {
            // The versions to undo are given as ObjVer structs and collected in request order.
            MFilesAPI.ObjVers mfObjVers = new MFilesAPI.ObjVersClass();
            List<ObjectVersion> objectVersions = new List<ObjectVersion>();

            foreach (BriviNor.Structs.ObjVer it in objVers)
            {
                mfObjVers.Add(-1, it.toMFType());
            }

            foreach (MFilesAPI.ObjectVersion it in LogicContext.Vault.ObjectOperations.UndoCheckoutMultipleObjects(mfObjVers))
            {
                objectVersions.Add(new ObjectVersion(it));
            }

            return objectVersions.ToArray();
        }

        /// <summary>
        /// Asks the vault's metadata providers for property suggestions; any failure in that call
        /// yields an empty array rather than an error.
        /// </summary>
        [RestMethod("/objects/automaticmetadata", Method = "POST")]
		public PropertyValueSuggestion[] GetAutomaticMetadata(AutomaticMetadataRequestInfo requestInfo)
        {
            //ObjVer
            MFilesAPI.ObjVer objVer = requestInfo.ObjVer == null ? new MFilesAPI.ObjVerClass() : requestInfo.ObjVer.toMFType();

            // A version of 0 skips the lookup, as does a missing ObjVer, which is replaced by an
            // empty ObjVerClass.
            if (requestInfo.ObjVer != null && objVer.Version != 0)
            {
                // When the given version is a checked-out version and a checked-in version exists,
                // the lookup switches to the latest checked-in ObjVer (checked-out versions are
                // not allowed there).
                MFilesAPI.ObjectVersion objVersion = LogicContext.Vault.ObjectOperations.GetObjectInfo(objVer, true, false);

                //This is to handle the case if a client accidentally sends us a object with the objver of the checked out version, but still wants the metadata of the last version
                if (objVersion != null && objVersion.ThisVersionCheckedOut && objVersion.LatestCheckedInVersion != 0)
                    objVer = LogicContext.Vault.ObjectOperations.GetLatestObjVer(objVer.ObjID, false, false);
            }

            //UploadIds
            MFilesAPI.IDs uploadIds = new MFilesAPI.IDsClass();
            if (requestInfo.UploadIds != null)
            {
                foreach (int it in requestInfo.UploadIds)
                {
                    // Each upload id is added with MFBuiltInPropertyDefNameOrTitle as the first
                    // argument of Add.
                    uploadIds.Add((int)MFBuiltInPropertyDef.MFBuiltInPropertyDefNameOrTitle, it);
                }
            }

            //PropertyValues
            MFilesAPI.PropertyValues propertyValues = requestInfo.PropertyValues == null ? new MFilesAPI.PropertyValuesClass() : BriviNor.Structs.PropertyValue.ParseProperties(requestInfo.PropertyValues);

            //MetadataProviderIds
            MFilesAPI.Strings metadataProviderIds = new MFilesAPI.StringsClass();
            if (requestInfo.MetadataProviderIds != null)
            {
                for (int i = 0; i < requestInfo.MetadataProviderIds.Count; i++)
                {
                    // Empty provider ids are dropped, and the others are added with their position
                    // i in the request list.
                    if (requestInfo.MetadataProviderIds[i] != "")
                    {
                        metadataProviderIds.Add(i, requestInfo.MetadataProviderIds[i]);
                    }
                }
            }
            // A missing CustomData is sent as an empty string, not as null.
            string customData = requestInfo.CustomData == null ? "" : requestInfo.CustomData;
            MFilesAPI.AutomaticMetadataResult result = null;
            try
            {
                result = LogicContext.Vault.AutomaticMetadataOperations.GetAutomaticMetadata(uploadIds, requestInfo.ObjectType, objVer, propertyValues, metadataProviderIds, customData);
            }
            catch
            {
                // Every exception is swallowed here, so a provider failure and a request with no
                // suggestions both return an empty array.
                return new PropertyValueSuggestion[] { };
            }

            return PropertyValueSuggestion.ParseSuggestions(result.PropertyValueSuggestions).ToArray();
        }

        /// <summary>
        /// Demotes the given objects. The route names demotion, and the vault call is
        /// DemoteObjects; each result is wrapped with the "include" extensions.
        /// </summary>
        [RestMethod("/objects/demotemultiobjects", Method = "PUT")]
        public ExtendedObjectVersion[] DestroyMetadatofMultipleObjects(List<BriviNor.Structs.ObjID> objIDs)
        {
            MFilesAPI.ObjIDs mfObjIDs = new MFilesAPI.ObjIDsClass();
            foreach (BriviNor.Structs.ObjID it in objIDs)
            {
                mfObjIDs.Add(-1, it.toMFType());
            }

            // The push sink is registered on this clone, so it is attached to the copy rather than
            // to LogicContext.Vault.
            MFilesAPI.Vault temporaryVault = LogicContext.Vault.CloneForParallelActivity();
            List<ExtendedObjectVersion> results = new List<ExtendedObjectVersion>();

            ServerDataPushSink serverDataPushSink = new ServerDataPushSink();
            temporaryVault.ServerDataPushOperations.SetServerDataPushSink(serverDataPushSink);
            try
            {
                foreach (MFilesAPI.ObjectVersionAndProperties it in temporaryVault.ExternalObjectOperations.DemoteObjects(mfObjIDs))
                {
                    results.Add(ExtendedObjectVersion.CreateAndFillMissingExtensionsFromServer(it, GetParameter("include", ""), LogicContext));
                }
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                Exception processedException = ex;

                // A COM error whose message contains the e-signature marker is turned into an
                // ESignException built from the request the sink captured; other COM errors are
                // rethrown as they are.
                if (ex.Message.Contains(ESignException.ErrorMessage))
                {
                    processedException = new ESignException(serverDataPushSink.Request, LogicContext);
                }

                // The sink is detached from the clone before the exception leaves this method.
                temporaryVault.ServerDataPushOperations.SetServerDataPushSink(null);
                throw processedException;
            }

            return results.ToArray();
        }

        #endregion

        #region Helpers
        /// <summary>
        /// Width and height each fall back to size, which defaults to 32. For example,
        /// ?size=64&amp;width=100 gives 100 by 64. allowIcon is true only for the text "true", in
        /// any letter case.
        /// </summary>
        protected void GetObjectFilePreview(MFilesAPI.ObjVer objVer, MFilesAPI.FileVer fileVer)
        {
            // Width...
            string width = GetParameter("width", "");

            // Height...
            string height = GetParameter("height", "");

            // Size...
            string size = GetParameter("size", "32");

            // Parse...
            int _width = Parser.ParseInteger(width != "" ? width : size, "width");
            // Values that are not integers fail in Parser with the names "width" or "height".
            int _height = Parser.ParseInteger(height != "" ? height : size, "height");
            bool allowIcon = GetParameter("allowIcon", "false").ToLower() == "true";

            // Retrieve image data...
            byte[] data = (byte[])LogicContext.Vault.ObjectOperations.GetThumbnailAsBytes(objVer, fileVer, _width, _height, allowIcon);

            // OK...
            HttpContext.Response.BinaryWrite(data);
            // The thumbnail bytes are written as returned by GetThumbnailAsBytes, and the type is
            // labeled PNG.
            HttpContext.Response.ContentType = "image/png";
        }

        /// <summary>
        /// Writes a transparent PNG image to the response.
        /// </summary>
        protected void GetEmptyPreview()
        {
            // The requested dimensions are honored only when force equals "size" in any letter
            // case; any other value gives a 1 by 1 image. For example, force=Size&size=16 gives 16
            // by 16.
            int width;
            int height;
            if (GetParameter("force", "false").ToLower() == "size")
            {
                // Width...
                string w = GetParameter("width", "");

                // Height...
                string h = GetParameter("height", "");

                // Size...
                string size = GetParameter("size", "32");

                // Parse...
                width = Parser.ParseInteger(w != "" ? w : size, "width");
                height = Parser.ParseInteger(h != "" ? h : size, "height");
            }
            else
            {
                width = 1;
                height = 1;
            }

            // Prepare...
            Bitmap bmp = new Bitmap(width, height);
            // Clearing to Color.Transparent makes every pixel fully transparent; the Graphics
            // object is disposed before the bitmap is saved.
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
            {
                g.Clear(Color.Transparent);
            }

            // Save...
            MemoryStream s = new MemoryStream();
            // Encodes the bitmap as PNG into the memory stream, whose buffer is written to the
            // response.
            bmp.Save(s, System.Drawing.Imaging.ImageFormat.Png);

            // OK...
            HttpContext.Response.BinaryWrite(s.GetBuffer());
            HttpContext.Response.ContentType = "image/png";
        }

        /// <summary>
        /// Resolves the version string and loads the version together with its properties.
        /// </summary>
        protected MFilesAPI.ObjectVersionAndProperties GetObjectVersionAndProperties(string typeIDParam, string objectIDParam, string versionParam)
        {
            var objVer = Parser.GetObjVer(typeIDParam, objectIDParam, versionParam, true);
            MFilesAPI.ObjectVersionAndProperties result = null;

            if (objVer.IsLatest())
            {
                var objID = objVer.ObjID;
                // For the latest version, the call allows a checked-out version (true) and does
                // not refresh from the server (false), so a user's own checkout can be returned.
                result = LogicContext.Vault.ObjectOperations.GetLatestObjectVersionAndProperties(objID, true, false);
            }
            else
            {
                // A specific version is read exactly as numbered, without refreshing from the
                // server.
                result = LogicContext.Vault.ObjectOperations.GetObjectVersionAndProperties(objVer, false);
            }
            return result;
        }

        #endregion
    }
}
