/*
 * Wraps M-Files folder listing entries as serializable items for the REST layer and turns whole
 * listings into arrays of them. The main constructor copies the one payload member that matches
 * the entry type. It also gives empty property-folder groups a display name and a sort key. The
 * static ParseCollection overloads filter, page or cap a listing. The paging overload also stores
 * the listing in the session maintainer under the request path so later pages can be read from
 * there: a sorted list of wrapped items for /v14 and the raw M-Files collection for any other
 * path.
 */
using System;
using MFilesAPI;
using System.Collections.Generic;
using PRIVITOR.Utils;
using PRIVITOR;
using System.Web;
using MivaLia;
using System.ComponentModel;
using System.Linq;


namespace BriviNor.Structs
{
    /// <summary>
    /// Only the member matching FolderContentItemType is filled and the rest stay null, so readers
    /// must check the type before reading a payload.
    /// </summary>
    [Serializable()]
    public class FolderContentItem
    {
        public MFFolderContentItemType FolderContentItemType;
        public ObjectVersion ObjectVersion;
        public TypedValue PropertyFolder;
        public View View;
        public ExternalView ExternalView;
        public Lookup TraditionalFolder;
        [DefaultValue(false)]
        public bool IsNumberSorting;

        /// <summary>
        /// An entry type not handled below throws NotImplementedException, so one such entry makes
        /// the parse of its whole listing fail.
        /// </summary>
        public FolderContentItem(MFilesAPI.FolderContentItem item, ExpressionEx viewLevelExpression)
        {
            this.FolderContentItemType = item.FolderContentItemType;
            switch (this.FolderContentItemType)
            {
                case MFFolderContentItemType.MFFolderContentItemTypeObjectVersion:
                    {
                        this.ObjectVersion = new ObjectVersion(item.ObjectVersion);
                    }break;
                case MFFolderContentItemType.MFFolderContentItemTypePropertyFolder:
                    {
                        // The view level's expression decides which data function is applied to
                        // the grouping value. Only property value and status value expressions
                        // carry one; any other expression type uses MFDataFunctionNone.
                        if (viewLevelExpression != null)
                        {
                            MFDataFunction dataFunction = MFDataFunction.MFDataFunctionNone;
                            switch (viewLevelExpression.Expression.Type)
                            {
                                case MFExpressionType.MFExpressionTypePropertyValue:
                                    dataFunction = viewLevelExpression.Expression.DataPropertyValueDataFunction;
                                    break;
                                case MFExpressionType.MFExpressionTypeStatusValue:
                                    dataFunction = viewLevelExpression.Expression.DataStatusValueDataFunction;
                                    break;
                            }
                            this.PropertyFolder = new TypedValue(item.PropertyFolder, dataFunction);   
                        }
                        else {
                            this.PropertyFolder = new TypedValue(item.PropertyFolder);
                        }

                        // An empty grouping value, with no text, value or lookup, is the folder
                        // that collects objects with no value at this level.
                        if (this.PropertyFolder.DisplayValue == "" && this.PropertyFolder.Value == null && this.PropertyFolder.Lookup == null && this.PropertyFolder.Lookup == null)
                        {
                            if (viewLevelExpression != null && viewLevelExpression.NULLFolderName != null)
                            {
                                this.PropertyFolder.DisplayValue = viewLevelExpression.NULLFolderName.ToUpper();
                                // The first character of the uppercased name picks the sort key. A
                                // printable character below '0', a character between 'Z' and 'a',
                                // or one above 'z' gives "/", which sorts before digits and
                                // uppercase letters in ordinal order. For example, "(none)"
                                // becomes "(NONE)" and gets "/", while "n/a" gets "N/A".
                                char c = this.PropertyFolder.DisplayValue[0];

                                //If the string does does not start with an alphabet or number. The assign it to top group 
                                if ((c >= 0x20 && c < '0'
                                     || c > 'Z' && c < 'a'
                                     || c > 'z'))
                                {
                                    this.PropertyFolder.SortingKey = "/";
                                }
                                else 
                                {
                                    this.PropertyFolder.SortingKey = viewLevelExpression.NULLFolderName.ToUpper();
                                }                                
                            }
                            // Reached when no NULL folder name was supplied above; the folder is
                            // then shown and sorted as "-".
                            if (this.PropertyFolder.DisplayValue == "")
                            {
                                this.PropertyFolder.DisplayValue = "-";
                                this.PropertyFolder.SortingKey = "-";
                            }
                        }

                    }
                    break;
                case MFFolderContentItemType.MFFolderContentItemTypeTraditionalFolder:
                    {
                        this.TraditionalFolder = new Lookup(item.TraditionalFolder);
                    }
                    break;
                case MFFolderContentItemType.MFFolderContentItemTypeViewFolder:
                    {
                        this.View = new View(item.View);
                    } break;
                case MFFolderContentItemType.MFFolderContentItemTypeExternalView:
                    {
                        this.ExternalView = new ExternalView(item.ExternalView);
                    } break;
                default:
                    throw new NotImplementedException();
            }
        }

        public FolderContentItem(ObjectVersion item)
        {
            this.FolderContentItemType = MFFolderContentItemType.MFFolderContentItemTypeObjectVersion;
            this.ObjectVersion = item;
        }

        public FolderContentItem()
        {
        }

        /// <summary>
        /// Wraps every entry in source order, with no filtering, paging or limit.
        /// </summary>
        public static FolderContentItem[] ParseCollection(MFilesAPI.FolderContentItems collection, ExpressionEx viewLevelExpression)
        {
            List<FolderContentItem> items = new List<FolderContentItem>();

            foreach (MFilesAPI.FolderContentItem folderContentItem in collection)
            {
                items.Add(new FolderContentItem(folderContentItem, viewLevelExpression));
            }
            return items.ToArray();
        }

        /// <summary>
        /// Returns one page of a listing, where startIndex counts from 1 and the page holds at most
        /// maximumRows items. If fromCache is set and the session is writable, the page is read
        /// from the listing stored earlier under path instead of from collection. Otherwise, for
        /// /v14 every visible entry is wrapped, sorted and cached. For any other path the raw
        /// collection is cached and paged.
        /// </summary>
        public static FolderContentItem[] ParseCollection(LogicContext logicContext, MFilesAPI.FolderContentItems collection, ExpressionEx viewLevelExpression, int startIndex, int maximumRows, string path, bool fromCache, bool removeHiddenViews)
        {
            List<FolderContentItem> sessionItems = new List<FolderContentItem>();
            List<FolderContentItem> items = new List<FolderContentItem>();
            // i is the 1-based position of the current entry and is incremented before the
            // startIndex test. For example, startIndex 51 with maximumRows 50 yields entries 51 to
            // 100.
            int i = 0;

            // A read-only session cannot hold the cache, so nothing is stored and the fromCache
            // branch is skipped.
            bool sessionMaintainerInUse = !logicContext.ReadOnlySession;
            // The path is compared case-insensitively. /v14 switches to a cached list of wrapped
            // items sorted by access time instead of the raw collection.
            bool useFolderUIState = (string.Compare(path, "/v14", true) == 0);

            if (fromCache && sessionMaintainerInUse)
            {
                if(useFolderUIState)
                {
                    // Cached /v14 items were already filtered for hidden views when they were
                    // stored, so here they are only paged.
                    sessionItems = (List<FolderContentItem>)logicContext.SessionMaintainer[path];

                    foreach (FolderContentItem folderContentItem in sessionItems)
                    {
                        i++;
                        if (i >= startIndex)
                        {
                            items.Add(folderContentItem);
                            if (items.Count == maximumRows)
                            {
                                break;
                            } //of add if
                        } //of limit if
                    } //of foreach
                }
                else
                {
                    // The collection argument is replaced by the cached one. Hidden views are
                    // filtered while paging, so a hidden view takes no row but still advances i.
                    collection = (MFilesAPI.FolderContentItems)logicContext.SessionMaintainer[path];

                    foreach (MFilesAPI.FolderContentItem folderContentItem in collection)
                    {
                        i++;
                        if (i >= startIndex)
                        {
                            if (folderContentItem.FolderContentItemType != MFFolderContentItemType.MFFolderContentItemTypeViewFolder ||
                                !removeHiddenViews || folderContentItem.View.Visible)
                            {
                                items.Add(new FolderContentItem(folderContentItem, viewLevelExpression));
                                if (items.Count == maximumRows)
                                {
                                    break;
                                } //of add if
                            } //of visible if
                        } //of limit if
                    } //of foreach
                }
            } //of from cache
            else if (useFolderUIState)
            {
                // Every visible entry is wrapped first, because sorting by access time needs the
                // whole listing before a page can be cut.
                foreach (MFilesAPI.FolderContentItem folderContentItem in collection)
                {
                    if (folderContentItem.FolderContentItemType != MFFolderContentItemType.MFFolderContentItemTypeViewFolder ||
                        !removeHiddenViews || folderContentItem.View.Visible)
                    {
                        FolderContentItem contentItem = new FolderContentItem(folderContentItem, viewLevelExpression);
                        if (folderContentItem.FolderContentItemType == MFFolderContentItemType.MFFolderContentItemTypeObjectVersion)
                        {
                            // Copies the time the current user last accessed the object onto the
                            // wrapper; the sort below reads it.
                            contentItem.ObjectVersion.LastAccessedByMe = folderContentItem.ObjectVersion.AccessedByMeUtc;
                        }
                        sessionItems.Add(contentItem);
                    }
                } //of folder content item 

                // Sorts the most recently accessed items first by comparing second to first. If
                // either item has no object version the comparator returns 1, and a comparison
                // that throws counts as equal.
                sessionItems.Sort((first, second) =>
                {
                    if (first.ObjectVersion == null || second.ObjectVersion == null) return 1;

                    try
                    {
                        return second.ObjectVersion.LastAccessedByMe.CompareTo(first.ObjectVersion.LastAccessedByMe);
                    }
                    catch { }

                    return 0;
                });

                // Without a writable session nothing is cached and items stays empty, so the final
                // check returns the whole sorted list instead of a page.
                if (sessionMaintainerInUse)
                {
                    logicContext.SessionMaintainer[path] = sessionItems;

                    foreach (FolderContentItem folderContentItem in sessionItems)
                    {
                        i++;
                        if (i >= startIndex)
                        {
                            items.Add(folderContentItem);
                            if (items.Count == maximumRows)
                            {
                                break;
                            } //of add if
                        } //of limit if
                    } //of foreach
                }
            }
            else
            {
                if (sessionMaintainerInUse)
                {
                    // The raw collection is cached before filtering, so later cached pages apply
                    // the hidden-view filter again.
                    logicContext.SessionMaintainer[path] = collection;
                }
                foreach (MFilesAPI.FolderContentItem folderContentItem in collection)
                {
                    i++;
                    if (i >= startIndex)
                    {
                        if (folderContentItem.FolderContentItemType != MFFolderContentItemType.MFFolderContentItemTypeViewFolder ||
                            !removeHiddenViews || folderContentItem.View.Visible)
                        {
                            items.Add(new FolderContentItem(folderContentItem, viewLevelExpression));
                            if (items.Count == maximumRows)
                            {
                                break;
                            } //of add if
                        } //of visible if
                    } //of limit if
                } //of foreach
            }

            // on extre cases , return the cached/sessionItems
            if(items.Count == 0 && sessionItems.Count > 0)
            {
                // An empty page with a non-empty sessionItems list returns the full list. This
                // happens when /v14 is built without a session, or when startIndex lies past the
                // end of the cached /v14 list.
                return sessionItems.ToArray();
            }
            return items.ToArray();
        }

        /// <summary>
        /// Caps the result at limit wrapped entries. External views are dropped unless
        /// Helper.IMLCompatibility is set, and hidden views are dropped when removeHiddenViews is
        /// set. Entries are counted after filtering, so dropped entries do not use up the limit.
        /// </summary>
        public static FolderContentItem[] ParseCollection(MFilesAPI.FolderContentItems collection, ExpressionEx viewLevelExpression, int limit, bool removeHiddenViews)
        {
            List<FolderContentItem> items = new List<FolderContentItem>();

            foreach (MFilesAPI.FolderContentItem folderContentItem in collection)
            {
                if ((folderContentItem.FolderContentItemType != MFFolderContentItemType.MFFolderContentItemTypeExternalView || Helper.IMLCompatibility)
                    && (folderContentItem.FolderContentItemType != MFFolderContentItemType.MFFolderContentItemTypeViewFolder || !removeHiddenViews || folderContentItem.View.Visible))
                {
                    items.Add(new FolderContentItem(folderContentItem, viewLevelExpression));
                    if (items.Count >= limit)
                    {
                        break;
                    }
                }
            }
            return items.ToArray();
        }

        /// <summary>
        /// Applies limit per object type rather than overall, and keeps only entries that have an
        /// object version with an ObjVer. For example, with limit 2 and entries document, document,
        /// customer, document, the result is the first two documents and the customer.
        /// </summary>
        public static FolderContentItem[] ParseCollectionByObjectType(MFilesAPI.FolderContentItems collection, ExpressionEx viewLevelExpression, int limit, bool removeHiddenViews)
        {
            List<FolderContentItem> items = new List<FolderContentItem>();

            // Maps an object type ID to the number of entries of that type already in items.
            Dictionary<int, int> results_count = new Dictionary<int, int>();

            int count = 0;
            foreach (MFilesAPI.FolderContentItem folderContentItem in collection)
            {
                if ((folderContentItem.FolderContentItemType != MFFolderContentItemType.MFFolderContentItemTypeExternalView || Helper.IMLCompatibility) 
                    && (folderContentItem.FolderContentItemType != MFFolderContentItemType.MFFolderContentItemTypeViewFolder || !removeHiddenViews || folderContentItem.View.Visible))
                {
                    if (folderContentItem.ObjectVersion != null && folderContentItem.ObjectVersion.ObjVer != null)
                    {
                        int result_type = folderContentItem.ObjectVersion.ObjVer.Type;
                        if (results_count.ContainsKey(result_type)) {
                            count = results_count[result_type];
                        }
                        else {
                            count = 0;
                        }
                        if (count < limit)
                        {
                            items.Add(new FolderContentItem(folderContentItem, viewLevelExpression));

                            count++;
                            if (results_count.ContainsKey(result_type))
                            {
                                results_count[result_type] = count;
                            }
                            else
                            {
                                results_count.Add(result_type, count);
                            }
                        }
                    }
                }
            }
            return items.ToArray();
        }

        /// <summary>
        /// Wraps already converted object versions in order, each as an object-version item.
        /// </summary>
        public static FolderContentItem[] ParseCollection(List<ObjectVersion> collection)
        {
            List<FolderContentItem> items = new List<FolderContentItem>();

            foreach (ObjectVersion objectVersion in collection)
            {
                items.Add(new FolderContentItem(objectVersion));
            }
            return items.ToArray();
        }

        public static FolderContentItem[] ParseCollection(MFilesAPI.ObjectSearchResults collection)
        {
            List<FolderContentItem> items = new List<FolderContentItem>();

            foreach (MFilesAPI.ObjectVersion item in collection.ObjectVersions)
            {
                ObjectVersion objectVersion = new ObjectVersion(item);
                // Each result carries its search relevance score, looked up by ObjVer in the
                // search results.
                objectVersion.Score = collection.GetScoreOfObject(item.ObjVer);

                items.Add(new FolderContentItem(objectVersion));
            }
            return items.ToArray();
        }
    }
}
