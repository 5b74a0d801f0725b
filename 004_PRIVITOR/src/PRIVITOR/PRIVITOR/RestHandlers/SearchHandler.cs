/*
 * Turns REST requests into vault searches, view listings, saved-view edits and CSV exports.
 * Query-string keys are parsed by the static operator parser tree into a condition type, negation
 * count and search kind, and ParseSearchConditions turns each key into a SearchCondition. Search,
 * SearchWithinObjectType and SearchInPath run those conditions either directly or by appending a
 * search folder definition to a view path. ExportDataToFile gets object versions either from
 * SearchInPath or from the posted form and streams them as CSV rows through constructExportData,
 * exportObjectsData and constructExportRow. The static lookup dictionaries and the
 * negatedOperators map are filled once by the static constructor and then only read.
 */
namespace PRIVITOR.RestHandlers
{
    using MFilesAPI;
    using BriviNor;
    using BriviNor.Structs;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using ParserTree;
    using System.Web;

    using BriviNor.Utils;
    using CyviRel.Web.Resources;
    using System.Web.Script.Serialization;
    using System.Globalization;
    using System.Text;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using PRIVITOR.Utils;
    using System.Text.RegularExpressions;
    using BriviNor.Exceptions;

    using ObjectVersion = BriviNor.Structs.ObjectVersion;
    using ObjVer = BriviNor.Structs.ObjVer;
    using FolderContentItems = BriviNor.Structs.FolderContentItems;
    using FolderDef = BriviNor.Structs.FolderDef;
    using View = BriviNor.Structs.View;
    using ObjectVersionAndProperties = BriviNor.Structs.ObjectVersionAndProperties;
    using PropertyValue = BriviNor.Structs.PropertyValue;
    using ObjType = BriviNor.Structs.ObjType;
    using I18n = BriviNor.I18n;
    using FolderUIState = BriviNor.Structs.FolderUIState;
    using SearchCondition = MFilesAPI.SearchCondition;

    /// <summary>
    /// Request handler class; all state besides the current request lives in static,
    /// read-only-after-initialization parser tables.
    /// </summary>
    public class SearchHandler : RestHandler
    {
        // Creates the data structure for handling the search conditions.
        private static Dictionary<char, object> searchFrom = new Dictionary<char, object>();
        /// <summary>
        /// Filled from Mappings.matchWords by the static constructor; the quick-search branch of
        /// operatorParser reads it to set the "words" flag.
        /// </summary>
        private static Dictionary<char, object> matchWords = new Dictionary<char, object>();
        /// <summary>
        /// Maps the lowercased data type character from DataTypeCharMapping to its MFDataType, so a
        /// property key can state its data type instead of querying the vault.
        /// </summary>
        private static Dictionary<char, object> propertyTypes = new Dictionary<char, object>();
        /// <summary>
        /// Filled with the characters 'o', 'd' and 'i'; used as the last alternative of the
        /// search-kind match in operatorParser.
        /// </summary>
        private static Dictionary<char, object> statusSearches = new Dictionary<char, object>();
        /// <summary>
        /// Filled from Mappings.dataFunctions; the optional 'f' part of a property key reads the
        /// "func" value from it.
        /// </summary>
        private static Dictionary<char, object> dataFunctions = new Dictionary<char, object>();

        /// <summary>
        /// The search kind that operatorParser stores under "search"; ParseSearchConditions
        /// branches on it to build each condition.
        /// </summary>
        private enum ParamType
        {
            /// <summary>
            /// Full-text search over names and/or file contents, selected by a 'q' key.
            /// </summary>
            QuickSearch,
            Property,
            ValueList,
            TypedValue,
            /// <summary>
            /// A key "exported" whose value is an already encoded search string appended as it
            /// stands.
            /// </summary>
            ExportedSearch,
            ObjectType,
            /// <summary>
            /// The deleted flag; it never becomes its own condition in the loop and only sets the
            /// final deleted status condition.
            /// </summary>
            Deleted,
            ObjectID
        }

        /// <summary>
        /// Static field initializers run before this body, so the dictionaries referenced by
        /// operatorParser already exist (empty) when the tree is built; the tree keeps the
        /// references, so the entries added here are visible to it.
        /// </summary>
        static SearchHandler()
        {
            // Initializes the objecy.
            statusSearches['o'] = ParamType.ObjectType;
            // 'd' selects the deleted flag and 'i' selects an object ID condition.
            statusSearches['d'] = ParamType.Deleted;
            statusSearches['i'] = ParamType.ObjectID;

            // Reads the mappings into static dictionaries.
            foreach (var kvPair in Mappings.searchFrom)
            {
                // Add throws on a duplicate key, so each source mapping must have unique
                // characters.
                searchFrom.Add(kvPair.Key, kvPair.Value);
            }
            foreach (var kvPair in Mappings.matchWords)
            {
                matchWords.Add(kvPair.Key, kvPair.Value);
            }
            foreach (var kvPair in Mappings.dataFunctions)
            {
                dataFunctions.Add(kvPair.Key, kvPair.Value);
            }
            // Every MFDataType member is visited; when two types map to the same lowercase
            // character, the indexer keeps the later one.
            foreach (MFDataType dataType in Enum.GetValues(typeof(MFDataType)))
            {
                char code = DataTypeCharMapping.GetDataType(dataType);
                // Stored lowercase because ParseSearchConditions lowercases the whole key before
                // parsing.
                propertyTypes[Char.ToLower(code)] = dataType;
            }

            // Sets up operator negations.
            negatedOperators[MFConditionType.MFConditionTypeContains] = MFConditionType.MFConditionTypeDoesNotContain;
            // Only six forward pairs are listed; the loop below adds their reverse directions.
            negatedOperators[MFConditionType.MFConditionTypeEqual] = MFConditionType.MFConditionTypeNotEqual;
            negatedOperators[MFConditionType.MFConditionTypeGreaterThan] = MFConditionType.MFConditionTypeLessThanOrEqual;
            negatedOperators[MFConditionType.MFConditionTypeLessThan] = MFConditionType.MFConditionTypeGreaterThanOrEqual;
            negatedOperators[MFConditionType.MFConditionTypeMatchesWildcardPattern] = MFConditionType.MFConditionTypeDoesNotMatchWildcardPattern;
            negatedOperators[MFConditionType.MFConditionTypeStartsWith] = MFConditionType.MFConditionTypeDoesNotStartWith;
            // Make the dictionaryList into bijection.
            foreach (var oper in new List<MFConditionType>(negatedOperators.Keys))
            {
                negatedOperators[negatedOperators[oper]] = oper;
            }
        }

        /// <summary>
        /// Searches the whole vault with the query-string conditions; "limit" defaults to 500 and
        /// is passed to the vault as the result cap.
        /// </summary>
        [RestMethod("/objects")]
        public Results<ObjectVersion> Search()
        {
            int x = Parser.ParseInteger(GetParameter("limit", "500"), "limit");



            // false means this is not a view search, so the deleted=false condition is appended
            // unless the query says otherwise.
            SearchConditions s = ParseSearchConditions(false);
            return PerformSearch(s, x);
        }

        /// <summary>
        /// Same as Search but adds an equality condition on the object type ID status; a
        /// non-integer type segment is rejected by Parser.ParseInteger.
        /// </summary>
        [RestMethod("/objects/(type)")]
        public Results<ObjectVersion> SearchWithinObjectType(string typeParam)
        {
            int type = Parser.ParseInteger(typeParam, "objectType");
            int x = Parser.ParseInteger(GetParameter("limit", "500"), "limit");
            SearchConditions s = ParseSearchConditions(false);

            SearchCondition sc = new SearchCondition();
            sc.ConditionType = MFConditionType.MFConditionTypeEqual;
            sc.Expression.SetStatusValueExpression(MFStatusType.MFStatusTypeObjectTypeID, null);
            sc.TypedValue.SetValue(MFDataType.MFDatatypeLookup, type);
            // Index -1 appends the condition after those parsed from the query.
            s.Add(-1, sc);

            return PerformSearch(s, x);
        }

        /// <summary>
        /// Runs the conditions directly against the vault and applies the requested ordering; the
        /// result's MoreResults tells the caller whether the limit cut the set short.
        /// </summary>
        private Results<ObjectVersion> PerformSearch(SearchConditions SCs, int limit)
        {
            // Unmanaged files are always included here, unlike SearchInPath where the
            // includeUnmanaged parameter controls it.
            ObjectSearchResults res =
              LogicContext.Vault.
              ObjectSearchOperations.
              SearchForObjectsByConditionsEx(SCs, MFSearchFlags.MFSearchFlagReturnUnmanagedFiles, false,
                limit, 60);

            // Sorting order implementation
            string sortOrder = GetParameter("sortBy", "score");

            // default sort order by score
            if (sortOrder.Equals("score", StringComparison.InvariantCultureIgnoreCase))
            {
                // "score" (the default) orders by relevance on the vault result before conversion;
                // any other non-numeric sortBy leaves the vault's order unchanged.
                res.SortByScore(false);
            }


            Results<ObjectVersion> results = new Results<ObjectVersion>(ObjectVersion.ParseVersions(res.Cast<MFilesAPI.ObjectVersion>()), res.MoreResults);

            int sortingPropID;
            // A numeric sortBy such as "100" sorts the converted results by that property
            // definition ID; "score" fails TryParse, so both sorts never run together.
            if (int.TryParse(sortOrder, out sortingPropID))
            {
                results.SortByProperty(sortingPropID, this.LogicContext);
            }

            return results;
        }

        /// <summary>
        /// Counts only what the search returned, so the count is capped by "limit" (500 by default)
        /// and is not the full number of matches.
        /// </summary>
        [RestMethod("/objects/count")]
        public PrimitiveType<int> SearchCount()
        {
            return Search().Items.Length;
        }

        /// <summary>
        /// As SearchCount, the length is bounded by the limit used in SearchWithinObjectType.
        /// </summary>
        [RestMethod("/objects/(type)/count")]
        public PrimitiveType<int> SearchWithinObjectTypeCount(string typeParam)
        {
            return SearchWithinObjectType(typeParam).Items.Length;
        }

        /// <summary>
        /// Lists a view path's contents and keeps only object-version items, dropping folders and
        /// other item kinds.
        /// </summary>
        [RestMethod("/views/(path)/objects", CaseSensitiveParameters = true)]
        public Results<ObjectVersion> SearchObjects(string path)
        {
            // Gets the items in the search results
            FolderContentItems fcis = SearchInPath(path);

            // Initialize the results
            Results<ObjectVersion> results = new Results<ObjectVersion>(fcis.Items.Where(i => i.FolderContentItemType == MFFolderContentItemType.MFFolderContentItemTypeObjectVersion).Select(i => i.ObjectVersion), fcis.MoreResults);

            // If sorting specified, sort resutls by property.
            int sortingPropID = Parser.ParseInteger(GetParameter("sortBy", "-1"), "sortBy");
            // sortBy must be an integer here (default -1, meaning no sort); unlike PerformSearch,
            // "score" is not accepted.
            if (sortingPropID >= 0)
            {
                results.SortByProperty(sortingPropID, this.LogicContext);
            }

            return results;
        }

        /// <summary>
        /// Produces a CSV download of the posted columns. When the vault-level ExportViewMaxLimit
        /// is positive, the objects come from re-running the view search server-side; otherwise the
        /// client posts the object versions itself.
        /// </summary>
        [RestMethod("/views/exportdatatofile", Method = "POST")]
        public void ExportDataToFile()
        {
            // The three posted arrays must be JSON; Deserialize returns null for a missing field
            // and ToList would then throw.
            JavaScriptSerializer js = new JavaScriptSerializer();

            // new param added for adding the local timezone offset in the exported filename
            string timeZoneOffset = HttpContext.Request.Form["timeZoneOffset"];
            string propertyDefIdsString = HttpContext.Request.Form["PropertyDefIds"];
            string propertyNamesString = HttpContext.Request.Form["PropertyNames"];
            string isPerformSearch = HttpContext.Request.Form["isPerformSearch"];
            string propertyColumnIDsString = HttpContext.Request.Form["propertyColumnIDs"];
            List<int> propertyDefIds = js.Deserialize<int[]>(propertyDefIdsString).ToList();
            List<string> propertyNames = js.Deserialize<string[]>(propertyNamesString).ToList();
            List<int> propertyColumnIDs = js.Deserialize<int[]>(propertyColumnIDsString).ToList();

            // The settings are built per request from the vault GUID; only ExportViewMaxLimit is
            // read from them here.
            var settings = new MivaLia.Settings(LogicContext, LogicContext.Vault.GetGUID(), true);


            // The values are injected as request headers because SearchInPath reads "limit",
            // "maximumRows" and "isPerformSearch" headers in preference to query parameters.
            if (settings.VaultLevel.ExportViewMaxLimit > 0)
            {
                PRIVITOR.Utils.Helper.WritableHeaders(HttpContext.Request).Add("limit", settings.VaultLevel.ExportViewMaxLimit.ToString());
                PRIVITOR.Utils.Helper.WritableHeaders(HttpContext.Request).Add("maximumRows", settings.VaultLevel.ExportViewMaxLimit.ToString());


                // SearchInPath later reads this header to decide whether to append the search
                // definition to the view path.
                PRIVITOR.Utils.Helper.WritableHeaders(HttpContext.Request).Add("isPerformSearch", isPerformSearch);
                PRIVITOR.Utils.Helper.WritableHeaders(HttpContext.Request).Add("X-Extensions", "GARTANO");
                string viewPath = HttpContext.Request.Form["viewPath"];
                FolderContentItems searchResults = SearchInPath(viewPath);
                // Items without an object version (such as subfolders) are dropped, so only
                // objects are exported.
                List<ObjVer> objectVersions = searchResults.Items.Where(folderContentItem => folderContentItem.ObjectVersion != null)
                                                           .Select(folderContentItem => folderContentItem.ObjectVersion.ObjVer).ToList();

                // MoreResults is passed on so the footer can say the export was truncated at the
                // limit.
                constructExportData(objectVersions, propertyNames, propertyDefIds, timeZoneOffset, searchResults.MoreResults, propertyColumnIDs);
            }

            else
            {
                // In this branch the client chooses the objects, so the export never reports more
                // results.
                string objectsDetails = HttpContext.Request.Form["ObjectsDetails"];

                List<ObjVer> objectVersions = js.Deserialize<List<ObjVer>>(objectsDetails);

                constructExportData(objectVersions, propertyNames, propertyDefIds, timeZoneOffset, false, propertyColumnIDs);
            }
        }

        /// <summary>
        /// Resolves a view path plus query conditions into folder contents. The literal path
        /// "_tempsearch" on page 0 runs a direct object search; every other path lists the folder
        /// with the search definition appended as an extra folder level.
        /// </summary>
        [RestMethod("/views/(path)/searchws", CaseSensitiveParameters = true)]
        public FolderContentItems SearchInPath(string path)
        {
            // folderDefs is later mutated by adding the search folder, so it must be a fresh
            // collection per call.
            FolderDefs folderDefs = FolderDefConverter.ToFolderDefs(path);

            // A temporary search path is kept as sent, since the round trip through ToPath is only
            // applied to real view paths.
            if (!path.Contains("_tempsearch"))
            {
                // Convert back to path to avoid potential different syntax
                path = FolderDefConverter.ToPath(folderDefs);
            }

            // Resolve limit parameter.
            int limit = Parser.ParseInteger(GetParameter("limit", "200"), "limit");

            // A "limit" header, such as the one ExportDataToFile injects, overrides the query
            // parameter; only its first value is used.
            string[] limitValue = PRIVITOR.Utils.Helper.GetRequestHeaderValues(this.HttpContext.Request.Headers, "limit");

            if (limitValue != null && limitValue.Length != 0)
            {
                limit = Parser.ParseInteger(limitValue[0], "limit");
            }

            // currentPageNumber only decides between the direct-search and folder-listing branches
            // below.
            int currentPageNumber = Parser.ParseInteger(GetParameter("currentPageNumber", "0"), "currentPageNumber");
            int maximumRows = Parser.ParseInteger(GetParameter("maximumRows", "0"), "maximumRows");

            // Resolved with the same header-over-parameter precedence as limit.
            string[] maximumRowsValue = PRIVITOR.Utils.Helper.GetRequestHeaderValues(this.HttpContext.Request.Headers, "maximumRows");

            if (maximumRowsValue != null && maximumRowsValue.Length != 0)
            {
                maximumRows = Parser.ParseInteger(maximumRowsValue[0], "maximumRows");
            }

            // Checks if we are within a view already.
            bool InView = folderDefs.Count > 0;
            // Resolves the search conditions.
            SearchConditions allSearchConditions = ParseSearchConditions(InView);
            // Checks whether any equality condition on the object type status is present.
            bool noDeletedObjectStatusSearch =
              !allSearchConditions.
              Cast<SearchCondition>().
              Any(sc => sc.ConditionType == MFConditionType.MFConditionTypeEqual &&
                  sc.Expression.Type == MFExpressionType.MFExpressionTypeFileValue &&
                  sc.Expression.DataStatusValueType == MFStatusType.MFStatusTypeObjectTypeID);

            // Sets up the search definition with the search conditions.
            SearchDef sd = new SearchDefClass();
            // sd is used only in the folder-listing branch; the direct search passes the
            // conditions directly.
            sd.Conditions = allSearchConditions;

            // Inside a view, all versions are searched and the latest-visible-version flag is
            // turned off on the search definition.
            if (InView)
            {
                sd.LookInAllVersions = true;
                sd.ReturnLatestVisibleVersion = false;
            }

            // obtaining values required by FolderContentItems thats were not respected in view inside views
            string sectionID;
            ExpressionEx expression;
            string searchInPath;
            // Yields the section ID, the folder expression and the search-in path that the
            // FolderContentItems constructors need for display.
            FolderDefConverter.ExtractViewParametersFromFolderPath(this.LogicContext, folderDefs, out sectionID, out expression, out searchInPath);
            // The vault root has no view mode of its own, so its display settings are read from
            // the search folder section instead.
            if (sectionID == "_vaultroot")
            {
                sectionID = "_searchfolder";
            }

            // dispInfo may be null when nothing is stored; the flag choice below treats null like
            // grouping by object type.
            var dispInfo = ViewModeInfo.UnserializeViewMode(this.LogicContext, sectionID);
            var folderUIState = new FolderUIState(FolderUIStateProvider.GetUIState(new BriviNor.Structs.Input.FolderInfo(MFFolderUIStateLocationType.MFFolderUIStateLocationTypeSearch), false, this.LogicContext));

            List<FolderDef> searchPathFolders = new List<FolderDef>();
            // The search-results folder is always the first entry of the returned folder path; the
            // folder-listing branch appends the real path after it.
            searchPathFolders.Add(new FolderDef(MFFolderDefType.MFFolderDefTypeSearchResults, 11));

            // Sets up the folder definitions and adds the search definition at the end of the current path.
            if (currentPageNumber == 0 && path.CompareTo("_tempsearch") == 0)
            {
                // The flags depend on three inputs: whether any object type status condition
                // exists, the grouping mode, and whether a view path is present. Inside a view the
                // latest visible version is always returned.
                MFSearchFlags sf = MFSearchFlags.MFSearchFlagNone;

                if (noDeletedObjectStatusSearch)
                {
                    // The search flags check that we are not in folders and not already searching object types.
                    if (dispInfo == null || (dispInfo.DisplayMode & GroupingInfo.GroupingInfoGroupObjectsByObjectType) == GroupingInfo.GroupingInfoGroupObjectsByObjectType)
                    {
                        // The only case giving a specific object version is: no object-type
                        // equality condition, grouping by object type (or no view mode), and no
                        // view path.
                        sf = folderDefs.Count > 0 ? MFSearchFlags.MFSearchFlagReturnLatestVisibleVersion : MFSearchFlags.MFSearchFlagReturnSpecificObjectVersion;
                    }
                    else
                    {
                        sf = folderDefs.Count > 0 ? MFSearchFlags.MFSearchFlagReturnLatestVisibleVersion : MFSearchFlags.MFSearchFlagNone;
                    }
                }
                else
                {
                    sf = folderDefs.Count > 0 ? MFSearchFlags.MFSearchFlagReturnLatestVisibleVersion : MFSearchFlags.MFSearchFlagNone;
                }

                // Any value other than the exact string "true" leaves distributed search off.
                if (GetParameter("resultsFromEachRepository", "") == "true")
                {
                    sf = sf | MFSearchFlags.MFSearchFlagDistributedSearch;
                }

                // Unmanaged files are included by default; only a value other than "true" excludes
                // them.
                if (GetParameter("includeUnmanaged", "true") == "true")
                {
                    sf = sf | MFSearchFlags.MFSearchFlagReturnUnmanagedFiles;
                }


                // The same conditions are run directly with the computed flags; the limit caps the
                // result count.
                ObjectSearchResults q = LogicContext.Vault.ObjectSearchOperations.SearchForObjectsByConditionsEx(allSearchConditions, sf, false, limit, 60);
                // Results are ordered by relevance before being wrapped for the client.
                q.SortByScore(false);

                return new FolderContentItems(q, expression, "/" + path, sectionID, dispInfo, limit, searchInPath, folderUIState, searchPathFolders);
            }
            else
            {
                //	a category was selected, so this is an advanced search from property selection

                string[] isPerformSearchValue = this.HttpContext.Request.Headers.GetValues("isPerformSearch");

                // && binds before ||, so the search folder is appended when the header is absent,
                // or when its first value converts to true. An empty header array or "false" lists
                // the view's own contents, and a non-boolean value makes Convert.ToBoolean throw.
                if (isPerformSearchValue == null || isPerformSearchValue.Length != 0 && Convert.ToBoolean(isPerformSearchValue[0]))
                {
                    MFilesAPI.FolderDef searchFolderDef = new FolderDefClass();
                    searchFolderDef.SetSearchDef(sd);
                    // Appending with -1 makes the search the deepest folder level, so it filters
                    // within the current view.
                    folderDefs.Add(-1, searchFolderDef);
                }

                MFilesAPI.FolderContentItems fcis2 = LogicContext.Vault.ViewOperations.GetFolderContents(folderDefs);
                // The converted definitions follow the search-results entry added above, including
                // the appended search folder when present.
                searchPathFolders.AddRange(APIFolderDefsToStructFolderDef(folderDefs));

                return new FolderContentItems(LogicContext, fcis2, expression, "/" + path, sectionID, dispInfo, limit, searchInPath, folderUIState, true, false, searchPathFolders, true);
            }
        }

        // Resolves the search conditions from various url-encoded parameters.
        public SearchConditions ParseSearchConditions(bool viewSearch)
        {
            // Temporary objects to use when parsing
            SearchCondition sc = new SearchCondition();
            SearchConditions scs = new SearchConditions();
            // false by default, so plain searches exclude deleted objects unless a 'd' key changes
            // it.
            bool? deleted = false;

            // If we are searching in a folder, we do not respect the deleted flag.
            //      "/view/Vname" neq "/view/Vnameslashes/View/V234"
            if (viewSearch)
            {
                // null means no deleted condition is added at all, so the view's own rules decide.
                deleted = null;
            }

            // Parse the query string.
            foreach (string key in this.HttpContext.Request.QueryString)
            {
                // A query-string entry without a name yields a null key and is skipped.
                if (key != null)
                {
                    // Lowercasing makes keys case-insensitive and matches the lowercase characters
                    // stored in propertyTypes.
                    string strippedKey = key.ToLower();

                    // Skips "non-search" parameters.
                    if (strippedKey == "limit" || strippedKey == "restpath" ||
                        strippedKey == "currentpagenumber" || strippedKey == "maximumrows" ||
                        strippedKey == "_method" || strippedKey == "presharedkey" || strippedKey == "resultsfromeachrepository" || strippedKey == "includeUnmanaged")
                    {
                        continue;
                    }

                    // Params also covers form, cookie and server variables, but the key comes from
                    // the query string.
                    string value = this.HttpContext.Request.Params[key];

                    string searchValue;

                    // ! The Sub-Sonic stored procedures will unfortunately pass "null" but we want to emulate GARTANO in this case.
                    // This is why we have the GARTANO compatibility setting to check first.
                    if (PRIVITOR.Utils.Helper.GARTANOCompatibility)
                    {
                        // Under this setting the value runs through valueParser; the "$0" form
                        // sets only "null", so searchValue stays the empty string and later
                        // branches treat it as an empty value.
                        IDictionary<string, object> parseData = valueParser.Parse(value);
                        searchValue = "";
                        if (parseData.ContainsKey("value"))
                        {
                            searchValue = parseData["value"].ToString();
                        }
                    }
                    else
                    {
                        // If PHP client sends value as \0, treat it as a NULL value.
                        if (value == "\0")
                        {
                            // A lone NUL character becomes a real null, which the quick-search
                            // branch turns into a NULL text value.
                            searchValue = null;
                        }
                        else
                        {
                            searchValue = value;
                        }
                    }

                    // strips the _ and prefixes.

                    int uscoreindex = strippedKey.IndexOf('_');
                    // Only the text after the first underscore is kept, e.g. "a_p100" becomes
                    // "p100"; keys without an underscore are parsed whole.
                    if (uscoreindex != -1)
                    {
                        strippedKey = strippedKey.Substring(uscoreindex + 1);
                    }

                    // Parses the operator conditions.
                    IDictionary<string, object> data = new Dictionary<string, object>();
                    // The condition the key starts with.
                    data["negated"] = 0;
                    // Defaults so property keys without an 'f' part use no data function and keys
                    // without '!' are not negated.
                    data["func"] = MFDataFunction.MFDataFunctionNoOp;
                    try
                    {
                        // The parser fills "condition", "negated", "search" and, depending on the
                        // kind, "id", "type", "func", "target" and "words".
                        operatorParser.Parse(strippedKey, data);
                    }
                    catch
                    {
                        // If a key cannot be parsed even to the first condition, we'll not consider it as
                        // a condition.
                        continue;
                    }

                    MFConditionType operation = (MFConditionType)data["condition"];
                    // Each '!' swaps the operator through negatedOperators, e.g. LessThan with one
                    // '!' becomes GreaterThanOrEqual and with two becomes LessThan again. An
                    // operator with no entry, such as NotEqual before the reverse pass, would
                    // throw KeyNotFoundException.
                    for (int negated = (int)data["negated"]; negated > 0; negated--)
                    {
                        operation = negatedOperators[operation];
                    }
                    sc.ConditionType = operation;

                    // The search type the the search conditions handles.
                    ParamType searchType = (ParamType)data["search"];
                    // Set by branches that add their own conditions to scs, so the shared sc is
                    // not added at the end.
                    bool exportedSearch = false;
                    // Quick search turns the value into a full-text condition over any field.
                    if (searchType == ParamType.QuickSearch)
                    {
                        if (sc.ConditionType == MFConditionType.MFConditionTypeEqual)
                        {
                            // The result is the same with '*=' and '=' in everything except how the value is treated.
                            sc.ConditionType = MFConditionType.MFConditionTypeContains;
                        }
                        if (sc.ConditionType != MFConditionType.MFConditionTypeContains)
                        {
                            throw new System.ArgumentException("Quick search can only be performed with '*=' or '=' operators. These are handled the same.");
                        }

                        // Set defaults if the default flags are not overwritten by the search URI.
                        object target = null;
                        data.TryGetValue("target", out target);
                        // If the key named no target, names/values and file names are searched.
                        target = target ?? MFFullTextSearchFlags.MFFullTextSearchFlagNameValue | MFFullTextSearchFlags.MFFullTextSearchFlagFileName;
                        object words = null;
                        data.TryGetValue("words", out words);
                        // If the key named no word mode, any of the words may match.
                        words = words ?? MFFullTextSearchFlags.MFFullTextSearchFlagAnyWords;
                        // The addition of flag gathers the definitions together with 'or'
                        // the search expression is not relevant, quicksearch is dynamic.
#pragma warning disable 612
                        var flags = MFFullTextSearchFlags.MFFullTextSearchFlagNormalQuickSearch
                          | (MFFullTextSearchFlags)target | (MFFullTextSearchFlags)words;
#pragma warning restore 612
                        sc.Expression.SetAnyFieldExpression(flags);
                        // Remove escaping from value
                        searchValue = searchValue.DecodeURIPart();
                        if (searchValue != null)
                        {
                            // The decoded value becomes the text to search for; a null value
                            // becomes a NULL text value instead.
                            sc.TypedValue.SetValue(MFDataType.MFDatatypeText, searchValue);
                        }
                        else
                        {
                            sc.TypedValue.SetValueToNULL(MFDataType.MFDatatypeText);
                        }
                    }
                    // The value itself carries its type: the first character selects the data type
                    // through DataTypeCharMapping and the rest is converted to a typed value. An
                    // empty value adds the condition without setting an expression or value.
                    if (searchType == ParamType.TypedValue)
                    {
                        // Verifies the first character to be be a valid data type.

                        if (!string.IsNullOrEmpty(searchValue))
                        {
                            // First letter contains a data type
                            MFDataType dataType = DataTypeCharMapping.GetDataType(searchValue[0]);
                            // Set the data type condition.
                            sc.Expression.SetTypedValueExpression(dataType, 0, MFParentChildBehavior.MFParentChildBehaviorNone, null);

                            // Cut the type information off from the value.
                            var theTypedValue = TypedValueConverter.ToValue(searchValue.Substring(1), dataType);

                            sc.TypedValue = theTypedValue;
                        }
                    }
                    else if (searchType == ParamType.ValueList)
                    {
                        // The value list ID comes from the digits in the key, e.g. "vl12" gives
                        // 12.
                        int vl = (int)data["id"];
                        sc.Expression.SetTypedValueExpression(MFDataType.MFDatatypeMultiSelectLookup, vl, MFParentChildBehavior.MFParentChildBehaviorNone, null);

                        // An empty value searches for objects with no selection in that value
                        // list.
                        if (string.IsNullOrEmpty(searchValue))
                        {
                            sc.TypedValue.SetValueToNULL(MFDataType.MFDatatypeMultiSelectLookup);
                        }
                        else
                        {
                            // separate multiple selected dropdown values with comma
                            string[] searchFor = searchValue.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                            List<int> selectedValues = new List<int>();

                            foreach (string searchVal in searchFor)
                            {
                                // An "e" prefix marks an external ID, which is looked up in the
                                // value list and replaced by the internal ID.
                                if (searchVal.StartsWith("e"))
                                {
                                    selectedValues.Add(ExternalIdToInternal(searchVal.Substring(1), vl));
                                }
                                else
                                {
                                    // search value not preceded by "e" consists of multiple e-integers
                                    foreach (string singleE in searchVal.DecodeURIPart().Split(new char[] { ',' }))
                                    {
                                        // Int32.Parse throws FormatException for anything that is
                                        // not an integer after URI decoding.
                                        selectedValues.Add(Int32.Parse(singleE));
                                    }
                                }
                            }

                            sc.TypedValue.SetValue(MFDataType.MFDatatypeMultiSelectLookup, selectedValues.ToArray());
                        }
                    }
                    else if (searchType == ParamType.Property)
                    {
                        // The property definition ID comes from the key digits; the data type
                        // comes from the key when given, otherwise from the vault.
                        int propDef = (int)data["id"];
                        MFDataType propType;
                        if (data.ContainsKey("type"))
                        {
                            // A type character in the key avoids one vault call per condition.
                            propType = (MFDataType)data["type"];
                        }
                        else
                        {
                            // Resolve the proper property type from the property.
                            propType = this.LogicContext.Vault.PropertyDefOperations.GetPropertyDef(propDef).DataType;
                        }

                        // Sets the property conditions.
                        sc.Expression.SetPropertyValueExpression(propDef, MFParentChildBehavior.MFParentChildBehaviorNone, null);
                        // Sets the data function.
                        sc.Expression.DataPropertyValueDataFunction = (MFDataFunction)data["func"];

                        if (!string.IsNullOrEmpty(searchValue))
                        {
                            // Data is only loaded from the typed letter.
                            if (propType == MFDataType.MFDatatypeLookup)
                            {
                                // Only a value starting with "e" is treated as an external ID; a
                                // plain number stays an internal ID.
                                if (searchValue.StartsWith("e"))
                                {
                                    // Resolve the value list id.
                                    int vlId = LogicContext.Vault.PropertyDefOperations.GetPropertyDef(propDef).ValueList;
                                    int internalId = this.ExternalIdToInternal(searchValue.Substring(1), vlId);
                                    searchValue = internalId.ToString();
                                }
                            }
                            else if (propType == MFDataType.MFDatatypeMultiSelectLookup)
                            {
                                // Each comma-separated piece is resolved on its own and the pieces
                                // are joined again, e.g. "e7,4" becomes "<internal id of e7>,4".
                                string[] searchFor = searchValue.Split(new char[] { ',' });
                                string searchResult = "";

                                foreach (string searchOne in searchFor)
                                {
                                    string searchValueToUse = searchOne;
                                    if (searchValueToUse.StartsWith("e"))
                                    {
                                        // Resolve the value list id
                                        int vlId = this.LogicContext.Vault.PropertyDefOperations.GetPropertyDef(propDef).ValueList;
                                        int internalId = this.ExternalIdToInternal(searchValueToUse.Substring(1), vlId);
                                        searchValueToUse = internalId.ToString();
                                    }
                                    if (searchResult == "")
                                    {
                                        searchResult = searchValueToUse;
                                    }
                                    else
                                    {
                                        searchResult += "," + searchValueToUse;
                                    }
                                }

                                searchValue = searchResult;
                            }

                            // Remove escaping from value
                            searchValue = searchValue.DecodeURIPart();

                            // TypedValueConverter turns the string into a value of the resolved
                            // type; a value it cannot convert fails here.
                            sc.TypedValue = TypedValueConverter.ToValue(searchValue, propType);
                        }
                        else
                        {
                            // An empty value matches objects whose property is empty, typed with
                            // the property's data type.
                            sc.TypedValue.SetValueToNULL(propType);
                        }
                    }
                    else if (searchType == ParamType.ObjectType)
                    {
                        // Searches by object type definition which is not neccesarily a real object type.
                        if (searchValue.Contains("v"))
                        {
                            // the enum name is the next thing afte "ov"
                            exportedSearch = true;

                            string filterName = searchValue.Substring(1);
                            SearchCriteria sCriteria = new SearchCriteriaClass();
                            MFPredefinedSearchFilterType searchFilterType
                                      = (MFPredefinedSearchFilterType)Enum.Parse(typeof(MFPredefinedSearchFilterType), filterName, true);
                            sCriteria.PredefinedSearchFilter = searchFilterType;
                            // The filter expands to one or more conditions that are appended
                            // directly, which is why exportedSearch is set.
                            foreach (SearchCondition possc in sCriteria.GetAsSearchConditions(false, false, false))
                            {
                                scs.Add(-1, possc);
                            }
                        }
                        else
                        {
                            // Default object type (0) is handled as a regular object type condition.
                            if (searchValue == "0")
                            {
                                sc.Expression.SetStatusValueExpression(MFStatusType.MFStatusTypeObjectTypeID, null);
                                // The value "0" is mapped to the lookup value -102 rather than to
                                // object type 0.
                                sc.TypedValue.SetValue(MFDataType.MFDatatypeLookup, -102);
                            }
                            else
                            {
                                sc.Expression.SetStatusValueExpression(MFStatusType.MFStatusTypeObjectTypeID, null);
                                // Other values must be integers; int.Parse throws otherwise, and
                                // also for a null value.
                                sc.TypedValue.SetValue(MFDataType.MFDatatypeLookup, int.Parse(searchValue));
                            }
                        }
                    }
                    else if (searchType == ParamType.ObjectID)
                    {
                        sc.Expression.SetStatusValueExpression(MFStatusType.MFStatusTypeObjectID, null);
                        // The object ID is compared as an integer; a non-numeric value throws.
                        sc.TypedValue.SetValue(MFDataType.MFDatatypeInteger, int.Parse(searchValue));
                    }
                    else if (searchType == ParamType.ExportedSearch)
                    {
                        // This is an already encoded search string.
                        exportedSearch = true;
                        // The encoded string's conditions are appended to scs directly.
                        scs.AppendFromExportedSearchString(searchValue);
                    }
                    if (searchType == ParamType.Deleted)
                    {
                        // Negated forms such as "!d" are rejected, because the resulting operator
                        // would be NotEqual.
                        if (sc.ConditionType != MFConditionType.MFConditionTypeEqual)
                        {
                            throw new System.ArgumentException("The deleted condition must use equality operator");
                        }
                        if (searchValue == "include")
                        {
                            // "include" drops the deleted condition so both deleted and live
                            // objects match.
                            deleted = null;
                        }
                        else
                        {
                            // Only "true" or "false" (in any case) are accepted by bool.Parse.
                            deleted = bool.Parse(searchValue);
                        }

                    }
                    else if (!exportedSearch)
                    {
                        // The single sc instance is reused for every key, and its properties are
                        // overwritten on each pass.
                        scs.Add(-1, sc);
                    }

                }
            }

            // Add the deleted condition after the other conditions (speed).
            if (deleted.HasValue)
            {
                // Appended last, after all key conditions.
                sc.ConditionType = MFConditionType.MFConditionTypeEqual;
                sc.TypedValue.SetValue(MFDataType.MFDatatypeBoolean, deleted.Value);
                sc.Expression.SetStatusValueExpression(MFStatusType.MFStatusTypeDeleted, null);
                scs.Add(-1, sc);
            }
            return scs;
        }

        // Converts the value list item external ID to the internal ID.
        private int ExternalIdToInternal(string externalId, int valueListId)
        {
            // Create search condition.
            SearchCondition sc = new SearchCondition();
            SearchConditions scs = new SearchConditions();
            // The external ID is compared as text for equality.
            sc.TypedValue.SetValue(MFDataType.MFDatatypeText, externalId);
            sc.ConditionType = MFConditionType.MFConditionTypeEqual;
            sc.Expression.SetValueListItemExpression(MFValueListItemPropertyDef.MFValueListItemPropertyDefExternalID, MFParentChildBehavior.MFParentChildBehaviorNone, null);
            scs.Add(-1, sc);

            // Do search.
            ValueListItemSearchResults vlir = this.LogicContext.Vault.ValueListItemOperations.SearchForValueListItems(valueListId, scs, false, MFExternalDBRefreshType.MFExternalDBRefreshTypeNone);

            if (vlir.Count == 0)
            {
                // NotFoundException signals a missing item rather than returning a default ID.
                throw new NotFoundException(string.Format("Item with external ID '{0}' not found.", externalId));
            }
            //Provide first (there is supposedly just one) item's internal ID.
            return ((IValueListItem)vlir[1]).ID;
        }

        /// <summary>
        /// Returns the stored search states for the current session's context.
        /// </summary>
        [RestMethod("/views/searchstate")]
        public object GetSearchState()
        {
            return SearchInfo.UnserializeSearchInfos(this.LogicContext);
        }

        /// <summary>
        /// Stores the posted search state and always reports true; errors surface as exceptions
        /// from SerializeSearchInfos.
        /// </summary>
        [RestMethod("/views/savesearchstate", CaseSensitiveParameters = true, Method = "PUT")]
        public PrimitiveType<bool> SaveSearchState(SearchInfo searchInfo)
        {
            SearchInfo.SerializeSearchInfos(LogicContext, searchInfo);
            return true;

        }

        // The code parser that finds the operator from a key.
        public static Tree operatorParser = new Tree(new ParserTree.IParserNode[]{
      new SequentialNode( // Operators
        new ReverseNode(
        new SequentialNode(
          new MatchNode(
            // Less than, Less than or equal to
            new CharNode('<', new CharNode('<', "condition", MFConditionType.MFConditionTypeLessThan),
                new ValueNode("condition", MFConditionType.MFConditionTypeLessThanOrEqual)),
            // Greater than, Greater than or equal to
            new CharNode('>', new CharNode('>', "condition", MFConditionType.MFConditionTypeGreaterThan),
                new ValueNode("condition", MFConditionType.MFConditionTypeGreaterThanOrEqual)),
            // Matches wildcard pattern, Contains
            new CharNode('*', new CharNode('*', "condition", MFConditionType.MFConditionTypeMatchesWildcardPattern),
                new ValueNode("condition", MFConditionType.MFConditionTypeContains)),
            // Starts with
            new CharNode('^', "condition", MFConditionType.MFConditionTypeStartsWith),
            // Equals
            new ValueNode("condition", MFConditionType.MFConditionTypeEqual)
          ),
          new WhileNode("negated", new CharNode('!'))))
        ,
        // Type of search: quick, property, lookup, typed value or inner parameter.
        new MatchNode(
          // Quick search
          new CharNode('q', "search", ParamType.QuickSearch,
            new SequentialNode(
              new DictionaryNode(searchFrom, "target", true),
              new DictionaryNode(matchWords, "words", true),
              new Leaf()
              )),
          // Exported search
          new CharNode("exported", "search", ParamType.ExportedSearch),
          // Property
          new CharNode('p', "search", ParamType.Property,
            new SequentialNode(
              new DictionaryNode(propertyTypes, "type", required: true, optional : false),
              new IntegerNode("id"),
              // The data function. Optional. If it exists, it has a set of possible values from which to select
              new CharNode('f', new DictionaryNode(dataFunctions, "func", required: true, optional :true)),
              new Leaf()
              )),
          // Value list
          new CharNode("vl", "search", ParamType.ValueList,
            new SequentialNode(
              new IntegerNode("id"),
              new Leaf()
            )),
          // Typed value
          new CharNode("tv", "search", ParamType.TypedValue,
            new SequentialNode(
              new Leaf()
            )),
          // Other
          new DictionaryNode(statusSearches, "search", new Leaf())
          ))
    });

        // Code parser for separating values from their type encoding
        private static Tree valueParser = new Tree(new ParserTree.IParserNode[]{
      // This syntax is also used by PHP WA to represent the null value.
      new CharNode("$0", "null", true, new Leaf()),
      new SequentialNode(
        new StringBuilderNode("value", ""),
        new WhileNode(new StringBuilderNode("value", 1))
      )
    });

        /// <summary>
        /// Filled by the static constructor so that each supported condition type maps to its
        /// opposite in both directions.
        /// </summary>
        static Dictionary<MFConditionType, MFConditionType> negatedOperators = new Dictionary<MFConditionType, MFConditionType>();

        // Parses the operator from the key and returns the resulting condition.
        public MFConditionType GetOperator(ref string key)
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            // The remainder returned by the parser replaces the caller's key, so the caller sees
            // the key without the operator part.
            key = operatorParser.Parse(key, data);
            MFConditionType condition = (MFConditionType)data["condition"];
            // Negation is applied only when the parser recorded a "negated" count, since this
            // method supplies no default.
            if (data.ContainsKey("negated"))
            {
                for (int negated = (int)data["negated"]; negated > 0; negated--)
                {
                    condition = negatedOperators[condition];
                }
            }
            return condition;
        }

        /// <summary>
        /// Creates a user search view from the query conditions, adding the conditions of the view
        /// named in SearchIn when it is searched within a view.
        /// </summary>
        [RestMethod("/views", Method = "PUT", CaseSensitiveParameters = true)]
        public View AddView(View searchView)
        {
            MFilesAPI.View newView = new MFilesAPI.ViewClass();
            MFilesAPI.View returnedView = null;
            string viewPath = searchView.SearchIn;

            //Get all the existing searches to check against duplicates
            foreach (MFilesAPI.View eachView in LogicContext.Vault.ViewOperations.GetViews(MFViewCategory.MFViewCategoryUser))
            {
                // The name check ignores case and only considers top-level views, so a duplicate
                // name returns null instead of an error.
                if (string.Compare(searchView.Name, eachView.Name, true, CultureInfo.InvariantCulture) == 0 && !eachView.HasParent)
                {
                    return null;
                }
            }

            // Add search conditions for the view
            SearchConditions searchConditions = ParseSearchConditions(false);

            // getAllSearchConditions may throw when SearchIn points below a value list level or at
            // a view without conditions.
            newView.SearchConditions = getAllSearchConditions(viewPath, searchConditions);
            newView.Name = searchView.Name;
            // Saved as a search view, so it shows the objects its conditions match.
            newView.ViewType = MFViewType.MFViewTypeSearch;
            newView.Common = searchView.Common;

            try
            {
                //Now add the search
                returnedView = this.LogicContext.Vault.ViewOperations.AddView(newView);
            }
            catch (Exception)
            {
                throw;
            }

            // The vault-returned view is wrapped, so the response carries the ID assigned by the
            // vault.
            return new View(returnedView);
        }

        [RestMethod("/views/(:viewID)", Method = "DELETE")]
        public void RemoveView(string viewID)
        {
            try
            {
                // Convert.ToInt32 throws FormatException for a non-numeric ID before the vault is
                // called.
                LogicContext.Vault.ViewOperations.RemoveView(Convert.ToInt32(viewID));
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Replaces the conditions and Common flag of the first top-level user view with the same
        /// name (case-insensitive); returns null when none matches.
        /// </summary>
        [RestMethod("/views/updateview", Method = "PUT")]
        public View UpdateView(View newUpdatedView)
        {
            // Parsed before the views are listed so bad query input fails without touching the
            // vault.
            SearchConditions currentSearchConditions = ParseSearchConditions(false);
            Views views = LogicContext.Vault.ViewOperations.GetViews(MFViewCategory.MFViewCategoryUser);
            string viewPath = newUpdatedView.SearchIn;

            foreach (MFilesAPI.View eachView in views)
            {
                if (string.Compare(newUpdatedView.Name, eachView.Name, true, CultureInfo.InvariantCulture) == 0 && !eachView.HasParent)
                {
                    eachView.SearchConditions = getAllSearchConditions(viewPath, currentSearchConditions);
                    eachView.Common = newUpdatedView.Common;
                    // The vault's updated copy is returned, not the local edited object.
                    return new View(LogicContext.Vault.ViewOperations.UpdateView(eachView));
                }
            }

            return null;
        }

        // Gets all the seach conditions, including search within this folder 
        //Search conditions
        private SearchConditions getAllSearchConditions(string viewPath, SearchConditions currentSearchConditions)
        {
            //Get all the search conditions
            string[] delimiters = { "/", "V", "L" };
            int currSharpIndex;
            string currViewId;

            SearchConditions parentSearchConditions = new SearchConditionsClass();

            // Splitting on "/", "V" and "L" leaves the last ID as the last piece, e.g. "V3/V7"
            // gives ["", "3", "", "7"] and currViewId "7".
            string[] viewInfo = viewPath.Split(delimiters, System.StringSplitOptions.None);
            currSharpIndex = viewInfo.Length - 1;
            currViewId = viewInfo[currSharpIndex];

            //inside a view / another search
            int viewIndex = viewPath.LastIndexOf('V');
            // Comparing the last 'V' and 'L' positions tells whether the path ends in a view or in
            // a value list level beneath one.
            int valueListIndex = viewPath.LastIndexOf('L');

            // create a search condition to search this folder
            // we know that we are inside a view if there is an index of item greater than V
            // we check that the value list index must be before the index of V
            if (viewPath.Contains('V') && valueListIndex < viewIndex)
            {
                // A path ending in a delimiter gives an empty last piece, which leaves
                // parentSearchConditions empty and leads to the exception below.
                if (currViewId != "")
                {
                    parentSearchConditions = LogicContext.Vault.ViewOperations.GetView(Convert.ToInt32(currViewId)).SearchConditions;
                }

                // only add parent conditions, if they exist - we have a view folder, not a folder we know nothing about
                // Not sure if this could ever happen, but just to be safe...
                if (parentSearchConditions.Count != 0)
                {
                    foreach (SearchCondition sc in parentSearchConditions)
                    {
                        // Parent conditions go after the query conditions, so the new view matches
                        // only objects that meet both sets.
                        currentSearchConditions.Add(-1, sc);
                    }
                }

                else
                {
                    throw new Exception("Search within this folder condition is not supported for this folder");
                }

            }

            // For example "V3/L5" has 'L' after 'V' and is rejected.
            if (viewPath.Contains('V') && valueListIndex > viewIndex)
            {
                throw new Exception("Search within this folder condition is not supported for this folder");
            }

            return currentSearchConditions;
        }

        /// <summary>
        /// Fetches object versions with their properties for one batch in a single vault call and
        /// wraps each as a service structure.
        /// </summary>
        private List<ObjectVersionAndProperties> GetObjectVersionAndPropertiesOfMultipleObjects(ObjVers objVerValues)
        {
            List<ObjectVersionAndProperties> objectVersionsAndProperties =
              new List<ObjectVersionAndProperties>();
            foreach (MFilesAPI.ObjectVersionAndProperties oVAndProps in
              this.LogicContext.Vault.ObjectOperations.GetObjectVersionAndPropertiesOfMultipleObjects(objVerValues, false, true))
            {
                // Convert the M-Files API object version and properties into the service structure.
                ObjectVersionAndProperties objectVersionAndProperty = new ObjectVersionAndProperties(oVAndProps);
                objectVersionsAndProperties.Add(objectVersionAndProperty);
            }
            return objectVersionsAndProperties;
        }

        /// <summary>
        /// Writes the whole CSV response: a separator hint line, a header row of property names,
        /// one row per object, and a localized footer message. Objects are fetched in batches, and
        /// Content-Length is summed from the UTF-8 byte count of each piece written.
        /// </summary>
        private void constructExportData(IEnumerable<ObjVer> objVers,
                                         IEnumerable<string> propertyNames,
                                         List<int> propertyIds, string timezoneOffset, bool haveMoreResults, List<int> columnID)
        {
            List<ObjectVersionAndProperties> exportObjVersionAndPropsCollection = new List<ObjectVersionAndProperties>();
            // Running UTF-8 byte count of everything written, used for Content-Length.
            long result = 0;
            LocalizedResources localizedResources = I18n.GetTranslations();
            string filename = localizedResources.GetString("ExportToFile.Name");
            MFilesAPI.ObjVers api_objVerValues = new MFilesAPI.ObjVers();
            // index is the insertion position in the current batch and restarts at 0 for each new
            // batch.
            int index = 0;

            foreach (ObjVer objVer in objVers)
            {
                MFilesAPI.ObjVer api_objVer = objVer.toMFType();
                api_objVerValues.Add(index, api_objVer);
                index++;
                // A batch is sent once it holds 101 versions, e.g. 250 objects are fetched as 101,
                // 101 and 48.
                if (api_objVerValues.Count > 100)
                {
                    exportObjVersionAndPropsCollection.AddRange(GetObjectVersionAndPropertiesOfMultipleObjects(
                        api_objVerValues));
                    api_objVerValues = new MFilesAPI.ObjVers();
                    index = 0;
                }
            }
            // The last partial batch is fetched here; with no objects no vault call is made.
            if (api_objVerValues.Count > 0)
            {
                exportObjVersionAndPropsCollection.AddRange(GetObjectVersionAndPropertiesOfMultipleObjects(
                        api_objVerValues));
            }

            // Anything already buffered and any earlier headers are discarded so the response
            // holds only the CSV.
            HttpContext.Response.Clear();
            HttpContext.Response.ClearHeaders();
            HttpContext.Response.ContentType = BriviNor.Utils.MimeMapping.GetMimeMapping(".csv");
            // UTF-8 encoding is used
            HttpContext.Response.ContentEncoding = Encoding.UTF8;

            CultureInfo culture = CultureInfo.InvariantCulture;
            DateTime dt = DateTime.UtcNow;
            int tzOffset;
            // The offset is in minutes and is added to UTC; a missing or non-numeric value leaves
            // the timestamp in UTC.
            if (!String.IsNullOrEmpty(timezoneOffset) && Int32.TryParse(timezoneOffset, out tzOffset))
                dt = dt.AddMinutes(tzOffset);
            // For example a name "Export" at 14:05 becomes "Export (2024/01/02 02:05 PM).csv"
            // before escaping; the '/' and ':' characters are left to EscapeDocumentFileName.
            filename = string.Format("{0} ({1}).csv", filename, dt.ToString("yyyy/MM/dd hh:mm tt", culture));

            filename = PRIVITOR.Utils.Helper.EscapeDocumentFileName(filename, LogicContext);

            string contentDisposition = PRIVITOR.Utils.Helper.GetDispositionHeaderData("attachment", filename, LogicContext);

            HttpContext.Response.AppendHeader("Content-Disposition", contentDisposition);

            StringBuilder stringBuilder = new StringBuilder();

            try
            {
                // excel usually separates columns with commas, but sometimes it would split strings containing commas (numbers) into multiple columns
                string excelColumnSeparatorLine = "sep=," + Environment.NewLine;
                // Written first so spreadsheet programs use commas as the column separator.
                HttpContext.Response.Write(excelColumnSeparatorLine);
                result = Encoding.UTF8.GetBytes(excelColumnSeparatorLine).Count();

                // The header row goes through the same quoting and link-prefix rules as data rows.
                string cols = constructExportRow(propertyNames, stringBuilder) + Environment.NewLine;
                HttpContext.Response.Write(cols);
                result += Encoding.UTF8.GetBytes(cols).Count();

                result += exportObjectsData(exportObjVersionAndPropsCollection, propertyIds, stringBuilder, propertyNames, columnID);

                // The success message is formatted with the number of objects fetched, not the
                // number requested.
                string exportOptionStatus = String.Format(localizedResources.GetString("ExportToFile.SuccessMessage"), exportObjVersionAndPropsCollection.Count);

                if (haveMoreResults)
                    exportOptionStatus = exportOptionStatus + " " + localizedResources.GetString("ExportToFile.ResultsExceedsMessage");
                // The footer is written after the data rows, with blank lines around it.
                addIndicationMessage(exportOptionStatus);

                // Counts the newlines that addIndicationMessage writes around the message.
                result += Encoding.UTF8.GetBytes(Environment.NewLine + exportOptionStatus + Environment.NewLine).Count();

                HttpContext.Response.AppendHeader("Content-Length", result.ToString());
            }
            finally
            {
                // The response is flushed and closed even when writing fails, so nothing can be
                // appended after the export.
                HttpContext.Response.Flush();
                HttpContext.Response.Close();
            }
        }

        /// <summary>
        /// Writes the footer line; quote characters are doubled when the message contains a quote
        /// or comma.
        /// </summary>
        private void addIndicationMessage(string indicationMessage)
        {
            if (indicationMessage.IndexOfAny(new char[] { '"', ',' }) != -1)
            {
                indicationMessage = indicationMessage.Replace("\"", "\"\"");
            }
            HttpContext.Response.Write(Environment.NewLine);
            HttpContext.Response.Write(indicationMessage);
            HttpContext.Response.Write(Environment.NewLine);
        }

        /// <summary>
        /// Joins values into one CSV line using the shared builder and clears it afterwards so the
        /// next row starts empty.
        /// </summary>
        private string constructExportRow(IEnumerable<string> values, StringBuilder exportDataBuilder)
        {
            foreach (string value in values)
            {
                string csvValue = value;

                // prepend ' in front of strings that will be interpreted as hyperlinks
                string regexforLink = @"^([\+|\-|\=]|ftp://|www\.[^.]|http://|https://)|(@)";
                if (Regex.Match(value, regexforLink, RegexOptions.IgnoreCase).Success)
                    csvValue = "'" + value;

                // The quoting check looks at the original value; only values with a quote or comma
                // are wrapped, with inner quotes doubled, e.g. a"b,c becomes "a""b,c".
                if (value.IndexOfAny(new char[] { '"', ',' }) == -1)
                {
                    exportDataBuilder.Append(csvValue);
                }
                else
                {
                    exportDataBuilder.AppendFormat("\"{0}\"", csvValue.Replace("\"", "\"\""));
                }
                exportDataBuilder.Append(',');
            }
            // TrimEnd removes the separator after the last value, and would also remove further
            // trailing commas.
            string newRow = exportDataBuilder.ToString().TrimEnd(',');
            exportDataBuilder.Clear();
            return newRow;
        }

        /// <summary>
        /// Writes one CSV row per object with one cell per requested column ID and returns the
        /// UTF-8 byte count written. Non-negative IDs are property definitions; negative IDs select
        /// built-in fields.
        /// </summary>
        private long exportObjectsData(IEnumerable<ObjectVersionAndProperties> objectVersionsAndPropertiesList, List<int> propertyIds,
                                       StringBuilder exportDataBuilder, IEnumerable<string> propertyNames, IEnumerable<int> columnID)
        {
            // Declared outside the loops, so each cell sets it explicitly before use or is
            // replaced by the placeholder below.
            string value = string.Empty;
            long result = 0;

            foreach (ObjectVersionAndProperties objectVersionAndProperties in objectVersionsAndPropertiesList)
            {
                var values = new List<string>();

                // Objects with a negative class have no name property to look up, so 0 is used
                // instead.
                int namePropertyDef = (objectVersionAndProperties.ObjectVersion.Class < 0 ? 0 : LogicContext.Vault.ClassOperations.GetObjectClass(objectVersionAndProperties.ObjectVersion.Class).NamePropertyDef);
                // Counts cells in the same order as propertyIds, so that columnID can be read at
                // the same position.
                int namePropertyIndex = 0; //this is to check the column index for name property
                foreach (var propertyID in propertyIds)
                {
                    bool valueFound = false;
                    if (propertyID >= 0)
                    {
                        foreach (PropertyValue propertyValue in objectVersionAndProperties.Properties)
                        {
                            if (propertyValue.PropertyDef == propertyID)
                            {
                                // When the column for the class's name property has column ID -1,
                                // the object's title is written instead of the raw property value.
                                if (propertyValue.PropertyDef == namePropertyDef && columnID.ElementAt(namePropertyIndex) == -1)
                                {
                                    value = objectVersionAndProperties.ObjectVersion.Title;
                                }
                                else
                                {
                                    // Timestamps are parsed from their display text and converted
                                    // to server local time; other types use the display value as
                                    // shown.
                                    value = propertyValue.TypedValue.DataType == MFDataType.MFDatatypeTimestamp ? Convert.ToString(Convert.ToDateTime(propertyValue.TypedValue.DisplayValue).ToLocalTime()) : propertyValue.TypedValue.DisplayValue;
                                }
                                valueFound = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Columns with this identifier are left out of the export.
                        if (propertyID == -9999)
                        {
                            // Continue skips both the cell and the index increment, so the row has
                            // one fewer cell.
                            continue;
                        }

                        switch (propertyID)
                        {
                            // Title 
                            case -1:
                                value = objectVersionAndProperties.ObjectVersion.Title;
                                valueFound = true;
                                break;

                            // Type 
                            case -2:
                            case -19:
                                try
                                {
                                    // The type name is resolved per object through the session;
                                    // any failure yields an empty cell rather than aborting the
                                    // export.
                                    value = LogicContext.Vault.WithSessionInfo(sessionInfo => new ObjType(
                                        LogicContext.Vault.ObjectTypeOperations.GetObjectType(objectVersionAndProperties.ObjectVersion.ObjVer.Type), sessionInfo)).Name;
                                }
                                catch (Exception)
                                {
                                    value = "";
                                }
                                valueFound = true;
                                break;

                            // File size 
                            case -3:
                                // A size is written only for single-file objects, taken from the
                                // first file; other objects get an empty cell.
                                value = objectVersionAndProperties.ObjectVersion.SingleFile ?
                                    Convert.ToString(objectVersionAndProperties.ObjectVersion.Files[0].Size) : "";
                                valueFound = true;
                                break;

                            // Checked out to 
                            case -5:
                                value = Convert.ToString(objectVersionAndProperties.ObjectVersion.CheckedOutToUserName);
                                valueFound = true;
                                break;

                            // Checked out 
                            case -6:
                                // The check-out time is written only while the object is checked
                                // out.
                                value = (objectVersionAndProperties.ObjectVersion.ObjectCheckedOut) ?
                                    Convert.ToString(objectVersionAndProperties.ObjectVersion.CheckedOutAtUtc.ToLocalTime()) : "";
                                valueFound = true;
                                break;

                            // ID 
                            case -7:
                                // DisplayID is used rather than the internal ID.
                                value = Convert.ToString(objectVersionAndProperties.ObjectVersion.DisplayID);
                                valueFound = true;
                                break;

                            // Version 
                            case -8:
                                value = Convert.ToString(objectVersionAndProperties.ObjectVersion.ObjVer.Version);
                                valueFound = true;
                                break;

                            // Created 
                            case -13:
                                value = Convert.ToString(objectVersionAndProperties.ObjectVersion.CreatedUtc.ToLocalTime());
                                valueFound = true;
                                break;

                            // Modified 
                            case -14:
                                value = Convert.ToString(objectVersionAndProperties.ObjectVersion.LastModifiedUtc.ToLocalTime());
                                valueFound = true;
                                break;

                            // Unknown negative IDs leave valueFound false, so they become a blank
                            // cell.
                            default:
                                break;
                        }
                    }

                    // A single space keeps the column count fixed when a property is missing or
                    // null.
                    if (valueFound && value != null)
                    {
                        values.Add(value);
                    }
                    else
                    {
                        values.Add(" ");
                    }

                    namePropertyIndex++;
                }

                string row = constructExportRow(values.ToArray(), exportDataBuilder) + System.Environment.NewLine;
                // Each row is written as soon as it is built, so rows are not held in memory.
                HttpContext.Response.Write(row);
                result += Encoding.UTF8.GetBytes(row).Count();
            }

            return result;
        }
    }
}
