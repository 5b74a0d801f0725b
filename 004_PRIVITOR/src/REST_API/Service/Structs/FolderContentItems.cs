/*
 * Builds the serializable listing response for a folder, a search, a list of object versions or
 * the pinboard. Each constructor fills Items through a FolderContentItem parser and sets the
 * paging flags, grouping level definition and UI state as far as its source allows. The folder
 * listing constructors also build breadcrumb entries through SetViewPathInfo, which walks the
 * request path segment by segment and asks the vault for each segment's display name. Path must be
 * assigned before SetViewPathInfo runs, because it tests the Path field while splitting its
 * argument.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web;
using MFilesAPI;
using PRIVITOR;
using PRIVITOR.Utils;
using System.Text.RegularExpressions;

namespace BriviNor.Structs
{
    [Serializable()]
    public class FolderContentItems
    {
        public string Path;
        [DefaultValue(false)]
        public bool MoreResults;
        /// <summary>
        /// Holds only the current page or capped subset, not necessarily the whole listing.
        /// </summary>
        public FolderContentItem[] Items;
        public string ViewSettingsID;
        [DefaultValue(false)]
        public bool IsMFDContents;
        [DefaultValue(false)]
        public bool IsGroupingEnabled;
        public string LevelDefinition;
        /// <summary>
        /// Set only by the paging and pinboard constructors; the other constructors leave it 0.
        /// </summary>
        public int TotalCount;
        public ViewModeInfo ViewModeInfo;
        /// <summary>
        /// Breadcrumb entries filled by SetViewPathInfo. It stays null when Path is "/", when view
        /// path info is skipped, and for the search, object version and pinboard constructors.
        /// </summary>
        public List<ViewPathInfo> viewPathInfos;
        public FolderUIState FolderUIState;
        public List<FolderDef> FolderDefs;

        /// <summary>
        /// Paging constructor. When fromCache is set, items may be null and the total is taken from
        /// the session entry the parser stored under path.
        /// </summary>
        public FolderContentItems(MivaLia.LogicContext logicContext, MFilesAPI.FolderContentItems items, ExpressionEx viewLevelExpression, string path, string viewSettingsID, string levelDefinition, int pageNumber, int maximumRows, ViewModeInfo viewModeInfo, bool fromCache,
            FolderUIState folderUIState, bool removeHiddenViews, List<FolderDef> folderDefs)
        {

            // Converts a 1-based page number into the 1-based index of the page's first row. Page
            // 3 with 20 rows gives 60 - 19 = 41. Page 0 gives a start below 1, so the parser
            // begins at the first entry.
            int startIndex = (pageNumber * maximumRows) - (maximumRows - 1);

            this.Items = FolderContentItem.ParseCollection(logicContext, items, viewLevelExpression, startIndex, maximumRows, path, fromCache, removeHiddenViews);
            this.MoreResults = false;
            this.Path = path;
            this.ViewSettingsID = viewSettingsID;
            this.IsMFDContents = false;
            // Grouping counts as enabled for any non-empty level definition; otherwise
            // LevelDefinition is set to an empty string rather than null.
            this.IsGroupingEnabled = (levelDefinition != null && levelDefinition.Length > 0);
            this.LevelDefinition = (IsGroupingEnabled) ? levelDefinition : string.Empty;


            // When items is null the count comes from the session entry: the filtered list for
            // /v14 and the raw collection otherwise. The cast must therefore match what the parser
            // stored.
            if (items != null)
                this.TotalCount = items.Count;
            else if (string.Compare(path, "/v14", true) == 0)
                this.TotalCount = ((List<FolderContentItem>)logicContext.SessionMaintainer[path]).Count;
            else
                this.TotalCount = ((MFilesAPI.FolderContentItems)logicContext.SessionMaintainer[path]).Count;

            SetViewPathInfo(path, logicContext);

            this.ViewModeInfo = viewModeInfo;
            this.FolderUIState = folderUIState;
            this.FolderDefs = folderDefs;
        }

        /// <summary>
        /// Constructor for a capped listing. groupByObjectType applies limit per object type;
        /// otherwise limit applies to the whole result.
        /// </summary>
        public FolderContentItems(MivaLia.LogicContext logicContext, MFilesAPI.FolderContentItems items, ExpressionEx viewLevelExpression, string path, string viewSettingsID, ViewModeInfo viewModeInfo, int limit, string levelDefinition, FolderUIState folderUIState, bool removeHiddenViews, bool skipViewPathInfo = false, List<FolderDef> folderDefs = null, bool groupByObjectType = false)
        {
            if (groupByObjectType)
            {
                Items = FolderContentItem.ParseCollectionByObjectType(items, viewLevelExpression, limit, removeHiddenViews);
                // More results are reported when any source entry was left out, including entries
                // dropped as hidden or as non-objects, or when M-Files itself reports more.
                MoreResults = (items.Count > Items.Length) || items.MoreResults;
            }
            else
            {
                Items = FolderContentItem.ParseCollection(items, viewLevelExpression, limit, removeHiddenViews);
                // Here more results need both a full result and a longer source, for example 100
                // items kept from 150 entries with limit 100. A result shorter than limit reports
                // more only when M-Files does.
                if ((Items.Length == limit && items.Count > Items.Length)
                    || (items.MoreResults))
                {
                    MoreResults = true;
                }
            }

            this.ViewModeInfo = viewModeInfo;
            Path = path;
            if (!Helper.GARTANOCompatibility)
            {
                // Percent signs in Path are escaped as %25 unless Helper.GARTANOCompatibility is
                // set. The breadcrumbs below still use the unescaped path argument.
                Path = Path.Replace("%", "%25");
            }
            ViewSettingsID = viewSettingsID;

            // perf improvement: skip creating view paths when not needed.
            if (!skipViewPathInfo)
            {
                SetViewPathInfo(path, logicContext);
            }

            this.ViewModeInfo = viewModeInfo;
            IsMFDContents = false;
            IsGroupingEnabled = (levelDefinition != null && levelDefinition.Length > 0);
            LevelDefinition = (IsGroupingEnabled) ? levelDefinition : string.Empty;
            this.FolderUIState = folderUIState;
            this.FolderDefs = folderDefs;
        }

        /// <summary>
        /// Appends one ViewPathInfo for each non-empty segment whose name can be resolved, in path
        /// order. A segment that cannot be resolved adds nothing, so entries need not line up with
        /// segments. Each lookup calls the vault.
        /// </summary>
        private void SetViewPathInfo(string path, MivaLia.LogicContext logicContext)
        {
            if (Path != "/")
            {
                viewPathInfos = new List<ViewPathInfo>();
                string viewAppendString = string.Empty;
                var splitted = path.Split('/');
                for (int i = 0; i < splitted.Length; i++)
                {
                    var spilt = splitted[i].Trim();
                    if (spilt.Length != 0)
                    {
                        // The entry's ViewID is the cumulative path up to and including this
                        // segment, for example /v101/x for the second segment of /v101/x.
                        string currentPath = viewAppendString + "/" + splitted[i];
                        const string viewPattern = "v[0-9]+";
                        const string externalViewPattern = "u[^:]+:.*";

                        // Both patterns are case-insensitive and unanchored, so they can match
                        // anywhere in the segment; the view test is checked first.
                        var viewMatch = Regex.Match(spilt, viewPattern, RegexOptions.IgnoreCase);
                        var externalViewMatch = Regex.Match(spilt, externalViewPattern, RegexOptions.IgnoreCase);

                        if (viewMatch.Success)
                        {
                            var id = 0;
                            // The ID is parsed after every v is removed. If non-digits remain, the
                            // segment adds no entry.
                            if (int.TryParse(spilt.ToLower().Replace("v", ""), out id))
                            {
                                var view = logicContext.Vault.ViewOperations.GetView(id);
                                var viewName = view.Name;
                                // A view without its own name takes the display value of the
                                // folder it overlaps.
                                if (string.IsNullOrEmpty(viewName) && view.ViewLocation != null && view.ViewLocation.OverlappedFolder != null)
                                {
                                    viewName = view.ViewLocation.OverlappedFolder.DisplayValue;
                                }
                                AddViewPath(currentPath, viewName);
                            }
                        }
                        else if (externalViewMatch.Success)
                        {
                            // The text after the leading u is split on colons. The first part is
                            // URL-decoded as the repository name and the second as the external
                            // view ID.
                            var vk = spilt.Substring(1).Split(':');
                            var externalViewId = new MFilesAPI.ExternalViewID();
                            externalViewId.ExternalRepositoryName = HttpUtility.UrlDecode(vk[0]);
                            externalViewId.ID = HttpUtility.UrlDecode(vk[1]);
                            var folderId = new MFilesAPI.FolderID();
                            folderId.FolderType = MFFolderDefType.MFFolderDefTypeExternalView;
                            folderId.ExternalViewID = externalViewId;
                            var externalViewName = logicContext.Vault.ViewOperations.GetFolder(folderId).ExternalView.DisplayName;
                            AddViewPath(currentPath, externalViewName);
                        }
                        else
                        {
                            // Any other segment is treated as a folder level. The contents of the
                            // parent path (viewAppendString, which does not yet include this
                            // segment) are listed, and the segment is compared with each entry's
                            // view prefix plus its value.
                            var fds = FolderDefConverter.ToFolderDefs(viewAppendString);
                            foreach (MFilesAPI.FolderContentItem contentItem in logicContext.Vault.ViewOperations.GetFolderContents(fds))
                            {
                                var mf = new FolderContentItem(contentItem, null);
                                if (mf.FolderContentItemType == MFFolderContentItemType.MFFolderContentItemTypePropertyFolder)
                                {
                                    var vp = Helper.getViewPrefix(contentItem);
                                    var vv = mf.PropertyFolder.SerializedValue;
                                    if ((vp + vv).Equals(spilt))
                                    {
                                        AddViewPath(currentPath, mf.PropertyFolder.DisplayValue);
                                        break;
                                    }
                                }
                                else if (mf.FolderContentItemType == MFFolderContentItemType.MFFolderContentItemTypeTraditionalFolder)
                                {
                                    var vp = Helper.getViewPrefix(contentItem);
                                    var vv = mf.TraditionalFolder.Item.ToString();
                                    if ((vp + vv).Equals(spilt))
                                    {
                                        AddViewPath(currentPath, mf.TraditionalFolder.DisplayValue);
                                        break;
                                    }
                                }
                                //GARTANO-3885: support the situation that a view is the first level, and does not support the situation that a view is the second level
                                else if (mf.FolderContentItemType == MFFolderContentItemType.MFFolderContentItemTypeViewFolder && contentItem.View.ViewLocation != null && contentItem.View.ViewLocation.Overlapping)
                                {
                                    // An overlapping view is matched on the data type prefix and
                                    // text of the folder it overlaps, and its breadcrumb shows
                                    // that folder's display value.
                                    var vp = Helper.getViewPrefix(contentItem.View.ViewLocation.OverlappedFolder.DataType);
                                    var vv = TypedValueConverter.ToString(contentItem.View.ViewLocation.OverlappedFolder);
                                    if ((vp + vv).Equals(spilt))
                                    {
                                        AddViewPath(currentPath, contentItem.View.ViewLocation.OverlappedFolder.DisplayValue);
                                        break;
                                    }
                                }
                            }
                        }
                        // The parent path is extended only for non-empty segments, so repeated
                        // slashes do not add empty levels.
                        viewAppendString = viewAppendString + "/" + splitted[i];
                    }
                }
            }
        }

        /// <summary>
        /// viewPathInfos must already exist; SetViewPathInfo creates it before making any call.
        /// </summary>
        private void AddViewPath(string viewId, string viewName)
        {
            ViewPathInfo viewPathInfo = new ViewPathInfo();
            viewPathInfo.ViewID = viewId;
            viewPathInfo.ViewName = viewName;
            viewPathInfos.Add(viewPathInfo);
        }

        /// <summary>
        /// Search result constructor. Every result is wrapped with its score; limit is not applied
        /// here and is only compared to decide MoreResults.
        /// </summary>
        public FolderContentItems(MFilesAPI.ObjectSearchResults results, ExpressionEx viewLevelExpression, string path, string viewSettingsID, ViewModeInfo viewModeInfo, int limit, string levelDefinition, FolderUIState folderUIState, List<FolderDef> folderDefs = null)
        {
            this.Items = FolderContentItem.ParseCollection(results);
            if ((Items.Length == limit && results.Count > Items.Length)
                || (results.MoreResults))
            {
                MoreResults = true;
            }
            this.ViewModeInfo = viewModeInfo;
            this.Path = path;
            this.ViewSettingsID = viewSettingsID;
            this.ViewModeInfo = viewModeInfo;
            IsMFDContents = false;
            IsGroupingEnabled = (levelDefinition != null && levelDefinition.Length > 0);
            LevelDefinition = (IsGroupingEnabled) ? levelDefinition : string.Empty;
            this.FolderUIState = folderUIState;
            this.FolderDefs = folderDefs;
        }

        /// <summary>
        /// Object version listing without paging. MoreResults is false, and grouping stays disabled
        /// with LevelDefinition null.
        /// </summary>
        public FolderContentItems(List<ObjectVersion> objectVersions, string path, bool isMFDContents, string viewSettingsID, ViewModeInfo viewModeInfo, FolderUIState folderUIState, List<FolderDef> folderDefs = null)
        {
            this.Path = path;
            this.MoreResults = false;
            this.Items = FolderContentItem.ParseCollection(objectVersions);
            this.ViewSettingsID = viewSettingsID;
            this.ViewModeInfo = viewModeInfo;
            IsMFDContents = isMFDContents;
            this.FolderUIState = folderUIState;
            this.FolderDefs = folderDefs;
        }

        /// <summary>
        /// Like the constructor above, but grouping comes from groupByApplied and the view type is
        /// stored as ViewSettingsID; IsMFDContents stays false.
        /// </summary>
        public FolderContentItems(List<ObjectVersion> objectVersions, string path, bool groupByApplied, string viewType, ViewModeInfo viewMode, FolderUIState defaultUiState)
        {
            this.Path = path;
            this.MoreResults = false;
            this.Items = FolderContentItem.ParseCollection(objectVersions);
            this.ViewSettingsID = viewType;
            this.ViewModeInfo = viewMode;
            this.IsGroupingEnabled = groupByApplied;
            this.FolderUIState = defaultUiState;
        }

        /// <summary>
        /// Pinboard listing. The PinboardItem array is stored directly as Items, so each
        /// PinboardItem is a FolderContentItem; TotalCount is the full pinboard size.
        /// </summary>
        public FolderContentItems(List<PinboardItem> pinboardItems)
        {
            this.Path = "/pinboard";
            this.Items = pinboardItems.ToArray();            
            this.TotalCount = pinboardItems.Count;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public FolderContentItems()
        {
        }
    }
}
