/*
 * Serves REST endpoints over a vault's value lists: listing the lists, reading, adding, renaming
 * and deleting items, and resolving item IDs from GUIDs or external IDs. Item reads go through the
 * private GetValueListItems, which builds search conditions from the request's query string in
 * GetSearchConditions and runs the vault search. It then wraps each result in a struct, adds a
 * requested 'selected' item if the results lack it, and passes the list to SortValueListItems.
 * That sorter orders flat lists by name or display ID and, for hierarchical lists, moves each
 * child under its parent. Item endpoints accept IDs prefixed with 'e' and convert them through an
 * external-ID search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using BriviNor.Utils;
using NotFoundException = BriviNor.Exceptions.NotFoundException;

namespace PRIVITOR.RestHandlers
{
    public class ValueListHandler : RestHandler
    {
        /// <summary>
        /// Returns every value list the vault reports, each wrapped with its access control list
        /// evaluated against the current session, so callers can see their permissions per list.
        /// </summary>
        [RestMethod("/valuelists")]
        public List<BriviNor.Structs.ObjType> GetValueLists()
        {
            var valueLists = LogicContext.Vault.ValueListOperations.GetValueLists();
            var ret = new List<BriviNor.Structs.ObjType>();

            var sessionInfo = LogicContext.Vault.SessionInfo;
            // Wrap in structs, add permissions details
            foreach (MFilesAPI.ObjType valueList in valueLists)
            {
                var o = new BriviNor.Structs.ObjType(valueList, sessionInfo);
                o.Permission = new BriviNor.Structs.Permissions(
                    valueList.AccessControlList,
                    sessionInfo
                    );
                ret.Add(o);
            }

            // The session info is released only after the loop, because each wrapped ObjType and
            // Permissions is built from it.
            if (Marshal.IsComObject(sessionInfo)) Marshal.ReleaseComObject(sessionInfo);

            return ret;
        }
        /// <summary>
        /// A non-numeric id throws ArgumentException; otherwise WithSessionInfo supplies the
        /// session object s used to build the returned struct.
        /// </summary>
        [RestMethod("/valuelists/(id)")]
        public object GetValueList(string id)
        {
            int valueListId = 0;
            if (int.TryParse(id, out valueListId))
            {
                return LogicContext.Vault.WithSessionInfo<BriviNor.Structs.ObjType>(
                    (s) => new BriviNor.Structs.ObjType(LogicContext.Vault.ValueListOperations.GetValueList(valueListId), s)
                );
            }
            throw new ArgumentException();
        }
        /// <summary>
        /// Returns the internal ID of the object whose GUID is given, or -1 when the lookup yields
        /// null.
        /// </summary>
        [RestMethod("/valuelists/itemidbyguid/(objectid)/item")]
        public long GetValueListIDByGUID(string objectid)
        {
            long result = -1;
            // Braces are added only where missing, so "ABC", "{ABC" and "ABC}" all become "{ABC}"
            // before the lookup.
            if (!objectid.StartsWith("{"))
                objectid = "{" + objectid;
            if (!objectid.EndsWith("}"))
                objectid = objectid + "}";
            var objid = LogicContext.Vault.ObjectOperations.GetObjIDByGUID(objectid);
            if (objid != null)
            {
                result = objid.ID;
            }
            return result;
        }
        /// <summary>
        /// Lists the items selectable for a property definition, using the property's own sort
        /// direction and sorting type rather than the defaults.
        /// </summary>
        [RestMethod("/structure/properties/(id)/valuelist/items")]
        [RestMethod("/valuelistsbypropdefid/(id)/items", Deprecated = true)]
        public List<BriviNor.Structs.ValueListItem> GetValueListItemsByPropDefID(string idParam)
        {
            List<BriviNor.Structs.ValueListItem> ret = new List<BriviNor.Structs.ValueListItem>();
            int id = 0;
            if (int.TryParse(idParam, out id))
            {
                var propertyDef = LogicContext.Vault.PropertyDefOperations.GetPropertyDef(id);
                // Properties that are not based on a value list have no items, so the request is
                // answered as not found.
                if (!propertyDef.BasedOnValueList) throw new NotFoundException();
                var reverse = !propertyDef.SortAscending;
                var sortByExtID = propertyDef.ValueListSortingType == MFilesAPI.MFValueListSortingType.MFValueListSortingTypeExtId;
                // A property with a static filter is searched through the property-aware overload
                // (capped at 500 results); otherwise the whole list is read unsorted, since
                // sorting happens once below.
                if (propertyDef.StaticFilter != null && propertyDef.StaticFilter.Count > 0)
                {
                    ret = GetValueListItems(propertyDef).ToList();
                }
                else
                {
                    ret = GetValueListItems(null, propertyDef.ValueList.ToString(), false).Items.ToList();
                }
                // For value list 6 the item with ID -103 is dropped; only its first occurrence is
                // removed.
                if ( propertyDef.ValueList == 6)
                {
                    var removeIndex = ret.FindIndex(i => i.ID == -103);
                    if (removeIndex > -1)
                        ret.RemoveAt(removeIndex);
                }
                SortValueListItems(ref ret, null, propertyDef.ValueList, reverse, sortByExtID);
                return ret;
            }
            throw new ArgumentException();
        }
        #region Sorting items

        /// <summary>
        /// Refreshes each item's automatic-permission flag against the given property definition,
        /// one vault call per item.
        /// </summary>
        private void UpdateAutomaticPermissionFlagForItems(
            List<BriviNor.Structs.ValueListItem> items,
            MFilesAPI.PropertyDef propertyDef
        ) {
            foreach (var item in items)
            {
                item.UpdateAutomaticPermissionFlag(this.LogicContext.Vault, propertyDef);
            };
        }

        /// <summary>
        /// Sorts items in place and also returns the result. On the hierarchical path the ref
        /// parameter is replaced by a new list, so callers must read the result from the ref
        /// argument or the return value, not from an earlier reference.
        /// </summary>
        private List<BriviNor.Structs.ValueListItem> SortValueListItems(ref List<BriviNor.Structs.ValueListItem> items, BriviNor.Structs.ObjType valueList, int valueListID, bool reverse, bool sortByExtID)
        {
            // Figure out the tree structure
            var isHierarchial = false;
            // Without a struct for the list, hierarchy is read from the vault by ID, which costs
            // one extra call.
            if (valueList == null)
            {
                isHierarchial = LogicContext.Vault.ValueListOperations.GetValueList(valueListID).Hierarchical;
            }
            else
            {
                isHierarchial = valueList.Hierarchial;
            }

            // Roots (HasParent false) sort before children, and within each group items go by
            // DisplayID or Name; reversing afterwards flips the whole list, so children then come
            // first.
            if (isHierarchial)
            {
                // Sort
                items.Sort((x, y) => x.HasParent == y.HasParent ? sortByExtID ? x.DisplayID.CompareTo(y.DisplayID) : x.Name.CompareTo(y.Name) : x.HasParent.CompareTo(y.HasParent));
                if (reverse)
                    items.Reverse();
                // Tree building works on a copy, so the loop can walk items in sorted order while
                // entries in newItems are moved around.
                var newItems = new List<BriviNor.Structs.ValueListItem>(items);
                // Make the tree, a 'heap'. Due to sorting by X, the X+1 item is the parent if the X item has a parent.
                // Based on http://stackoverflow.com/a/36749271
                // loop through the list for finding the first parent entry
                for (int i = 0; i < items.Count; i++)
                {
                    var item = items[i];
                    // Example: roots A, B with children c (of A) and d (of B) sort as A,B,c,d.
                    // Moving c after A gives A,c,B,d, and d, already directly after B, stays,
                    // giving A,c,B,d.
                    if (item.HasParent)
                    {
                        // Items whose parent is not in the list stay where the sort put them.
                        var parentIndex = newItems.FindIndex(vli => vli.ID == item.ParentID);
                        if (parentIndex != -1)
                        {
                            // The item is matched on ID and both external repository fields,
                            // because IDs alone can repeat across repositories.
                            var startIndex = newItems.FindIndex(vli => (vli.ID == item.ID && vli.ExternalRepositoryName == item.ExternalRepositoryName && vli.ExternalRepositoryObjectID == item.ExternalRepositoryObjectID));
                            var endIndex = startIndex + 1;
                            while (endIndex < newItems.Count && newItems[endIndex].ParentID == item.ID) endIndex++;

                            var count = endIndex - startIndex;
                            var itemSubTree = newItems.GetRange(startIndex, count);
                            newItems.RemoveRange(startIndex, count);

                            // Removing a block that sat before the parent shifts the parent left
                            // by the block size.
                            if (startIndex < parentIndex)
                                parentIndex -= count;

                            var searchIndex = parentIndex + 1;
                            // The block goes after the parent and past any siblings whose names
                            // sort at or before this item's name, keeping siblings in name order.
                            while (searchIndex < newItems.Count - 1 && (newItems[searchIndex].ParentID == item.ParentID && newItems[searchIndex].Name.CompareTo(item.Name) <= 0))
                                searchIndex++;

                            newItems.InsertRange(searchIndex, itemSubTree);
                        }
                    }
                }
                items = newItems;


            }
            else
            {
                // Simply sort it
                if (sortByExtID)
                    items.Sort((x, y) => x.DisplayID.CompareTo(y.DisplayID));
                else
                    items.Sort((x, y) => x.Name.CompareTo(y.Name));
                if (reverse)
                    items.Reverse();
            }
            return items;
        }
        #endregion
        /// <summary>
        /// Searches the property definition's value list with the property's ID, so the vault
        /// applies that property's filtering; results are capped at 500.
        /// </summary>
        private BriviNor.Structs.ValueListItem[] GetValueListItems(MFilesAPI.PropertyDef propertyDef)
        {
            int id = 0;
            // The value list ID is parsed back from its text form; a failed parse becomes
            // ArgumentException.
            if (!int.TryParse(propertyDef.ValueList.ToString(), out id))
            {
                throw new ArgumentException();
            }
            MFilesAPI.SearchConditions sConds = GetSearchConditions(id);
            var results = LogicContext.Vault.ValueListItemOperations
                .SearchForValueListItemsEx2(
                    id, // filterValueListID
                    sConds, // conditions
                    true, // refreshFromExternalDB
                    MFilesAPI.MFExternalDBRefreshType.MFExternalDBRefreshTypeNone, // refreshType
                    true, // ignoreConditionFailures
                    propertyDef.ID, // propertyDefID
                    500 // maxResults
                    );
            // Results are read through the enumerator and each COM item is wrapped with the vault
            // for later lookups.
            var enumerator = results.GetEnumerator();
            var items = new List<BriviNor.Structs.ValueListItem>();
            while (enumerator.MoveNext())
            {
                MFilesAPI.ValueListItem valueListItem = (MFilesAPI.ValueListItem)enumerator.Current;
                items.Add(new BriviNor.Structs.ValueListItem(valueListItem, LogicContext.Vault));
            }

            return items.ToArray();
        }

        /// <summary>
        /// Builds the vault search conditions from the request's query string: always non-deleted
        /// items, plus optional owner filtering (filterItem) and name filtering (filter,
        /// conditionType).
        /// </summary>
        private MFilesAPI.SearchConditions GetSearchConditions(
            int valueListID
        )
        {
            string filter = HttpContext.Request["filter"];
            string filterItem = HttpContext.Request["filterItem"];
            string limit = HttpContext.Request["limit"];
            var conditionType = HttpContext.Request["conditionType"];
            int resultLimit = 5000;
            // TryParse sets resultLimit to 0 when it fails, so the default is restored for
            // non-numeric limits.
            if (!string.IsNullOrEmpty(limit) && !int.TryParse(limit, out resultLimit))
            {
                resultLimit = 5000;
            }

            MFilesAPI.SearchConditions conditions = new MFilesAPI.SearchConditionsClass();

            // Only undeleted conditions
            MFilesAPI.SearchCondition condition = new MFilesAPI.SearchConditionClass();
            condition.Expression.SetValueListItemExpression(MFilesAPI.MFValueListItemPropertyDef.MFValueListItemPropertyDefDeleted, MFilesAPI.MFParentChildBehavior.MFParentChildBehaviorNone);
            condition.ConditionType = MFilesAPI.MFConditionType.MFConditionTypeEqual;
            condition.TypedValue.SetValue(MFilesAPI.MFDataType.MFDatatypeBoolean, false);
            conditions.Add(-1, condition);


            if (!string.IsNullOrEmpty(filterItem))
            {
                // format of filterItem is: "<owner object type>:<id>,<id>,..."
                // - filters only the items connected to the specified element of the owner typed valuelist
                var splits = filterItem.Split(':');
                int ownerObjectType = 0;
                if (splits.Length != 2 || !int.TryParse(splits[0], out ownerObjectType))
                {
                    throw new ArgumentException("When specifying filterItem the value must be of form \"type:id1,id2,..\".");
                }
                var itemIDs = new List<int>();
                foreach (var splitId in splits[1].Split(','))
                {
                    try
                    {
                        itemIDs.Add(int.Parse(splitId));
                    }
                    catch (FormatException)
                    {
                        // An empty ID list such as "101:" also ends here, because the split yields
                        // one empty string.
                        throw new ArgumentException("Filter item ids must be numeric.");
                    }
                }
                // Check for object type valuelist - no owner type ID, must use Owner Type condition (item properties)
                var usalVl = LogicContext.Vault.ValueListOperations.GetValueList(valueListID);
                // When the list's own owner type matches the requested type, the item's Owner
                // property is compared; otherwise a lookup expression built from that type number
                // is used.
                if (usalVl.OwnerType > 0 && usalVl.OwnerType == ownerObjectType)
                {
                    condition.Expression.SetValueListItemExpression(MFilesAPI.MFValueListItemPropertyDef.MFValueListItemPropertyDefOwner, MFilesAPI.MFParentChildBehavior.MFParentChildBehaviorNone);
                }
                else
                {
                    condition.Expression.SetTypedValueExpression(MFilesAPI.MFDataType.MFDatatypeLookup, ownerObjectType, MFilesAPI.MFParentChildBehavior.MFParentChildBehaviorNone);
                }
                condition.ConditionType = MFilesAPI.MFConditionType.MFConditionTypeEqual;
                // The condition is equality against a multi-select lookup holding every given item
                // ID.
                condition.TypedValue.SetValue(MFilesAPI.MFDataType.MFDatatypeMultiSelectLookup, itemIDs.ToArray());
                conditions.Add(-1, condition);
            }

            if (!string.IsNullOrEmpty(filter))
            {
                condition.Expression.SetValueListItemExpression(MFilesAPI.MFValueListItemPropertyDef.MFValueListItemPropertyDefName, MFilesAPI.MFParentChildBehavior.MFParentChildBehaviorNone);
                MFilesAPI.MFConditionType filteringType;
                // A conditionType of 1 asks for exact name equality; a missing parameter converts
                // to 0 and non-numeric text throws FormatException.
                if (Convert.ToInt32(conditionType) == 1)
                {
                    filteringType = MFilesAPI.MFConditionType.MFConditionTypeEqual;
                }
                else
                {
                    // Otherwise GetFilteringType chooses the condition type and may rewrite the
                    // filter text it returns.
                    filter = GetFilteringType(filter, out filteringType);
                }
                condition.ConditionType = filteringType;
                condition.TypedValue.SetValue(MFilesAPI.MFDataType.MFDatatypeText, (object)filter);
                conditions.Add(-1, condition);
            }
            return conditions;
        }


        /// <summary>
        /// Returns every value list together with its sorted items, one item search per list, each
        /// shaped by the same query-string filters.
        /// </summary>
        [RestMethod("/valuelistswithitems")]
        public List<BriviNor.Structs.ValueList> GetValueListItems()
        {
            var valueLists = GetValueLists();
            var ret = new List<BriviNor.Structs.ValueList>();


            foreach (var valueList in valueLists)
            {
                var v = new BriviNor.Structs.ValueList(valueList, GetValueListItems(valueList, valueList.ID.ToString(), true));
                ret.Add(v);
            }

            return ret;
        }
        
        /// <summary>
        /// Only lists whose ID text appears in valueListIds are returned; unknown IDs are skipped
        /// and repeated IDs do not repeat lists.
        /// </summary>
        [RestMethod("/valuelists/items", Method = "POST")]
        public List<BriviNor.Structs.ValueList> GetValueListItemsForValueLists(string[] valueListIds)
        {
            var valueLists = GetValueLists().Where(vl => valueListIds.Contains(vl.ID.ToString())).ToList();
            var ret = new List<BriviNor.Structs.ValueList>();

            foreach (var valueList in valueLists)
            {
                var v = new BriviNor.Structs.ValueList(valueList, GetValueListItems(valueList, valueList.ID.ToString(), true));
                ret.Add(v);
            }

            return ret;
        }


        /// <summary>
        /// Both routes return the list's items sorted and built into a tree, with the list's
        /// hierarchy looked up by ID.
        /// </summary>
        [RestMethod("/valuelists/(id)/itemsws")] // Backwards-compatibility - item collection is now "smart"
        [RestMethod("/valuelists/(id)/items")]
        public BriviNor.Structs.Results<BriviNor.Structs.ValueListItem> GetValueListItems(string idParam)
        {
            return this.GetValueListItems(null, idParam, true);
        }
        /// <summary>
        /// Shared item search. idParam must be numeric; valueList, when given, spares a vault call
        /// when sorting; sort false leaves items in search order.
        /// </summary>
        private BriviNor.Structs.Results<BriviNor.Structs.ValueListItem> GetValueListItems(
            BriviNor.Structs.ObjType valueList,
            string idParam,
            bool sort
        )
        {
            int id = 0;
            if (!int.TryParse(idParam, out id))
            {
                throw new ArgumentException();
            }

            string limit = HttpContext.Request["limit"];
            string refresh = HttpContext.Request["refresh"];
            // updateFromServer defaults to "false"; any value other than true or false makes
            // bool.Parse throw.
            bool updateFromServer = bool.Parse(GetParameter("updateFromServer", "false"));

            MFilesAPI.MFExternalDBRefreshType refreshType = MFilesAPI.MFExternalDBRefreshType.MFExternalDBRefreshTypeNone;
            if (!string.IsNullOrEmpty(refresh))
            {
                // refresh=1 requests a quick external refresh; any other number requests a full
                // one; non-numeric text throws.
                refreshType = Convert.ToInt32(refresh) == 1 ? MFilesAPI.MFExternalDBRefreshType.MFExternalDBRefreshTypeQuick : MFilesAPI.MFExternalDBRefreshType.MFExternalDBRefreshTypeFull;
            }
            int resultLimit = 5000;
            // A failed TryParse leaves 0, so the 5000 default is set again.
            if (!string.IsNullOrEmpty(limit) && !int.TryParse(limit, out resultLimit))
            {
                resultLimit = 5000;
            }

            bool hadMore = false;

            {
                // Search conditions
                MFilesAPI.SearchConditions conds;
                MFilesAPI.ValueListItemSearchResults results;
                System.Collections.IEnumerator enumerator = null;
                conds = GetSearchConditions(
                    id
                ); // Search criteria
                results = LogicContext.Vault.ValueListItemOperations
                    .SearchForValueListItemsEx2(
                        id, // filterValueListID
                        conds, // conditions
                        updateFromServer, // refreshFromExternalDB
                        refreshType, // refreshType
                        true, // ignoreConditionFailures
                        -1, // propertyDefID
                        resultLimit // maxResults
                        );
                // MoreResults is kept so callers know the limit cut the results short.
                hadMore = results.MoreResults;
                enumerator = results.GetEnumerator();
                string selected = HttpContext.Request["selected"];
                MFilesAPI.ObjID selectedObj = null;
                // The 'selected' item is tracked so it can be returned even when filters or the
                // limit exclude it.
                if (!string.IsNullOrEmpty(selected))
                {
                    selectedObj = Parser.GetObjID(
                        id.ToString(),
                        selected
                    );
                }
                var items = new List<BriviNor.Structs.ValueListItem>();
                while (enumerator.MoveNext())
                {
                    MFilesAPI.ValueListItem valueListItem = (MFilesAPI.ValueListItem)enumerator.Current;
                    // A match needs ID and both external repository fields to agree; once found,
                    // selectedObj is cleared so no separate fetch is made.
                    if (selectedObj != null && valueListItem.ID == selectedObj.ID && valueListItem.ExternalRepositoryName == selectedObj.ExternalRepositoryName && valueListItem.ExternalRepositoryObjectID == selectedObj.ExternalRepositoryObjectID)
                    {
                        selectedObj = null;
                    }
                    items.Add(new BriviNor.Structs.ValueListItem(valueListItem, LogicContext.Vault));
                }
                if (selectedObj != null)
                {
                    // not found from search results, add it to search results now using another API method
                    try
                    {
                        // The extra item is appended after the search results; a failed fetch is
                        // ignored so the listing still succeeds.
                        var addSelected = new BriviNor.Structs.ValueListItem(LogicContext.Vault.ValueListItemOperations.GetValueListItemByIDEx2(selectedObj, true), LogicContext.Vault);
                        items.Add(addSelected);
                    }
                    catch (Exception)
                    {
                        // Item was not found at all
                    }
                }
                // Sorting uses ascending order by name, not by display ID.
                if (sort)
                {
                    // Sort + tree building. leveled by default
                    SortValueListItems(ref items, valueList, id, false, false);
                }
                return new BriviNor.Structs.Results<BriviNor.Structs.ValueListItem>(items, hadMore);
            }
        }
        /// <summary>
        /// Adds an item to the list named in the path; the path ID replaces any ValueListID in the
        /// body, and retainExtID false is passed to the vault.
        /// </summary>
        [RestMethod("/valuelists/(id)/items", Method = "POST")]
        public BriviNor.Structs.ValueListItem AddValueListItem(
            string idParam,
            BriviNor.Structs.ValueListItem item
        )
        {
            item.ValueListID = Parser.ParseInteger(
                idParam,
                "idParam"
            );

            bool retainExtID = false;
            return new BriviNor.Structs.ValueListItem(
                LogicContext.Vault.ValueListItemOperations.AddValueListItem(
                    item.ValueListID,
                    item.ToMFType(),
                    retainExtID
                    ),
                LogicContext.Vault
            );
        }
        [RestMethod("/valuelists/(id)/items/(objectid)", Method = "GET")]
        public BriviNor.Structs.ValueListItem GetValueListItem(string listID, string itemID)
        {
            // Example: "ext-42" and "e42" both resolve through the external ID "42"; IDs without
            // the 'e' prefix pass straight to the parser.
            if (itemID.StartsWith("e"))
            {
                if (itemID.StartsWith("ext-"))
                    itemID = this.ExternalIdToInternal(itemID.Substring(4), Convert.ToInt32(listID)).ToString();
                else
                    itemID = this.ExternalIdToInternal(itemID.Substring(1), Convert.ToInt32(listID)).ToString();
            }
            MFilesAPI.ObjID vlo = Parser.GetObjID(
                listID, itemID
            );
            var item = new BriviNor.Structs.ValueListItem(
                LogicContext.Vault.ValueListItemOperations.GetValueListItemByIDEx2(vlo, true),
                LogicContext.Vault
            );
            // A missing or non-numeric propertyDefID leaves 0, which skips the permission-flag
            // update.
            int propertyDefId = 0;
            int.TryParse(HttpContext.Request["propertyDefID"], out propertyDefId);
            if (propertyDefId != 0)
            {
                var propertyDef = LogicContext.Vault.PropertyDefOperations.GetPropertyDef(propertyDefId);
                item.UpdateAutomaticPermissionFlag(this.LogicContext.Vault, propertyDef);
            }
            return item;
        }
        /// <summary>
        /// Returns only the item's name, resolved the same way as the GET of the item, including
        /// the propertyDefID handling.
        /// </summary>
        [RestMethod("/valuelists/(id)/items/(objectid)/title")]
        public BriviNor.Structs.PrimitiveType<string> GetValueListItemTitle(string listID, string itemID)
        {
            return GetValueListItem(listID, itemID).Name;
        }

        [RestMethod("/valuelists/(id)/items/(objectid)/title", Method = "PUT")]
        public BriviNor.Structs.ValueListItem RenameValueListItem(
            string listID,
            string itemID,
            string renameValue
            )
        {
            // Only a one-character 'e' prefix is stripped here, so "e42" resolves through the
            // external ID "42".
            if (itemID.StartsWith("e"))
            {
                itemID = this.ExternalIdToInternal(itemID.Substring(1), Convert.ToInt32(listID)).ToString();
            }
            MFilesAPI.ObjID vlo = Parser.GetObjID(
                listID, itemID
            );
            // The item is fetched, renamed and written back, and the updated COM item is wrapped
            // for the reply.
            var item = LogicContext.Vault.ValueListItemOperations.GetValueListItemByIDEx2(vlo, true);
            item.Name = renameValue;
            LogicContext.Vault.ValueListItemOperations.UpdateValueListItem(item);
            return new BriviNor.Structs.ValueListItem(
                item,
                LogicContext.Vault
            );
        }

        [RestMethod("/valuelists/(id)/items/(objectid)", Method = "DELETE")]
        public string DeleteValueListItem(string listID, string itemID)
        {
            // As in rename, a leading 'e' marks an external ID and one character is stripped.
            if (itemID.StartsWith("e"))
            {
                itemID = this.ExternalIdToInternal(itemID.Substring(1), Convert.ToInt32(listID)).ToString();
            }
            MFilesAPI.ObjID vlo = Parser.GetObjID(
                listID, itemID
            );
            // The item is read before removal, so its name can be returned once it is gone.
            var item = LogicContext.Vault.ValueListItemOperations.GetValueListItemByIDEx2(vlo, true);
            LogicContext.Vault.ValueListItemOperations.RemoveValueListItemEx(vlo);
            return item.Name;
        }

        /// <summary>
        /// Finds an item by exact external ID text in one list without refreshing from the external
        /// database; no match throws NotFoundException with the ID in the message.
        /// </summary>
        private int ExternalIdToInternal(string externalId, int valueListId)
        {
            MFilesAPI.SearchCondition condition = new MFilesAPI.SearchConditionClass();
            MFilesAPI.SearchConditions conditions = new MFilesAPI.SearchConditionsClass();

            // intval = string value
            condition.TypedValue.SetValue(MFilesAPI.MFDataType.MFDatatypeText, externalId);
            condition.ConditionType = MFilesAPI.MFConditionType.MFConditionTypeEqual;
            condition.Expression.SetValueListItemExpression(
                MFilesAPI.MFValueListItemPropertyDef.MFValueListItemPropertyDefExtID,
                MFilesAPI.MFParentChildBehavior.MFParentChildBehaviorNone
            );
            conditions.Add(-1, condition);
            var result = this.LogicContext.Vault.ValueListItemOperations.SearchForValueListItems(
                valueListId,
                conditions,
                false,
                MFilesAPI.MFExternalDBRefreshType.MFExternalDBRefreshTypeNone
            );
            if (result.Count == 0)
            {
                throw new NotFoundException(string.Format("Item with external ID '{0}' not found.", externalId));
            }

            // Return the first result
            return ((MFilesAPI.ValueListItem)result[1]).ID;
        }
    }
}
