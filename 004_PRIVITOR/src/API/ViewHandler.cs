/*
 * Exposes REST endpoints over a vault's views and folders: listing folder contents, finding one
 * item by path, streaming a whole view tree as JSON or a zip file, storing per-user view settings
 * and folder UI states, managing favorites and pinboard entries, and building prefill properties
 * and client URLs. Folder paths arrive as text and FolderDefConverter turns them into folder
 * definitions. The vault's ViewOperations reads those definitions, and the results are wrapped in
 * Structs types for serialization. GetViewItems is the shared listing routine.
 * GetFolderContentItem and the recursive GetViewContents build on it, rebuilding each child's path
 * segment from the child's item type. Reads and writes of user view settings are serialized on
 * locks held by LogicContext.
 */
using Mfs = BriviNor.Structs;
using WebAccess = BriviNor.Structs;
using BriviNor.Utils;
using static PRIVITOR.Utils.Helper;
using static PRIVITOR.Utils.ErrorHelper;
using static PRIVITOR.Utils.FolderUIStateProvider;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using Newtonsoft.Json;
using Ionic.Zip;
using PRIVITOR.Utils;
using System.Xml.Linq;
using System.Web.Hosting;
using System.Web.Caching;
using System.Web;
using BriviNor.Exceptions;

namespace PRIVITOR.RestHandlers
{
    /// <summary>
    /// Request handler whose public methods are bound to routes by RestMethod attributes; every
    /// call works against the vault, session, options and locks reachable through LogicContext.
    /// </summary>
    public class ViewHandler : RestHandler
    {
        #region Base Root API Method

        /// <summary>
        /// Gets the base root item.
        /// </summary>
        [RestMethod("/views/baseroot", CaseSensitiveParameters = true)]
        public Object GetBaseRootItem()
        {
            // Builds a fresh vault descriptor that holds only the name and GUID of the vault the
            // session is logged into.
            Mfs.Vault vaultInfo = new Mfs.Vault();
            vaultInfo.Name = LogicContext.Vault.Name;
            vaultInfo.GUID = LogicContext.Vault.GetGUID();
            // The GUID is upper-cased only when present, so a null or empty GUID is returned
            // unchanged instead of ToUpper being called on null.
            if (!string.IsNullOrEmpty(vaultInfo.GUID))
            {
                vaultInfo.GUID = vaultInfo.GUID.ToUpper();
            }
            return vaultInfo;
        }

        #endregion

        #region View Hierarchy API Method

        /// <summary>
        /// Gets the view hierarchy.
        /// </summary>
        [RestMethod("/views/(*viewID)/getviewhierarchy", CaseSensitiveParameters = true)]
        public Mfs.PrimitiveType<string> GetViewHierarchy(string viewID)
        {
            // Builds the path from the requested view upward: the view's own segment comes first
            // and each ancestor location is appended after it.
            StringBuilder traditionalFolder = new StringBuilder();
            // viewID must parse as an integer: Convert.ToInt32 throws FormatException for other
            // text and returns 0 for null.
            var viewObj = LogicContext.Vault.ViewOperations.GetView(Convert.ToInt32(viewID));
            traditionalFolder.Append("/V" + viewObj.ID);
            // Each pass moves one level up until it reaches a view without a parent. For example,
            // a top-level view 5 yields just "/V5", while a nested view also gets its parent
            // folder path appended.
            while (viewObj.HasParent)
            {
                var folderDefs = viewObj.ViewLocation.ParentFolder;
                var newDefs = new MFilesAPI.FolderDefsClass();
                var folderId = 0;
                // The parent folder definitions are read from the last to the first and added to a
                // new collection with rising indexes, so the stored order is reversed.
                for (int i = folderDefs.Count; i >= 1; i--)
                {
                    folderId = folderId + 1;
                    newDefs.Add(folderId, folderDefs[i]);
                }

                // The reversed definitions are turned back into path text and given a leading
                // slash before the loop steps to the parent view.
                var parentFolderData = "/" + FolderDefConverter.ToPath(newDefs);
                viewObj = LogicContext.Vault.ViewOperations.GetView(viewObj.Parent);
                traditionalFolder.Append(parentFolderData);

            }
            // Drops the leading slash of the first segment so the result starts with "V". The
            // result is never empty, because the view segment is always appended before the loop.
            return traditionalFolder.ToString().Remove(0, 1);
        }
        #endregion

        #region View items

        /// <summary>
        /// Returns a view 
        /// </summary>
        [RestMethod("/views/(path)/folders", CaseSensitiveParameters = true, Deprecated = true)]
        [RestMethod("/views/(path)/items", CaseSensitiveParameters = true)]
        public Mfs.FolderContentItems GetViewItems(string path)
        {
            // Public listings always ask for hidden views to be removed; only GetFolderContentItem
            // calls the private overload with false.
            return GetViewItems(path, true);
        }

        /// <summary>
        /// Returns a view 
        /// </summary>
        private Mfs.FolderContentItems GetViewItems(string path, bool removeHiddenViews)
        {
            // The definitions are parsed from the raw request path, and these are what the vault
            // is queried with, whatever later happens to the path text.
            var folderDefs = FolderDefConverter.ToFolderDefs(path);

            // Paths that contain a temporary search are kept as sent. All others are rewritten
            // into the form produced from the parsed definitions, which then serves as the cache
            // key and the UI state location.
            if (!path.Contains("_tempsearch"))
            {
                path = FolderDefConverter.ToPath(folderDefs);
            }

            int currentUserId = LogicContext.Vault.CurrentLoggedInUserID;

            // Root is decided on the rewritten path before the slash is added, so an empty path
            // maps to the base-root UI state location.
            bool isRoot = path.Length == 0;
            path = "/" + path;

            // enableCaching ends up true only for a mobile-app session whose SessionMaintainer
            // already holds an entry under the slashed path.
            bool enableCaching = false;
            MFilesAPI.FolderContentItems folderContentItems = null;

            try
            {
                if (LogicContext.Options.IsMobileApp == false)
                {
                    // Sessions that are not the mobile app always query the vault and never use
                    // the session cache.
                    folderContentItems = LogicContext.Vault.ViewOperations.GetFolderContents(folderDefs);
                }
                else
                {
                    // A cached entry means the vault is not queried: folderContentItems stays null
                    // and the caching constructor is chosen further down.
                    if (LogicContext.SessionMaintainer[path] == null)
                    {
                        folderContentItems = LogicContext.Vault.ViewOperations.GetFolderContents(folderDefs);
                        enableCaching = false;
                    }
                    else
                    {
                        folderContentItems = null;
                        enableCaching = true;
                    }
                }

            }
            catch (COMException ex)
            {
                // COM errors are sorted by the code taken from the message. One code is turned
                // into the handler's own exception through ThrowFromCOMException, and every other
                // COM error is rethrown.
                if (ErrorHelper.ExtractMFilesErrorCode(ex.Message) == 0x0B) //Invalid Path
                {
                    WebAccessException.ThrowFromCOMException(ex);
                }
                else
                {
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // The UI state is looked up by the slashed path for ordinary folders and by the
            // base-root location type for the root.
            Mfs.Input.FolderInfo uiStateLocation = null;
            if (!isRoot)
            {
                uiStateLocation = new Mfs.Input.FolderInfo(
                                            path,
                                            false);
            }
            else
            {
                uiStateLocation = new Mfs.Input.FolderInfo(
                                                MFilesAPI.MFFolderUIStateLocationType.MFFolderUIStateLocationTypeBaseRoot);
            }

            // GetUIState gets false here, the same flag GetProgramUIStateForFolder passes, and the
            // result is wrapped for serialization.
            WebAccess.FolderUIState folderUIState = new WebAccess.FolderUIState(
                PRIVITOR.Utils.FolderUIStateProvider.GetUIState(uiStateLocation, false, LogicContext));

            string copyInfo = string.Empty;
            string viewModeInfo;
            MFilesAPI.ExpressionEx levelDefinition;
            // Splits the view-level parameters out of the folder definitions: the serialized view
            // mode, the level definition expression and the copy info all come from the path.
            FolderDefConverter.ExtractViewParametersFromFolderPath(LogicContext, folderDefs, out viewModeInfo, out levelDefinition, out copyInfo);
            WebAccess.ViewModeInfo viewMode;
            // The view mode is unserialized under the user registry lock, the same lock the
            // viewsettings PUT methods hold while writing, so these reads and writes never run at
            // the same time on one context.
            lock (LogicContext.VaultUserRegistryLock)
            {
                viewMode = WebAccess.ViewModeInfo.UnserializeViewMode(LogicContext, viewModeInfo);
            }

            // Paging query parameters: limit defaults to 200, page number and maximum rows to 0,
            // and skipViewPathInfo to false. Parser converts each value and also receives the
            // parameter name.
            Int32 limit = Parser.ParseInteger(GetParameter("limit", "200"), "limit");
            Int32 currPageNo = Parser.ParseInteger(GetParameter("currentPageNumber", "0"), "currentPageNumber");
            Int32 maxRows = Parser.ParseInteger(GetParameter("maximumRows", "0"), "maximumRows");
            Boolean skipViewPathInfo = Parser.ParseBoolean(GetParameter("skipViewPathInfo", "false"), "skipViewPathInfo");

            // The path "/V14" and cache hits use the constructor that takes a page number and
            // maximum rows; every other listing uses the one that takes limit and
            // skipViewPathInfo. Both get the parsed definitions converted to struct folder defs
            // and the removeHiddenViews flag.
            if (path == "/V14" || enableCaching)
            {
                return new WebAccess.FolderContentItems(LogicContext, folderContentItems,
                                                   levelDefinition, path,
                                                   viewModeInfo, copyInfo, currPageNo, maxRows, viewMode, enableCaching, folderUIState, removeHiddenViews, APIFolderDefsToStructFolderDef(folderDefs));
            }
            else
            {
                return new WebAccess.FolderContentItems(LogicContext, folderContentItems,
                                                      levelDefinition, path,
                                                      viewModeInfo, viewMode, limit, copyInfo, folderUIState, removeHiddenViews, skipViewPathInfo, APIFolderDefsToStructFolderDef(folderDefs), false);
            }
        }

        /// <summary>
        /// Gets the view items count.
        /// </summary>
        /// <param name="path">The path.</param>
        [RestMethod("/views/(path)/items/count", CaseSensitiveParameters = true)]
        public Mfs.PrimitiveType<int> GetViewItemsCount(string path)
        {
            // Counts the full listing through the public GetViewItems, so hidden views are removed
            // before counting and this request's paging parameters are passed along too.
            return GetViewItems(path).Items.Length;
        }

        /// <summary>
        /// Gets the view contents which will return the items of the view with their properties, display properties, workflow states and other behaviors.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        [RestMethod("/views/(path)/contents", CaseSensitiveParameters = true, RawOutput = true)]
        public void GetViewContents(string path)
        {
            // Export options come from the query string. Every include flag defaults to true, the
            // two container flags default to false, and maxViewLevel defaults to -1, which the
            // recursive walk reads as no depth limit.
            bool splitToFiles = Parser.ParseBoolean(GetParameter("splitToFiles", "false"), "splitToFiles");
            bool zipContents = Parser.ParseBoolean(GetParameter("zipContents", "false"), "zipContents");
            bool includeProperties = Parser.ParseBoolean(GetParameter("includeProperties", "true"), "includeProperties");
            bool includeDisplayProperties = Parser.ParseBoolean(GetParameter("includeDisplayProperties", "true"), "includeDisplayProperties");
            bool includeWorkflowStates = Parser.ParseBoolean(GetParameter("includeWorkflowStates", "true"), "includeWorkflowStates");
            bool includeComments = Parser.ParseBoolean(GetParameter("includeComments", "true"), "includeComments");
            bool includePermissions = Parser.ParseBoolean(GetParameter("includePermissions", "true"), "includePermissions");
            int maxViewLevel = Parser.ParseInteger(GetParameter("maxViewLevel", "-1"), "maxViewLevel");

            // Make sure we send the data any time.
            HttpContext.Response.Buffer = false;

            // Open the output stream.
            ZipOutputStream outputStream = null;
            // Either container flag switches the response to a zip archive. The StreamWriter then
            // writes into the zip stream, so JSON text lands in whichever entry was opened last.
            StreamWriter writer = null;
            if (zipContents || splitToFiles)
            {
                HttpContext.Response.ContentType = "application/x-zip-compressed";
                outputStream = new ZipOutputStream(HttpContext.Response.OutputStream);
                writer = new StreamWriter(outputStream);
            }
            else
            {
                HttpContext.Response.ContentType = "application/json";
                writer = new StreamWriter(HttpContext.Response.OutputStream);
            }

            // Open JSON stream.
            using (JsonTextWriter jsonWriter = new JsonTextWriter(writer))
            {
                // This one serializer is used for every part of the output, so all parts share the
                // same null and default handling.
                JsonSerializer serializer = RestHandlerFactory.GetJsonSerializer();
                // Ignore null and default values to reduce the JSON size.
                serializer.NullValueHandling = NullValueHandling.Ignore;
                serializer.DefaultValueHandling = DefaultValueHandling.Ignore;

                // Get the folder content item for the folder
                Mfs.FolderContentItem folderFolderContentItem = GetFolderContentItem(path);

                // A path that resolves to nothing fails with NotFoundException before any JSON is
                // written, although the content type has already been set.
                if (folderFolderContentItem == null)
                {
                    throw new NotFoundException();
                }

                // There are three layouts. splitToFiles puts each part in its own zip entry as a
                // separate JSON value. zipContents alone puts one JSON object in a single
                // Contents.json entry. With neither flag that object goes straight to the
                // response.
                if (splitToFiles)
                {
                    outputStream.PutNextEntry("FolderContentItem.json");
                }
                else
                {
                    if (zipContents)
                    {
                        outputStream.PutNextEntry("Contents.json");
                    }
                    jsonWriter.WriteStartObject();

                    // The view itself.
                    jsonWriter.WritePropertyName("FolderContentItem");
                }

                // The item for the path itself is written first and flushed, so its text reaches
                // the current entry or the client before a new entry is opened.
                serializer.Serialize(jsonWriter, folderFolderContentItem);
                jsonWriter.Flush();

                // The recursive walk fills this list with each distinct object version found
                // anywhere in the tree, and every per-object section written later iterates over
                // it.
                List<Mfs.ObjVer> objVerList = new List<Mfs.ObjVer>();


                // Recursively write views
                if (splitToFiles)
                {
                    outputStream.PutNextEntry("FolderContentItems.json");
                }
                else
                {
                    jsonWriter.WritePropertyName("FolderContentItems");
                }
                // The walk writes one FolderContentItems value per visited folder into this single
                // array, each parent before its children.
                jsonWriter.WriteStartArray();
                GetViewContents(path, objVerList, jsonWriter, serializer, 0, maxViewLevel);
                jsonWriter.WriteEndArray();
                jsonWriter.Flush();

                // Write object additional information.
                if (includeProperties || includeDisplayProperties || includeWorkflowStates || includeComments)
                {
                    // Gets the object handler for the current request, which supplies per-object
                    // data either in bulk or one object at a time.
                    ObjectHandler objectHandler = RestHandler.Acquire<ObjectHandler>(HttpContext);

                    if (splitToFiles)
                    {
                        outputStream.PutNextEntry("ObjVers.json");
                    }
                    else
                    {
                        jsonWriter.WritePropertyName("ObjVers");
                    }
                    // ObjVers is written before the detail sections. Each section that loops over
                    // objVerList below writes one entry per element, in the same order.
                    serializer.Serialize(jsonWriter, objVerList.ToArray());
                    jsonWriter.Flush();

                    // Note that all of the below handling calls GC.Collect manually.
                    // Without GC.Collect .NET would perform GC at some point, and raport high memory usage, which is not what we are interested in.
                    // After performing GC.Collect memory usage gets back to normal.

                    // Properties
                    if (includeProperties)
                    {
                        // Properties for all collected versions are fetched in one call; the
                        // second argument, false here and true in the display properties section,
                        // is the only difference between the two calls.
                        Mfs.PropertyValue[][] propVals = objectHandler.GetPropertiesOfMultipleObjects(objVerList.ToArray(), false);
                        if (splitToFiles)
                        {
                            outputStream.PutNextEntry("Properties.json");
                        }
                        else
                        {
                            jsonWriter.WritePropertyName("Properties");
                        }
                        serializer.Serialize(jsonWriter, propVals);
                        jsonWriter.Flush();
                        GC.Collect();
                    }

                    // Display properties
                    if (includeDisplayProperties)
                    {
                        Mfs.PropertyValue[][] displayPropVals = objectHandler.GetPropertiesOfMultipleObjects(objVerList.ToArray(), true);
                        if (splitToFiles)
                        {
                            outputStream.PutNextEntry("DisplayProperties.json");
                        }
                        else
                        {
                            jsonWriter.WritePropertyName("DisplayProperties");
                        }
                        serializer.Serialize(jsonWriter, displayPropVals);
                        jsonWriter.Flush();
                        GC.Collect();
                    }

                    // Object permissions
                    if (includePermissions)
                    {
                        if (splitToFiles)
                        {
                            outputStream.PutNextEntry("ObjectPermissions.json");
                        }
                        else
                        {
                            jsonWriter.WritePropertyName("ObjectPermissions");
                        }
                        jsonWriter.WriteStartArray();
                        foreach (Mfs.ObjVer objVer in objVerList)
                        {
                            // Permissions are fetched, serialized and flushed one object at a
                            // time, so each entry is streamed as soon as it is ready instead of
                            // being held for the whole list.
                            serializer.Serialize(jsonWriter, objectHandler.GetEffectivePermissions(objVer.toMFType()));
                            jsonWriter.Flush();
                        }
                        jsonWriter.WriteEndArray();
                        jsonWriter.Flush();
                        GC.Collect();
                    }

                    // Workflow states
                    if (includeWorkflowStates)
                    {
                        if (splitToFiles)
                        {
                            outputStream.PutNextEntry("ObjectWorkflowStates.json");
                        }
                        else
                        {
                            jsonWriter.WritePropertyName("ObjectWorkflowStates");
                        }
                        jsonWriter.WriteStartArray();
                        foreach (Mfs.ObjVer objVer in objVerList)
                        {
                            // Workflow state entries follow the same per-object streaming pattern,
                            // one array element per collected ObjVer.
                            serializer.Serialize(jsonWriter, objectHandler.GetWorkflowState(objVer.toMFType()));
                            jsonWriter.Flush();
                        }
                        jsonWriter.WriteEndArray();
                        jsonWriter.Flush();
                        GC.Collect();
                    }

                    // Version comments
                    if (includeComments)
                    {
                        if (splitToFiles)
                        {
                            outputStream.PutNextEntry("VersionComments.json");
                        }
                        else
                        {
                            jsonWriter.WritePropertyName("VersionComments");
                        }
                        jsonWriter.WriteStartArray();
                        foreach (Mfs.ObjVer objVer in objVerList)
                        {
                            // Version comment history is written per object like the two sections
                            // above. This array ends without its own flush or GC.Collect; the
                            // flush after the JSON is closed covers it.
                            serializer.Serialize(jsonWriter, objectHandler.GetVersionCommentHistory(objVer.toMFType()));
                            jsonWriter.Flush();
                        }
                        jsonWriter.WriteEndArray();
                    }
                }

                // Close the JSON
                if (!splitToFiles)
                {
                    jsonWriter.WriteEndObject();
                }

                jsonWriter.Flush();
                objVerList = null;

                // When the using block ends, the JSON writer is disposed, which by default also
                // closes the StreamWriter and the stream beneath it. For zip output, this closing
                // is what completes the archive.
                GC.Collect();
            }
        }

        /// <summary>
        /// Method returning folder content item belonging to given path.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public Mfs.FolderContentItem GetFolderContentItem(string path)
        {

            // Splits the path at its last slash into the parent folder path and the final segment.
            // For example, "V5/V7" gives parent "V5" and segment "V7", while "V5" alone has no
            // slash and gives an empty parent, so the root is listed.
            string itemParentPath = String.Empty;
            int index = path.LastIndexOf("/");
            // A slash at position 0 is not taken as a split point, so "/V5" leaves the parent
            // empty and the leading slash is stripped from the segment below.
            if (index > 0)
            {
                itemParentPath = path.Substring(0, index);
            }
            string itemPath = path.Substring(itemParentPath.Length);
            if (itemPath.StartsWith("/"))
            {
                itemPath = itemPath.Substring(1);
            }

            // Lists the parent with hidden views kept and rebuilds each child's segment name from
            // its item type, to compare against the requested segment.
            foreach (Mfs.FolderContentItem fci in GetViewItems(itemParentPath, false).Items)
            {
                string itemName = ""; ;
                if (fci.FolderContentItemType == MFilesAPI.MFFolderContentItemType.MFFolderContentItemTypeViewFolder)
                {
                    itemName = "V" + fci.View.ID;
                }
                else if (fci.FolderContentItemType == MFilesAPI.MFFolderContentItemType.MFFolderContentItemTypePropertyFolder)
                {
                    // A property folder is named by the character DataTypeCharMapping gives for
                    // its data type, followed by its serialized value.
                    itemName = DataTypeCharMapping.GetDataType(fci.PropertyFolder.DataType) + fci.PropertyFolder.SerializedValue;
                }
                else if (fci.FolderContentItemType == MFilesAPI.MFFolderContentItemType.MFFolderContentItemTypeTraditionalFolder)
                {
                    itemName = "Y" + fci.TraditionalFolder.Item;
                }
                else if (fci.FolderContentItemType == MFilesAPI.MFFolderContentItemType.MFFolderContentItemTypeExternalView)
                {
                    // External views are named from the raw repository name and ID. The requested
                    // segment is URL-decoded before comparing, so an escaped segment matches the
                    // unescaped name.
                    itemName = "U" + fci.ExternalView.ExternalRepositoryName + ":" + fci.ExternalView.ID;
                }
                else
                {
                    // Object versions and any other item types never match a segment.
                    continue;
                }
                // Matching is case-insensitive under the invariant culture, and the first matching
                // item in listing order is returned.
                if (HttpUtility.UrlDecode(itemPath).Equals(itemName, StringComparison.InvariantCultureIgnoreCase))
                {
                    return fci;
                }
                if (fci.FolderContentItemType == MFilesAPI.MFFolderContentItemType.MFFolderContentItemTypeViewFolder)
                {
                    // An overlapping view can also be reached through the property folder it
                    // overlaps. In that case a new property folder item built from the overlapped
                    // folder is returned instead of the view.
                    if (fci.View.ViewLocation != null && fci.View.ViewLocation.Overlapping)
                    {
                        itemName = DataTypeCharMapping.GetDataType(fci.View.ViewLocation.OverlappedFolder.DataType) + fci.View.ViewLocation.OverlappedFolderValue;
                        if (HttpUtility.UrlDecode(itemPath).Equals(itemName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            return new Mfs.FolderContentItem
                            {
                                FolderContentItemType = MFilesAPI.MFFolderContentItemType.MFFolderContentItemTypePropertyFolder,
                                PropertyFolder = fci.View.ViewLocation.OverlappedFolder
                            };
                        }
                    }
                }
            }
            // Null means no child of the parent carries the requested segment; GetViewContents
            // turns this into NotFoundException.
            return null;
        }
        /// <summary>
        /// Depth-first walk that writes each folder's listing into the open JSON array and collects
        /// object versions on the way; currentViewLevel is 0 for the requested path.
        /// </summary>
        private void GetViewContents(string path, List<Mfs.ObjVer> objVerList, JsonTextWriter writer, JsonSerializer serializer, int currentViewLevel, int maxViewLevel)
        {
            // A negative maxViewLevel turns the limit off. Otherwise levels 0 through maxViewLevel
            // are written: with maxViewLevel 1, the requested folder and its direct subfolders are
            // written, and calls at level 2 return at once.
            if (maxViewLevel >= 0 && currentViewLevel > maxViewLevel)
            {
                return;
            }

            // Get view items.
            Mfs.FolderContentItems viewItems = GetViewItems(path);
            // Each listing is serialized and flushed before descending, which puts parent listings
            // in the array ahead of their children.
            serializer.Serialize(writer, viewItems);
            writer.Flush();

            // Ensures a trailing separator so child segments can be appended directly.
            if (!path.EndsWith("/"))
            {
                path = path + "/";
            }

            foreach (Mfs.FolderContentItem item in viewItems.Items)
            {
                string newPath = path;

                // Subfolder segments are built the same way GetFolderContentItem names items, and
                // each ends in a slash so deeper levels can append to it.
                if (item.FolderContentItemType == MFilesAPI.MFFolderContentItemType.MFFolderContentItemTypeViewFolder)
                {
                    newPath = newPath + "V" + item.View.ID + "/";
                }
                else if (item.FolderContentItemType == MFilesAPI.MFFolderContentItemType.MFFolderContentItemTypePropertyFolder)
                {
                    newPath = newPath + DataTypeCharMapping.GetDataType(item.PropertyFolder.DataType) + item.PropertyFolder.SerializedValue + "/";
                }
                else if (item.FolderContentItemType == MFilesAPI.MFFolderContentItemType.MFFolderContentItemTypeTraditionalFolder)
                {
                    newPath = newPath + "Y" + item.TraditionalFolder.Item + "/";
                }
                else if (item.FolderContentItemType == MFilesAPI.MFFolderContentItemType.MFFolderContentItemTypeExternalView)
                {
                    // External repository names and IDs are escaped here, so a ':' or '/' inside
                    // them does not change the path structure.
                    newPath = newPath + "U" + Uri.EscapeDataString(item.ExternalView.ExternalRepositoryName) + ":" + Uri.EscapeDataString(item.ExternalView.ID) + "/";
                }
                else if (item.FolderContentItemType == MFilesAPI.MFFolderContentItemType.MFFolderContentItemTypeObjectVersion)
                {
                    // Avoid duplicate ObjVers.
                    if (objVerList.Any(contentItem => contentItem.ID == item.ObjectVersion.ObjVer.ID &&
                                                      contentItem.Type == item.ObjectVersion.ObjVer.Type &&
                                                      contentItem.Version == item.ObjectVersion.ObjVer.Version &&
                                                      contentItem.ExternalRepositoryName == item.ObjectVersion.ObjVer.ExternalRepositoryName &&
                                                      contentItem.ExternalRepositoryObjectID == item.ObjectVersion.ObjVer.ExternalRepositoryObjectID &&
                                                      contentItem.ExternalRepositoryObjectVersionID == item.ObjectVersion.ObjVer.ExternalRepositoryObjectVersionID))
                    {
                        continue;
                    }
                    // Object versions are leaves: they are recorded for the per-object sections
                    // and never recursed into. The duplicate test above compares all six identity
                    // fields, so the same version found in two folders is listed once, but two
                    // versions of one object are both kept.
                    objVerList.Add(item.ObjectVersion.ObjVer);
                    continue;
                }
                else
                {
                    // We should never end up here.
                    continue;
                }

                // Only folder-like items reach this call, which runs one level deeper than the
                // current one.
                GetViewContents(newPath, objVerList, writer, serializer, currentViewLevel + 1, maxViewLevel);
            }

            // Collect garbage to avoid too high memory usage.
            viewItems = null;
            GC.Collect();
        }

        /// <summary>
        /// Gets the level definition at the end of the provided folder path
        /// </summary>
        /// <param name="path">The folder path</param>
        /// <returns></returns>
        [RestMethod("/views/(path)/levelDefinition")]
        public Mfs.PrimitiveType<string> GetLevelDefinition(string path)
        {
            // Holds the session's RegistryLock object while the path is resolved. The copy info
            // out value is what gets returned, converted into the string wrapper.
            lock (LogicContext.Session["RegistryLock"])
            {
                var folderDefs = FolderDefConverter.ToFolderDefs(path);

                string viewModeInfo;
                MFilesAPI.ExpressionEx levelDefinition;
                string copyInfo = string.Empty;
                FolderDefConverter.ExtractViewParametersFromFolderPath(LogicContext, folderDefs, out viewModeInfo, out levelDefinition, out copyInfo);
                return copyInfo;
            }
        }

        /// <summary>
        /// Puts the view mode.
        /// </summary>
        [RestMethod("/viewsettings/(path)/viewmode", CaseSensitiveParameters = true, Method = "PUT")]
        public void PutViewMode(string viewSettingsID, int viewMode)
        {
            // The view mode is written under the user registry lock, which GetViewItems also takes
            // while unserializing view modes.
            int currentUserId = LogicContext.Vault.CurrentLoggedInUserID;
            lock (LogicContext.VaultUserRegistryLock)
            {
                Mfs.ViewModeInfo.SerializeViewMode(LogicContext, viewSettingsID, viewMode);
            }
        }

        /// <summary>
        /// Sets the MetadataCardAtTheRightPane property.
        /// </summary>
        [RestMethod("/viewsettings/(path)/metadataRightPane", CaseSensitiveParameters = true, Method = "PUT")]
        public void MetadataRightPane(string viewSettingsID, int metadataRightPane)
        {
            // Same locking pattern as PutViewMode, storing the metadata card placement value under
            // the given settings ID.
            int currentUserId = LogicContext.Vault.CurrentLoggedInUserID;
            lock (LogicContext.VaultUserRegistryLock)
            {
                Mfs.ViewModeInfo.SerializeMetadataAtRightPane(LogicContext, viewSettingsID, metadataRightPane);
            }
        }

        /// <summary>
        /// Puts the objects per group limit per page property
        /// </summary>
        /// <param name="viewSettingsID">The view settings identifier</param>
        /// <param name="groupLimit">string of group limit property</param>
        [RestMethod("/viewsettings/(path)/objectsPerGroup", CaseSensitiveParameters = true, Method = "PUT")]
        public void PutObjectsPerGroupLimit(string viewSettingsID, string groupLimit)
        {
            // The group limit is stored as the string received; SerializeGroupLimit handles any
            // conversion.
            int currentUserId = LogicContext.Vault.CurrentLoggedInUserID;
            lock (LogicContext.VaultUserRegistryLock)
            {
                Mfs.ViewModeInfo.SerializeGroupLimit(LogicContext, viewSettingsID, groupLimit);
            }
        }

        /// <summary>
        /// Serializes the serializes the GroupingInfo
        /// </summary>
        /// <param name="groupInfoSettingsID">Settings ID</param>
        /// <param name="groupInfo">The grouping info</param>
        [RestMethod("/viewsettings/(*viewSettingsID)/groupinfo", CaseSensitiveParameters = true, Method = "PUT")]
        public void PutGroupInfo(string groupInfoSettingsID, Mfs.GroupingInfo groupInfo)
        {
            // The grouping info is stored under the given settings ID while the user registry lock
            // is held.
            int currentUserId = LogicContext.Vault.CurrentLoggedInUserID;
            lock (LogicContext.VaultUserRegistryLock)
            {
                Mfs.ViewModeInfo.SerializeGroupInfo(LogicContext, groupInfoSettingsID, groupInfo);
            }
        }

        /// <summary>
        /// Reads the stored go-to items while holding the session RegistryLock object, the same
        /// lock used by getFolderContentItems and GetLevelDefinition.
        /// </summary>
        [RestMethod("/views/taskpanegotoitems", CaseSensitiveParameters = true)]
        public Mfs.TaskPaneGoToItem[] GetTaskPaneGoToItems()
        {
            lock (LogicContext.Session["RegistryLock"])
            {
                return Mfs.TaskPaneGoToItem.UnseserializeItems(LogicContext);
            }
        }

        /// <summary>
        /// The PUT variant looks up items for the posted GUID value without taking any lock; guid
        /// must not be null, because its Value is read directly.
        /// </summary>
        [RestMethod("/views/taskpanegotoitems", Method = "PUT", CaseSensitiveParameters = true)]
        public Mfs.TaskPaneGoToItem[] GetTaskPaneGoToItems(Mfs.PrimitiveType<string> guid)
        {
            return Mfs.TaskPaneGoToItem.GetGoToItems(LogicContext, guid.Value);
        }

        /// <summary>
        /// Gets the getactiveview
        /// </summary>
        [RestMethod("/views/getactiveview")]
        public Object GetActiveView()
        {
            // Returns the unserialized search infos for the current context without taking any
            // lock.
            return Mfs.View.UnserializeSearchInfos(LogicContext);
        }

        /// <summary>
        /// Gets the view or the external view with the given identifier.
        /// </summary>
        /// <param name="viewID">The view identifier</param>
        [RestMethod("/views/(viewid)/getview")]
        public WebAccess.Union<WebAccess.View, WebAccess.ExternalView> GetView(string viewID)
        {
            // The identifier picks the folder type. A leading 'u' or 'U' marks an external view
            // written as repository:ID; any other text must be an integer view ID.
            var folderID = new MFilesAPI.FolderID();
            if (viewID.StartsWith("u", StringComparison.InvariantCultureIgnoreCase))
            {
                // Splitting on ':' happens before URL-decoding, so a ':' escaped as %3A inside the
                // repository name does not split it. For example, "Urepo:42" gives repository
                // "repo" and ID "42". Text without ':' yields one part, so reading temp[1] throws
                // IndexOutOfRangeException.
                var temp = viewID.Substring(1).Split(':');
                var externalViewId = new MFilesAPI.ExternalViewID();
                externalViewId.ExternalRepositoryName = HttpUtility.UrlDecode(temp[0]);
                externalViewId.ID = HttpUtility.UrlDecode(temp[1]);

                folderID.FolderType = MFilesAPI.MFFolderDefType.MFFolderDefTypeExternalView;
                folderID.ExternalViewID = externalViewId;

                // The folder is fetched through GetFolder, and only its ExternalView part is
                // wrapped, in the second slot of the union.
                return new WebAccess.Union<WebAccess.View, WebAccess.ExternalView>(new WebAccess.ExternalView(LogicContext.Vault.ViewOperations.GetFolder(folderID).ExternalView));
            }

            folderID.FolderType = MFilesAPI.MFFolderDefType.MFFolderDefTypeViewFolder;
            folderID.ViewID = Convert.ToInt32(viewID);

            // Regular views fill the first slot of the union, after the ID passes Convert.ToInt32.
            return new WebAccess.Union<WebAccess.View, WebAccess.ExternalView>(new WebAccess.View(LogicContext.Vault.ViewOperations.GetFolder(folderID).View));
        }

        /// <summary>
        /// Variant of the listing used by GetFavorites and GetRecentlyAccessed. It runs entirely
        /// under the session RegistryLock, does not rewrite the path, and always passes true for
        /// removing hidden views.
        /// </summary>
        protected Mfs.FolderContentItems getFolderContentItems(string path)
        {
            lock (LogicContext.Session["RegistryLock"])
            {
                var folderDefs = FolderDefConverter.ToFolderDefs(path);

                int limit = Parser.ParseInteger(GetParameter("limit", "200"), "limit");
                int currPageNo = Parser.ParseInteger(GetParameter("currentPageNumber", "0"), "currentPageNumber");
                // Unlike GetViewItems, maximumRows defaults to the limit value, so without query
                // parameters maxRows is 200.
                int maxRows = Parser.ParseInteger(GetParameter("maximumRows", limit.ToString()), "maximumRows");

                string viewModeInfo;
                MFilesAPI.ExpressionEx levelDefinition;
                string copyInfo = string.Empty;
                FolderDefConverter.ExtractViewParametersFromFolderPath(LogicContext, folderDefs, out viewModeInfo, out levelDefinition, out copyInfo);
                // The view mode is unserialized here without the user registry lock; only the
                // session RegistryLock is held.
                var viewMode = WebAccess.ViewModeInfo.UnserializeViewMode(LogicContext, viewModeInfo);

                path = "/" + path;
                bool enableCaching = false;
                MFilesAPI.FolderContentItems folderContentItems = null;
                // The UI state is always looked up by path, with no base-root case, since both
                // callers pass a fixed view path.
                WebAccess.FolderUIState folderUIState = new WebAccess.FolderUIState(PRIVITOR.Utils.FolderUIStateProvider.GetUIState(
                    new Mfs.Input.FolderInfo(
                        path, false), false, LogicContext));

                if (LogicContext.Options.IsMobileApp == false)
                {
                    folderContentItems = LogicContext.Vault.ViewOperations.GetFolderContents(folderDefs);
                }
                else
                {
                    // Same mobile cache check as in GetViewItems, keyed by the slashed path.
                    if (LogicContext.SessionMaintainer[path] == null)
                    {
                        folderContentItems = LogicContext.Vault.ViewOperations.GetFolderContents(folderDefs);
                        enableCaching = false;
                    }
                    else
                    {
                        folderContentItems = null;
                        enableCaching = true;
                    }
                }

                if (path == "/V14" || enableCaching)
                {
                    return new WebAccess.FolderContentItems(LogicContext, folderContentItems,
                                                       levelDefinition, path,
                                                       viewModeInfo, copyInfo, currPageNo, maxRows, viewMode, enableCaching, folderUIState, true, APIFolderDefsToStructFolderDef(folderDefs));
                }
                else
                {
                    // The non-paged branch passes a null folder def list instead of converting the
                    // parsed definitions.
                    return new WebAccess.FolderContentItems(LogicContext, folderContentItems,
                                                          levelDefinition, path,
                                                          viewModeInfo, viewMode, limit, copyInfo, folderUIState, true, false, (List<Mfs.FolderDef>)null, false);
                }
            }
        }

        #endregion
        #region Favorites and Recently Accessed
        [RestMethod("/favorites", Method = "GET")]
        public Mfs.ObjectVersion[] GetFavorites()
        {
            var resultObjectList = new List<Mfs.ObjectVersion>();
            // Collects the ObjectVersion of every item in the "V15" listing, copying the field
            // as-is whatever the item type.
            var favourites = getFolderContentItems("V15");
            for (int i = 0, n = favourites.Items.Length; i < n; i++)
            {
                Mfs.ObjectVersion objVersion = favourites.Items[i].ObjectVersion;
                resultObjectList.Add(objVersion);
            }
            return resultObjectList.ToArray();
        }

        [RestMethod("/favorites", Method = "POST")]
        public Mfs.ExtendedObjectVersion AddToFavorites(Mfs.ObjID objectID)
        {
            // Adds the favorite and returns the resulting object version, with the include query
            // parameter choosing which extra data is filled in from the server; include defaults
            // to empty.
            return Mfs.ExtendedObjectVersion.CreateAndFillMissingExtensionsFromServer(
                    LogicContext.Vault.ObjectOperations.AddFavorite(objectID.toMFType()), GetParameter("include", ""), LogicContext);
        }

        [RestMethod("/favorites/(type)/(objectid)", Method = "DELETE")]
        public void DeleteFavorites(string typeID, string objectID)
        {
            // Resolves the type and object text at the "latest" version to an ObjVer, whose ObjID
            // is what gets removed from favorites.
            MFilesAPI.ObjVer objVer = Parser.GetObjVer(typeID, objectID, "latest");
            LogicContext.Vault.ObjectOperations.RemoveFavorite(objVer.ObjID);
        }

        [RestMethod("/favorites/(type)/(objectid)", Method = "GET")]
        public WebAccess.ObjectVersion GetFromFavorites(string typeID, string objectID)
        {
            MFilesAPI.ObjVer objVer = Parser.GetObjVer(typeID, objectID, "latest");
            // Reads the latest version's object info for the given type and ID and wraps it for
            // the response.
            return new WebAccess.ObjectVersion(LogicContext.Vault.ObjectOperations.GetObjectInfo(objVer, true, false));
        }

        [RestMethod("/pinboard/items", Method = "GET")]
        public Mfs.FolderContentItems GetPinboardItems()
        {
            // Pinboard entries live in the favorite-view named value storage under this key; each
            // stored name is an entry ID, and its value is the serialized entry.
            string pinboardItemKey = "M-Files.Users.Pinboard.Items";
            MFilesAPI.NamedValues nvsData = LogicContext.Vault.NamedValueStorageOperations.GetNamedValues(MFilesAPI.MFNamedValueType.MFNamedValueTypeFavoriteView, pinboardItemKey);
            List<Mfs.PinboardItem> pinboardItems = new List<Mfs.PinboardItem>();
            foreach (string name in nvsData.Names)
            {
                Mfs.PinboardItem pinboardItem = new Mfs.PinboardItem();
                pinboardItem.DeserializeNVSData(nvsData.get_Value(name).ToString());
                pinboardItem.ID = name;
                try
                {
                    // Errors while filling folder content data are swallowed, so an entry whose
                    // target cannot be read still appears with only its stored data.
                    pinboardItem.FetchFolderContentItemData(HttpContext, LogicContext);
                }
                catch (Exception)
                { }
                pinboardItems.Add(pinboardItem);
            }
            // The result wraps the pinboard items in the order their names were enumerated.
            return new Mfs.FolderContentItems(pinboardItems);
        }

        [RestMethod("/pinboard/items/(:id)", Method = "GET")]
        public Mfs.PinboardItem GetPinboardItem(string pinboardItemID)
        {
            string pinboardItemKey = "M-Files.Users.Pinboard.Items";
            MFilesAPI.NamedValues nvsData = LogicContext.Vault.NamedValueStorageOperations.GetNamedValues(MFilesAPI.MFNamedValueType.MFNamedValueTypeFavoriteView, pinboardItemKey);
            Mfs.PinboardItem pinboardItem = null;
            // An unknown ID returns null rather than throwing; content fetch errors are ignored
            // here as in GetPinboardItems.
            if (nvsData.Contains(pinboardItemID))
            {
                pinboardItem = new Mfs.PinboardItem();
                pinboardItem.DeserializeNVSData(nvsData.get_Value(pinboardItemID).ToString());
                pinboardItem.ID = pinboardItemID;
                try
                {
                    pinboardItem.FetchFolderContentItemData(HttpContext, LogicContext);
                }
                catch (Exception)
                { }
            }
            return pinboardItem;
        }

        [RestMethod("/pinboard/items", Method = "POST")]
        public Mfs.PinboardItem AddPinboardItem(Mfs.Input.PinboardUpdateInfo updateInfo)
        {
            // A missing body, or an item type left as unknown, is rejected with ArgumentException.
            if (updateInfo == null)
            {
                throw new ArgumentException();
            }
            Mfs.PinboardItem item = null;
            if (updateInfo.FolderContentItemType == MFilesAPI.MFFolderContentItemType.MFFolderContentItemTypeObjectVersion)
            {
                // A non-zero ID marks a vault object. Its latest version is resolved and read with
                // GetObjectInfo, so a failure to read the object ends the call before any named
                // value is written.
                if (updateInfo.ObjVer.ID != 0)
                {
                    var objVer = Parser.GetObjVer(updateInfo.ObjVer.Type.ToString(), updateInfo.ObjVer.ID.ToString(), "latest", true);
                    LogicContext.Vault.ObjectOperations.GetObjectInfo(objVer, true, false);
                    item = new Mfs.PinboardItem(updateInfo.DisplayName, Mfs.PinboardItemType.PinboardItemTypeObjectVersion, objVer.ToJSON());
                }
                else
                {
                    // ID 0 is read as an external object. The ID text is built as "U" plus the
                    // escaped repository name, ':' and the escaped external object ID, the same
                    // shape as external path segments. The entry title comes from the object's
                    // info rather than from DisplayName.
                    string externalObjVerString = "U" + Uri.EscapeDataString(updateInfo.ObjVer.ExternalRepositoryName) + ':' + Uri.EscapeDataString(updateInfo.ObjVer.ExternalRepositoryObjectID);
                    var externalObjVer = Parser.GetObjVer(updateInfo.ObjVer.Type.ToString(), externalObjVerString, "latest", true);
                    item = new Mfs.PinboardItem(LogicContext.Vault.ObjectOperations.GetObjectInfo(externalObjVer, true, false).Title, Mfs.PinboardItemType.PinboardItemTypeUnmanagedObjectVersion, externalObjVer.ToJSON());
                }
            }
            else if (updateInfo.FolderContentItemType != MFilesAPI.MFFolderContentItemType.MFFolderContentItemTypeUnknown)
            {
                // Folder entries are built from the posted folder path; an empty definition list
                // leaves item null.
                MFilesAPI.FolderDefs viewDefination = FolderDefConverter.ToFolderDefs(updateInfo.FolderPath);

                if (viewDefination.Count > 0)
                {
                    // The definitions are serialized to JSON against a fixed server version
                    // string.
                    MFilesAPI.MFilesVersion mfServerVersion = Helper.CreateMFilesVersionFromString("12.0.5956.0");
                    item = new Mfs.PinboardItem(updateInfo.DisplayName, Mfs.PinboardItemType.PinboardItemTypeFolder, viewDefination.ToJSON(mfServerVersion));
                }
            }
            else
            {
                throw new ArgumentException();
            }

            string key = "M-Files.Users.Pinboard.Items";
            // Each new entry gets a fresh GUID as its name, so pinning the same target twice
            // creates two entries.
            string id = System.Guid.NewGuid().ToString();
            MFilesAPI.NamedValues namedValues = new MFilesAPI.NamedValues();
            namedValues.set_Value(id, item.SerializeNVSData());
            LogicContext.Vault.NamedValueStorageOperations.SetNamedValues(MFilesAPI.MFNamedValueType.MFNamedValueTypeFavoriteView, key, namedValues);
            // Reads the entry back by its new ID, so the response carries the fetched folder
            // content data and not just what was posted.
            return GetPinboardItem(id);
        }

        [RestMethod("/pinboard/items/(:id)", Method = "DELETE")]
        public void DeletePinboardItem(string pinboardItemID)
        {
            string pinboardItemKey = "M-Files.Users.Pinboard.Items";
            // The removal list holds just the one ID, inserted at index 0.
            MFilesAPI.Strings idsToRemove = new MFilesAPI.Strings();
            idsToRemove.Add(0, pinboardItemID);
            LogicContext.Vault.NamedValueStorageOperations.RemoveNamedValues(MFilesAPI.MFNamedValueType.MFNamedValueTypeFavoriteView, pinboardItemKey, idsToRemove);
        }

        [RestMethod("/recentlyaccessedbyme", Method = "GET")]
        public Mfs.ObjectVersion[] GetRecentlyAccessed()
        {
            var resultObjectList = new List<Mfs.ObjectVersion>();
            // Same shape as GetFavorites but over the "V14" listing, which getFolderContentItems
            // sends to its paged constructor.
            var recientItems = getFolderContentItems("V14");
            for (int i = 0, n = recientItems.Items.Length; i < n; i++)
            {
                Mfs.ObjectVersion objVersion = recientItems.Items[i].ObjectVersion;
                resultObjectList.Add(objVersion);
            }

            return resultObjectList.ToArray();
        }

        [RestMethod("/recentlyaccessedbyme", Method = "POST")]
        public Mfs.ExtendedObjectVersion NotifyRecentAccess(Mfs.ObjID objectID)
        {
            // Tells the vault about the access and returns the object version the call yields,
            // extended according to the include parameter.
            return Mfs.ExtendedObjectVersion.CreateAndFillMissingExtensionsFromServer(
                                    LogicContext.Vault.ObjectOperations.NotifyObjectAccess(objectID.toMFType()), GetParameter("include", ""), LogicContext);
        }
        #endregion
        /// <summary>
        /// To save the search info view infos
        /// </summary>
        [RestMethod("/views/saveactiveview", CaseSensitiveParameters = true, Method = "PUT")]
        public Mfs.PrimitiveType<bool> SaveSearchState(Mfs.View viewInfo)
        {
            // Always reports true; a failure shows up only as an exception from SerializeViewInfo.
            Mfs.View.SerializeViewInfo(LogicContext, viewInfo);
            return true;
        }

        /// <summary>
        /// Checks if path is valid.
        /// </summary>
        /// <param name="path"></param>
        [RestMethod("/views/(*path)/checkpathexistence", CaseSensitiveParameters = true, Deprecated = true)]
        public Mfs.PrimitiveType<bool> CheckPathExistence(string path)
        {
            // The literal "root" is mapped to the empty path before parsing.
            if (path == "root")
            {
                path = "";
            }
            MFilesAPI.FolderDefs folderDefs = FolderDefConverter.ToFolderDefs(path);
            bool result = true;
            // Existence is tested by attempting a listing: any exception, not only an invalid
            // path, yields false.
            try
            {
                LogicContext.Vault.ViewOperations.GetFolderContents(folderDefs);
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Checks if view(Can't be Traditional folder) is valid by using vault GUID and ID of object
        /// </summary>
        /// <param name="vaultViewInfo"></param>
        [RestMethod("/views/checkviewexistence", Method = "PUT", CaseSensitiveParameters = true)]
        public Mfs.PrimitiveType<bool> CheckViewExistence(Mfs.VaultViewInfo vaultViewInfo)
        {
            MFilesAPI.View viewObj = null;
            MFilesAPI.Vault vaultObj = null;
            string vaultId = vaultViewInfo.VaultID;
            string viewId = vaultViewInfo.ViewID;
            bool LogOut = false;
            try
            {
                // "current" means the session's own vault. Any other value is taken as a vault
                // GUID and opened through the connection, and LogOut is set so that vault is
                // logged out afterwards.
                if (vaultId == "current")
                {
                    vaultId = LogicContext.Vault.GetGUID();
                    vaultObj = LogicContext.Vault;
                }
                else
                {
                    vaultObj = LogicContext.Connection.GetVault(vaultId);
                    LogOut = true;
                }
                viewObj = vaultObj.ViewOperations.GetView(Convert.ToInt32(viewId));
            }
            catch (Exception ex)
            {
                // An exception whose message carries this code is rethrown. All others, including
                // a non-numeric view ID, leave viewObj null and the result false.
                if (ex.Message.Contains("(0x8004001B)"))
                {
                    throw ex;
                }
                viewObj = null;
            }
            finally
            {
                // Logout runs in finally, so a separately opened vault is released whether the
                // view lookup worked or not. If GetVault itself threw, LogOut is still false and
                // nothing is logged out.
                if (LogOut)
                {
                    vaultObj.LogOutSilent();
                }
            }
            if (viewObj != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the common user interface state for folder.
        /// </summary>
        [RestMethod("/views/commonuistate", Method = "PUT", CaseSensitiveParameters = true)]
        public Mfs.FolderUIState GetCommonUIStateForFolder(Mfs.Input.FolderInfo folderInfo)
        {
            // Passes true where GetProgramUIStateForFolder passes false; otherwise the two methods
            // are the same.
            WebAccess.FolderUIState folderUIState = new WebAccess.FolderUIState(
                PRIVITOR.Utils.FolderUIStateProvider.GetUIState(folderInfo, true, LogicContext));
            return folderUIState;
        }

        /// <summary>
        /// Gets the program user interface state for folder.
        /// </summary>
        [RestMethod("/views/programuistate", Method = "PUT", CaseSensitiveParameters = true)]
        public Mfs.FolderUIState GetProgramUIStateForFolder(Mfs.Input.FolderInfo folderInfo)
        {
            WebAccess.FolderUIState folderUIState = new WebAccess.FolderUIState(
                PRIVITOR.Utils.FolderUIStateProvider.GetUIState(folderInfo, false, LogicContext));
            return folderUIState;
        }

        /// <summary>
        /// Resets the folder user interface state to common default.
        /// </summary>
        [RestMethod("/views/resettocommonuistate", Method = "PUT", CaseSensitiveParameters = true)]
        public Mfs.FolderUIState ResetFolderUIStateToCommonDefault(Mfs.Input.FolderInfo folderInfo)
        {
            // The two flags are passed in the opposite order from
            // ResetFolderUIStateToProgramDefault.
            Mfs.FolderUIState folderUIState = PRIVITOR.Utils.FolderUIStateProvider.ResetFolderUIState(folderInfo, false, true, LogicContext);
            return folderUIState;
        }

        /// <summary>
        /// Resets the folder user interface state to program default.
        /// </summary>
        [RestMethod("/views/resettoprogramuistate", Method = "PUT", CaseSensitiveParameters = true)]
        public WebAccess.FolderUIState ResetFolderUIStateToProgramDefault(Mfs.Input.FolderInfo folderInfo)
        {
            WebAccess.FolderUIState folderUIState = PRIVITOR.Utils.FolderUIStateProvider.ResetFolderUIState(folderInfo, true, false, LogicContext);
            return folderUIState;
        }

        [RestMethod("/views/saveuistate", Method = "PUT", CaseSensitiveParameters = true)]
        public Mfs.FolderUIState SaveFolderUIState(Mfs.Input.UIStateSaveInfo uiStateInfo)
        {
            // Starts from the state GetUIState returns for the folder with the true flag and
            // overlays the posted values before saving.
            MFilesAPI.FolderUIState folderUIState = PRIVITOR.Utils.FolderUIStateProvider.GetUIState(uiStateInfo.FolderInfo, true, LogicContext);
            PRIVITOR.Utils.FolderUIStateProvider.UpdateMFFolderUIState(folderUIState, uiStateInfo.UIState);
            if (uiStateInfo.FolderInfo.IsSpecialFolder)
            {

                // Special locations are saved by location type, and ordinary folders by their
                // parsed path plus the object-folder flag. Both calls pass the save-as-common and
                // reset-all-users choices through unchanged.
                LogicContext.Vault.ViewOperations.SaveFolderUIStateForSpecialLocation(uiStateInfo.SaveAsCommonSettings, uiStateInfo.ResetSettingsOfAllUsers, uiStateInfo.FolderInfo.LocationType, folderUIState);
            }
            else
            {
                MFilesAPI.FolderDefs viewEntryInformation = FolderDefConverter.ToFolderDefs(uiStateInfo.FolderInfo.Path);
                LogicContext.Vault.ViewOperations.SaveFolderUIStateForFolder(uiStateInfo.SaveAsCommonSettings, uiStateInfo.ResetSettingsOfAllUsers, viewEntryInformation, uiStateInfo.FolderInfo.IsObjectFolder, folderUIState);
            }
            // The state is read again after saving, so the response shows what the vault now
            // stores rather than the posted values.
            folderUIState = PRIVITOR.Utils.FolderUIStateProvider.GetUIState(uiStateInfo.FolderInfo, true, LogicContext);
            return new WebAccess.FolderUIState(folderUIState);
        }

        [RestMethod("/views/(*viewId)/(objectid)/(type)/(file)/(objectversion)/mfilesurl", Method = "POST")]
        public string MFilesURLForObjectOrFileOrView(string viewId, string objectId, string typeId, string fileId, string version, List<WebAccess.TypedValue> typedValues)
        {
            string urlValue = string.Empty;

            // A view ID of "0" selects the object or file URL, and typedValues are then ignored;
            // any other view ID leaves the type, object, file and version route values unused.
            if (viewId == "0")
            {
                urlValue = GetMFilesURLForObjectOrFile(typeId, objectId, fileId, version);
            }
            else
            {
                urlValue = GetMFilesURLForView(viewId, typedValues);
            }

            return urlValue;
        }

        /// <summary>
        /// Gets the Object type id for the ViewPath required to prefill properties.
        /// </summary>
        [RestMethod("/views/(path)/objectTypeIdForViewPath", CaseSensitiveParameters = true)]
        public Mfs.PrimitiveType<int> GetObjectTypeIdForViewPath(string viewPath)
        {
            // -100 is returned when the path is empty or no class property is found; it is also
            // the object type passed to GetPropertyValuesOfFolder.
            int objectType = -100;
            if (!string.IsNullOrEmpty(viewPath))
            {
                MFilesAPI.FolderDefs folderDefs = FolderDefConverter.ToFolderDefs(viewPath);

                // For a temporary search, the current request's search conditions are added at the
                // end of the parsed definitions as an extra search folder definition.
                if (String.Equals(viewPath, "_tempsearch", StringComparison.OrdinalIgnoreCase))
                {
                    MFilesAPI.FolderDef folderDef = new MFilesAPI.FolderDef();
                    MFilesAPI.SearchDef searchDef = new MFilesAPI.SearchDef();
                    // appendSearches is true when the path already produced definitions, and it is
                    // passed to the condition parser.
                    bool appendSearches = folderDefs.Count > 0;
                    MFilesAPI.SearchConditions oTempSearchConditions = RestHandler.Acquire<SearchHandler>(HttpContext.Current).ParseSearchConditions(appendSearches);
                    foreach (MFilesAPI.SearchCondition conditionElement in oTempSearchConditions)
                    {
                        // Each condition's data function is reset to no-op before the conditions
                        // are attached.
                        conditionElement.Expression.DataPropertyValueDataFunction = MFilesAPI.MFDataFunction.MFDataFunctionNoOp;
                    }
                    searchDef.Conditions = oTempSearchConditions;
                    folderDef.SetSearchDef(searchDef);
                    folderDefs.Add(-1, folderDef);
                }

                Mfs.PropertyValue[] viewProperties = Mfs.PropertyValue.ParseProperties(LogicContext.Vault.ViewOperations.GetPropertyValuesOfFolder(folderDefs, objectType));
                foreach (var viewProperty in viewProperties)
                {
                    // The first class property decides the answer: its lookup item is a class ID,
                    // and that class's object type is returned.
                    if (viewProperty.PropertyDef == (int)MFilesAPI.MFBuiltInPropertyDef.MFBuiltInPropertyDefClass)
                    {
                        objectType = LogicContext.Vault.ClassOperations.GetObjectClass(viewProperty.TypedValue.Lookup.Item).ObjectType;
                        break;
                    }
                }
            }

            return objectType;
        }

        /// <summary>
        /// Gets the View properties.
        /// </summary>
        [RestMethod("/views/(path)/(type)/viewProperties", CaseSensitiveParameters = true)]
        public Mfs.PropertyValue[] GetViewProperties(string viewPath, string objectType)
        {
            Mfs.PropertyValue[] viewProperties = null;
            int searchObjectTypeID = Parser.ParseInteger(objectType, "Object Type ID");
            // Properties are read only for a non-empty path and a non-negative object type ID; the
            // same temporary-search handling as in GetObjectTypeIdForViewPath applies.
            if (!string.IsNullOrEmpty(viewPath) && searchObjectTypeID >= 0)
            {
                MFilesAPI.FolderDefs folderDefs = FolderDefConverter.ToFolderDefs(viewPath);
                if (String.Equals(viewPath, "_tempsearch", StringComparison.OrdinalIgnoreCase))
                {
                    MFilesAPI.FolderDef folderDef = new MFilesAPI.FolderDef();
                    MFilesAPI.SearchDef searchDef = new MFilesAPI.SearchDef();
                    bool appendSearches = folderDefs.Count > 0;
                    MFilesAPI.SearchConditions oTempSearchConditions = RestHandler.Acquire<SearchHandler>(HttpContext.Current).ParseSearchConditions(appendSearches);
                    foreach (MFilesAPI.SearchCondition conditionElement in oTempSearchConditions)
                    {
                        conditionElement.Expression.DataPropertyValueDataFunction = MFilesAPI.MFDataFunction.MFDataFunctionNoOp;
                    }
                    searchDef.Conditions = oTempSearchConditions;
                    folderDef.SetSearchDef(searchDef);
                    folderDefs.Add(-1, folderDef);
                }
                viewProperties = Mfs.PropertyValue.ParseProperties(LogicContext.Vault.ViewOperations.GetPropertyValuesOfFolder(folderDefs, searchObjectTypeID));
            }
            // The raw folder properties are filtered and rewritten for use as prefill values for
            // the given object type.
            return updatePrefillViewProperties(viewProperties, searchObjectTypeID);
        }

        /// <summary>
        /// This method is responsible to update prefillview properties
        /// </summary>
        /// <param name="viewProperties"></param>
        /// <param name="objectTypeID"></param>
        /// <returns></returns>
        private Mfs.PropertyValue[] updatePrefillViewProperties(Mfs.PropertyValue[] viewProperties, int objectTypeID)
        {
            // Keeps only properties that carry a value and are not the object type's default
            // property. Non-lookup values are kept unchanged; lookup values are kept only if a
            // referenced item passes the checks below.
            List<Mfs.PropertyValue> updatedViewProperties = new List<Mfs.PropertyValue>();
            MFilesAPI.ObjType searchObjectType = LogicContext.Vault.ObjectTypeOperations.GetObjectType(objectTypeID);
            foreach (Mfs.PropertyValue propVal in viewProperties)
            {
                Mfs.TypedValue originalValue = propVal.TypedValue;
                bool isDirty = false;
                Mfs.ValueListItem valueListItem = null;
                bool isClass = false;
                if (searchObjectType.DefaultPropertyDef != propVal.PropertyDef && originalValue != null)
                {
                    if (originalValue.DataType == MFilesAPI.MFDataType.MFDatatypeLookup || originalValue.DataType == MFilesAPI.MFDataType.MFDatatypeMultiSelectLookup)
                    {
                        System.Collections.Generic.List<int> allowedClasses = new System.Collections.Generic.List<int>();
                        int valueListID = LogicContext.Vault.PropertyDefOperations.GetPropertyDef(propVal.PropertyDef).ValueList;
                        // The class property and property 36 are limited to classes of the object
                        // type. objectTypeID 9 is replaced by 0 before those classes are listed,
                        // and because the parameter itself changes, the replacement also holds for
                        // later properties in the loop.
                        if (propVal.PropertyDef == (int)MFilesAPI.MFBuiltInPropertyDef.MFBuiltInPropertyDefClass || propVal.PropertyDef == 36)
                        {
                            isClass = true;
                            if (objectTypeID == 9)
                            {
                                objectTypeID = 0;
                            }
                            foreach (MFilesAPI.ObjectClass searchObjectClas in LogicContext.Vault.ClassOperations.GetObjectClasses(objectTypeID))
                            {
                                allowedClasses.Add(searchObjectClas.ID);
                            }
                        }
                        // When the property's value list is the object type's owner type, the
                        // property is switched to the OwnerPropertyDef of that value list's object
                        // type. A multi-select value is narrowed to one lookup that takes the
                        // first entry.
                        if (searchObjectType.HasOwnerType && searchObjectType.OwnerType == valueListID)
                        {
                            MFilesAPI.ObjType valueListObjectType = LogicContext.Vault.ObjectTypeOperations.GetObjectType(valueListID);
                            propVal.PropertyDef = valueListObjectType.OwnerPropertyDef;
                            if (originalValue.DataType == MFilesAPI.MFDataType.MFDatatypeMultiSelectLookup)
                            {
                                originalValue.DataType = MFilesAPI.MFDataType.MFDatatypeLookup;
                                originalValue.Lookup = (originalValue.Lookups != null) ? originalValue.Lookups[0] : null;
                                originalValue.Lookups = null;
                            }
                        }

                        // A single lookup is kept if it is not a class value or if its class is
                        // allowed. The value list item is fetched to refresh the display name, and
                        // the lookup is marked visible.
                        if (originalValue.Lookup != null)
                        {
                            if (!isClass || allowedClasses.Contains(originalValue.Lookup.Item))
                            {
                                MFilesAPI.ObjID lookupObjectIdentity = new MFilesAPI.ObjIDClass();
                                lookupObjectIdentity.Type = valueListID;
                                lookupObjectIdentity.ID = originalValue.Lookup.Item;
                                lookupObjectIdentity.ExternalRepositoryName = originalValue.Lookup.ExternalRepositoryName;
                                lookupObjectIdentity.ExternalRepositoryObjectID = originalValue.Lookup.ExternalRepositoryObjectID;
                                valueListItem = new Mfs.ValueListItem(LogicContext.Vault.ValueListItemOperations.GetValueListItemByIDEx2(lookupObjectIdentity, true), LogicContext.Vault);
                                // Both the lookup and the typed value get the item name as their
                                // display value.
                                originalValue.Lookup.DisplayValue = originalValue.DisplayValue = valueListItem.Name;
                                originalValue.Lookup.Hidden = false;
                                isDirty = true;
                            }
                        }
                        else if (originalValue.Lookups != null)
                        {
                            List<Mfs.Lookup> newLookups = new List<Mfs.Lookup>();
                            // For multi-select values only allowed lookups are kept, each
                            // refreshed and unhidden; the typed value's DisplayValue ends up
                            // holding the name of the last kept lookup.
                            foreach (Mfs.Lookup lookupItem in originalValue.Lookups)
                            {
                                if (!isClass || allowedClasses.Contains(lookupItem.Item))
                                {
                                    MFilesAPI.ObjID lookupObjectIdentity = new MFilesAPI.ObjIDClass();
                                    lookupObjectIdentity.Type = valueListID;
                                    lookupObjectIdentity.ID = lookupItem.Item;
                                    lookupObjectIdentity.ExternalRepositoryName = lookupItem.ExternalRepositoryName;
                                    lookupObjectIdentity.ExternalRepositoryObjectID = lookupItem.ExternalRepositoryObjectID;
                                    valueListItem = new Mfs.ValueListItem(LogicContext.Vault.ValueListItemOperations.GetValueListItemByIDEx2(lookupObjectIdentity, true), LogicContext.Vault);
                                    lookupItem.DisplayValue = originalValue.DisplayValue = valueListItem.Name;
                                    lookupItem.Hidden = false;
                                    newLookups.Add(lookupItem);
                                }
                            }
                            // If no lookup survives, the property is left out; otherwise Lookups
                            // is replaced by the filtered array.
                            if (newLookups.Count > 0)
                            {
                                propVal.TypedValue.Lookups = newLookups.ToArray();
                                isDirty = true;
                            }
                        }
                    }
                    else
                    {
                        isDirty = true;
                    }
                }
                // Only rewritten or plain values are returned; a class value outside the allowed
                // classes leaves isDirty false and is dropped.
                if (isDirty)
                {
                    updatedViewProperties.Add(propVal);
                }
            }
            return updatedViewProperties.ToArray();
        }

        /// <summary>
        /// Get the M-Files URL for the view
        /// </summary>
        /// <param name="viewId"></param>
        /// <param name="typedValues"></param>
        /// <returns></returns>
        private string GetMFilesURLForView(string viewId, List<WebAccess.TypedValue> typedValues)
        {
            string urlValue = string.Empty;

            int validViewId = 0;
            // A numeric ID produces a view URL, "root" in any letter case produces the vault root
            // URL, and anything else throws ArgumentException.
            if (Int32.TryParse(viewId, out validViewId))
            {
                MFilesAPI.View viewAdmin = LogicContext.Vault.ViewOperations.GetView(validViewId);
                if (viewAdmin != null)
                {
                    MFilesAPI.TypedValues prefillProperties = null;
                    // Prefill values are built only when some are posted, added at indexes 0
                    // upward in list order; otherwise null is passed.
                    if (typedValues != null && typedValues.Count > 0)
                    {
                        prefillProperties = new MFilesAPI.TypedValues();
                        for (int index = 0; index < typedValues.Count; index++)
                        {
                            MFilesAPI.TypedValue propVal = new MFilesAPI.TypedValue();
                            propVal = typedValues[index].ToMFType();
                            prefillProperties.Add(index, propVal);
                        }
                    }

                    urlValue = LogicContext.Vault.ViewOperations.GetMFilesURLForView(validViewId, prefillProperties, true);
                }
            }
            else if (string.Equals(viewId, "root", StringComparison.OrdinalIgnoreCase))
            {
                urlValue = LogicContext.Vault.GetMFilesURLForVaultRoot();
            }
            else
            {
                throw new ArgumentException();
            }

            return urlValue;
        }

        /// <summary>
        /// Get the MFiles URL for object or file
        /// </summary>
        /// <param name="typeId"></param>
        /// <param name="objectId"></param>
        /// <param name="fileId"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        private string GetMFilesURLForObjectOrFile(string typeId, string objectId, string fileId, string version)
        {
            MFilesAPI.ObjVer objectVersion = null;

            // A leading slash on the version route value is removed, so "/3" and "3" name the same
            // version.
            if (!String.IsNullOrEmpty(version) && version.StartsWith("/"))
            {
                version = version.Substring(1);
            }

            // Empty, "latest" and "-1" all ask for the latest version and use the overload with
            // the extra true argument; other text goes to the overload that takes the version as
            // given.
            if (String.IsNullOrEmpty(version) || version == "latest" || version == "-1")
            {
                objectVersion = Parser.GetObjVer(typeId, objectId, version, true);
            }
            else
            {
                objectVersion = Parser.GetObjVer(typeId, objectId, version);
            }

            // The file is always taken at its latest version, whatever version of the object is
            // used.
            MFilesAPI.FileVer fileVersion = Parser.GetFileVer(fileId, "latest");

            // Whether the object version is specific is passed as the third URL argument; the URL
            // type is always Show.
            bool bCheckedOut = objectVersion.IsSpecific();
            return LogicContext.Vault.ObjectOperations.GetMFilesURLForObjectOrFileEx(objectVersion, fileVersion, bCheckedOut, MFilesAPI.MFilesURLType.MFilesURLTypeShow);
        }
    }
}
