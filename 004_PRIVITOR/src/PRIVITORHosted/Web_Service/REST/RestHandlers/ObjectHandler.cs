/*
 * Serves REST endpoints that read and change vault objects: relationships, sub-objects,
 * single-object folder contents, properties, effective permissions and batched property updates.
 * Most endpoints turn the URL segments into an ObjVer with Parser.GetObjVer, call the vault
 * through LogicContext.Vault, and wrap the API objects in the BriviNor structs returned to the
 * client. Query-string flags read through GetParameter change behaviour, such as forEachObjectType
 * for sub-object searches and iconClues or forDisplay for properties. The batch update splits
 * requests into objects with a nonzero ID and the rest, runs them on a cloned vault with a data
 * push sink, then rebuilds results in request order and applies a named ACL where one is given.
 */
using MFilesAPI;
using System;
using System.Linq;
using System.Web;

using PRIVITOR.Utils;
using BriviNor.Structs;
using BriviNor.Utils;

using BriviNor.Structs.Input;
using System.Collections.Generic;
using PRIVITOR.Comparers;
using BriviNor.Structs.MFilesAPIJSON;
using ObjVer = MFilesAPI.ObjVer;
using ObjectVersion = BriviNor.Structs.ObjectVersion;
using PropertyValue = BriviNor.Structs.PropertyValue;
using TypedValue = BriviNor.Structs.TypedValue;
using Lookup = BriviNor.Structs.Lookup;
using FolderContentItems = BriviNor.Structs.FolderContentItems;
using NamedACL = BriviNor.Structs.NamedACL;
using FolderUIState = BriviNor.Structs.FolderUIState;
using SearchCondition = MFilesAPI.SearchCondition;
using ObjectVersionPermissions = MFilesAPI.ObjectVersionPermissions;
using AccessControlList = MFilesAPI.AccessControlList;
using ObjectVersionAndProperties = MFilesAPI.ObjectVersionAndProperties;


namespace PRIVITOR.RestHandlers
{
    public partial class ObjectHandler : RestHandler
    {
        /// <summary>
        /// Builds the related-object list from three sources appended in turn: filtered
        /// relationships, collection members when the object is of type 9, and a search on the
        /// object type. No duplicates are removed across the sources, so the same object can appear
        /// more than once.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/relationshipsForPropertiespane")]
        public ObjectVersion[] GetRelationshipForPropertiespane(string typeID, string objectID, string version)
        {
            ObjVer objVer = Parser.GetObjVer(typeID, objectID, version);
            var relationships = LogicContext.Vault.ObjectOperations.GetRelationships(objVer, MFRelationshipsMode.MFRelationshipsModeAll);
            System.Collections.Generic.List<ObjectVersion> results = new System.Collections.Generic.List<ObjectVersion>();
            foreach (MFilesAPI.ObjectVersion item in relationships)
            {
                // Keeps only relationship targets whose version is the latest one visible to the
                // user or that the user has checked out; other versions of related objects are
                // dropped here.
                if (!(item.ThisVersionLatestToThisUser || item.ObjectCheckedOutToThisUser)) continue;
                // Stub objects are excluded from the relationship part only; collection members
                // and search hits below are not checked with IsSpecialObject.
                if (!IsSpecialObject(item))
                {
                    results.Add(new ObjectVersion(item));
                }
            }
            //It's collection. Add it's members
            if (objVer.Type == 9)//collection
            {
                // Collection members are added without the latest-version or stub filters used
                // above.
                foreach (MFilesAPI.ObjectVersion item in LogicContext.Vault.ObjectOperations.GetCollectionMembers(objVer))
                {
                    results.Add(new ObjectVersion(item));
                }
            }
            // The condition compares a multi-select lookup expression built from the numeric
            // typeID against a lookup set holding the single item -1000.
            MFilesAPI.SearchCondition condition = new MFilesAPI.SearchCondition() { ConditionType = MFConditionType.MFConditionTypeEqual };
            MFilesAPI.Expression expression = new MFilesAPI.Expression() { };
            // int.Parse throws FormatException when typeID is not a whole number, so this endpoint
            // needs a numeric type segment.
            expression.SetTypedValueExpression(MFDataType.MFDatatypeMultiSelectLookup, int.Parse(typeID));
            MFilesAPI.Lookups lookups = new MFilesAPI.Lookups();
            MFilesAPI.Lookup lookup = new MFilesAPI.Lookup() { Item = -1000 };
            lookups.Add(-1, lookup);
            MFilesAPI.TypedValue typedValue = new MFilesAPI.TypedValue() { };
            typedValue.SetValueToMultiSelectLookup(lookups);
            condition.Set(expression, MFConditionType.MFConditionTypeEqual, typedValue);
            // Search hits are kept only when they are the latest version visible to the user and
            // not deleted; the checked-out case accepted for relationships is not accepted here.
            MFilesAPI.ObjectSearchResults searchResults = LogicContext.Vault.ObjectSearchOperations.SearchForObjectsByCondition(condition, false);
            foreach (MFilesAPI.ObjectVersion searchResult in searchResults)
            {
                if (searchResult.ThisVersionLatestToThisUser)
                {
                    if (!searchResult.Deleted)
                    {
                        results.Add(new ObjectVersion(searchResult));
                    }
                }
            }
            return results.ToArray();
        }

        /// <summary>
        /// Returns true only when the API marks the version as a stub; every other version counts
        /// as ordinary.
        /// </summary>
        protected bool IsSpecialObject(MFilesAPI.ObjectVersion objectVersion)
        {
            if (objectVersion.IsStub)
                return true;

            return false;
        }

        /// <summary>
        /// Returns all relationships, with no latest-version or stub filtering, sorted with
        /// ObjectComparer before conversion.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/relationshipsAsArray")]
        public ObjectVersion[] GetRelationshipAsArray(string typeID, string objectID, string version)
        {
            ObjVer objVer = Parser.GetObjVer(typeID, objectID, version);
            var relationships = LogicContext.Vault.ObjectOperations.GetRelationships(objVer, MFRelationshipsMode.MFRelationshipsModeAll);
            List<ObjectVersion> results = new System.Collections.Generic.List<ObjectVersion>();
            relationships.Sort(new ObjectComparer());
            foreach (MFilesAPI.ObjectVersion item in relationships)
            {
                results.Add(new ObjectVersion(item));
            }
            return results.ToArray();
        }

        /// <summary>
        /// Answers whether the current user may complete the object, read with the type fixed to
        /// 10. It is true when a user in the assigned-to property is the logged-on user or someone
        /// the logged-on user substitutes for.
        /// </summary>
        [RestMethod("/objects/(objectid)/(version)/canCompleteAssignment")]
        public PrimitiveType<bool> CanCompleteAssignment(string objectID, string version)
        {
            int assignmentTypeId = 10;
            // The version segment is passed through Parser.GetObjVer as given, so the check runs
            // against that version's properties, not always the latest one.
            PropertyValues props = LogicContext.Vault.ObjectPropertyOperations.GetProperties(Parser.GetObjVer(assignmentTypeId.ToString(), objectID, version), false);
            bool result = false;

            foreach (var item in props)
            {
                bool breakLoop = false;
                MFilesAPI.PropertyValue prop = (MFilesAPI.PropertyValue)item;
                // Only the assigned-to property is examined; all other properties are skipped.
                if (prop.PropertyDef == (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefAssignedTo)
                {
                    TypedValue value = new TypedValue(prop.TypedValue);
                    // A missing or empty assignee list ends the whole property loop, so the result
                    // stays false.
                    if (value.Lookups == null)
                        break;
                    if (value.Lookups.Length < 1)
                        break;

                    foreach (Lookup lp in value.Lookups)
                    {
                        // The user ID and the substitute check are evaluated for each lookup. For
                        // assignees 12 and 34, when the user is 34 or substitutes for 34, the
                        // second pass sets the result to true.
                        if (LogicContext.Vault.GetUserID() == lp.Item || LogicContext.Vault.WithSessionInfo<bool>(s => s.IsLoggedOnUserSubstituteOfUser(lp.Item)))
                        {
                            result = true;
                            breakLoop = true;
                            break;
                        }
                    }

                    // Leaves the property loop too, so the first matching assignee decides the
                    // result and later properties are not read.
                    if (breakLoop)
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the sub-objects found by SearchSubObjects as a plain array, sorted with
        /// ObjectComparer.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/subobjects")]
        public ObjectVersion[] GetSubobjectVersions(string typeID, string objectID, string version)
        {
            var subObjects = SearchSubObjects(typeID, objectID, version);

            var result = new System.Collections.Generic.List<ObjectVersion>();
            subObjects.Sort(new ObjectComparer());

            foreach (var objectVersion in subObjects)
                result.Add(new ObjectVersion(objectVersion));

            return result.ToArray();
        }

        /// <summary>
        /// Wraps the same sub-object search in a folder listing named "_subobjects", with UI state
        /// taken from the relationships folder location.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/subobjectsws")]
        public FolderContentItems GetSubobjects(String typeID, String objectID, String version)
        {
            var subObjects = SearchSubObjects(typeID, objectID, version);
            var viewname = "_subobjects";

            ViewModeInfo.UnserializeViewMode(LogicContext, viewname);
            FolderUIState uiStates = new FolderUIState(FolderUIStateProvider.GetUIState(new FolderInfo(MFFolderUIStateLocationType.MFFolderUIStateLocationTypeRelationships), false, LogicContext));
            // Unlike GetSubobjectVersions, the items are not sorted here; they keep the order the
            // search returned.
            return new FolderContentItems(ObjectVersion.ParseVersions(subObjects), "_subobjects", false, viewname, new ViewModeInfo(), uiStates);
        }
        /// <summary>
        /// Finds non-deleted objects whose owner property points at the given object, i.e. the
        /// sub-objects of that object's type.
        /// </summary>
        protected MFilesAPI.ObjectVersions SearchSubObjects(String typeID, String objectID, String version)
        {
            ObjVer objVer = Parser.GetObjVer(typeID, objectID, version);
            var objectType = LogicContext.Vault.ObjectTypeOperations.GetObjectType(objVer.Type);
            // The object type's OwnerPropertyDef is the property that sub-objects use to refer to
            // their owner, and it drives the first search condition.
            var subObjectsPropertyDef = objectType.OwnerPropertyDef;

            var searchConditions = new SearchConditions();            
            
            var sc = new SearchCondition();
            sc.Expression.SetPropertyValueExpression(subObjectsPropertyDef, MFParentChildBehavior.MFParentChildBehaviorNone);
            sc.ConditionType = MFConditionType.MFConditionTypeEqual;
            // The lookup copies ID, version and the external repository identity from the ObjVer,
            // so owners held in an external repository are matched as well as vault objects.
            MFilesAPI.Lookup lookup = new MFilesAPI.Lookup();
            lookup.Item = objVer.ID;
            lookup.Version = objVer.Version;
            lookup.ExternalRepositoryName = objVer.ExternalRepositoryName;
            lookup.ExternalRepositoryObjectID = objVer.ExternalRepositoryObjectID;
            lookup.VersionEx.ExternalRepositoryVersionID = objVer.VersionEx.ExternalRepositoryVersionID;
            lookup.VersionEx.Type = objVer.VersionEx.Type;
            sc.TypedValue.SetValueToLookup(lookup);
            searchConditions.Add(-1, sc);

            sc = new SearchCondition();
            // Second condition: deleted status must be false. Both conditions are added to one
            // SearchConditions set, so a result must meet both.
            sc.Expression.SetStatusValueExpression(MFStatusType.MFStatusTypeDeleted);
            sc.ConditionType = MFConditionType.MFConditionTypeEqual;
            sc.TypedValue.SetValue(MFDataType.MFDatatypeBoolean, false);
            searchConditions.Add(-1, sc);
            MFSearchFlags searchFlags = MFSearchFlags.MFSearchFlagNone;
            // Only the exact string "true" widens the search to all object types; any other value
            // or a missing parameter keeps the default flags.
            if (GetParameter("forEachObjectType", "") == "true")
            {
                searchFlags = MFSearchFlags.MFSearchFlagLookAllObjectTypes;
            }
            var searchResult = LogicContext.Vault.ObjectSearchOperations.SearchForObjectsByConditions(searchConditions, searchFlags, false);
            return searchResult.ObjectVersions;
        }

        /// <summary>
        /// Counts sub-objects by building the full folder listing through GetSubobjects and taking
        /// its item count, so it costs as much as the listing itself.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/subobjects/count")]
        public PrimitiveType<int> GetSubobjectsCount(String typeID, String objectID, String version)
        {
            var tmp = this.GetSubobjects(typeID, objectID, version);
            return tmp.Items.Length;
        }

        /// <summary>
        /// URL entry point; parses the segments and delegates to the ObjVer overload.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/mfdcontents")]
        public FolderContentItems GetMFDContents(String typeID, String objectID, String version)
        {
            ObjVer objVer = Parser.GetObjVer(typeID, objectID, version);
            return GetMFDContents(objVer);
        }

        /// <summary>
        /// Builds a folder listing that holds exactly one item, the object itself, flagged as MFD
        /// contents.
        /// </summary>
        public FolderContentItems GetMFDContents(ObjVer objVer)
        {
            // Reads the object info for the given version, asking the server to refresh it rather
            // than forcing the latest version.
            var obj = LogicContext.Vault.ObjectOperations.GetObjectInfo(objVer, false, true);

            // parentView defaults to "/" and names the folder the object is shown in.
            string currentView = GetParameter("parentView", "/");
            // The view name is the parent view plus "O"; for parentView "/V5/" it is "/V5/O", and
            // with no parameter it is "/O". The saved view mode is read under this name.
            string viewname = currentView + "O";

            FolderInfo fi = new FolderInfo(currentView, true);

            FolderUIState uiStates = null;
            // UI state is loaded only for a nonzero object ID; for ID 0 the listing is built with
            // null UI state.
            if (objVer.ID != 0)
            {
                uiStates = new FolderUIState(FolderUIStateProvider.GetUIState(fi, false, LogicContext));
            }


            ViewModeInfo viewMode = ViewModeInfo.UnserializeViewMode(LogicContext, viewname);

            return new FolderContentItems(new System.Collections.Generic.List<ObjectVersion>(1) { new ObjectVersion(obj) }, "_mfdcontents", isMFDContents: true, viewname, viewMode, uiStates);
        }

        /// <summary>
        /// URL entry point; parses the segments and delegates to the ObjVer overload, whose query
        /// flags pick the result shape.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/properties")]
        public Union<BriviNor.Structs.PropertyValue[], BriviNor.Structs.PropertiesWithIconClues> GetProperties(String typeID, String objectID, String version)
        {
            ObjVer objVer = Parser.GetObjVer(typeID, objectID, version);
            return GetProperties(objVer);
        }

        /// <summary>
        /// Returns either a plain property array or PropertiesWithIconClues, chosen by query
        /// parameters; iconClues is checked before forDisplay, so when both are "true" the
        /// icon-clue form wins.
        /// </summary>
        private Union<BriviNor.Structs.PropertyValue[], BriviNor.Structs.PropertiesWithIconClues> GetProperties(ObjVer objVer)
        {
            PropertyValues props = null;
            try
            {
                // The icon-clue form carries the parsed properties, an empty icon clue array and
                // the ObjVer they were read from.
                if (GetParameter("iconClues", "") == "true")
                {
                    props = LogicContext.Vault.ObjectPropertyOperations.GetProperties(objVer, false);
                    return new Union<BriviNor.Structs.PropertyValue[], BriviNor.Structs.PropertiesWithIconClues>(new PropertiesWithIconClues(PropertyValue.ParseProperties(props, LogicContext), new IconClue[0], new BriviNor.Structs.ObjVer(objVer)));
                }
                else if (GetParameter("forDisplay", "") == "true")
                {
                    // The display variant uses the server's display-oriented property list and
                    // parses it without LogicContext, unlike the other two branches.
                    var results = LogicContext.Vault.ObjectPropertyOperations.GetPropertiesForDisplay(objVer, false);
                    return new Union<BriviNor.Structs.PropertyValue[], BriviNor.Structs.PropertiesWithIconClues>(PropertyValue.ParseProperties(results));
                }
                else
                {
                    props = LogicContext.Vault.ObjectPropertyOperations.GetProperties(objVer, false);
                    return new Union<BriviNor.Structs.PropertyValue[], BriviNor.Structs.PropertiesWithIconClues>(PropertyValue.ParseProperties(props, LogicContext));
                }
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // COM errors whose extracted M-Files code is 11 are converted through
                // WebAccessException.ThrowFromCOMException; all other COM errors are thrown again.
                if (ErrorHelper.ExtractMFilesErrorCode(ex.Message) == 11u)
                {
                    WebAccessException.ThrowFromCOMException(ex);
                }
                else
                    throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return new Union<BriviNor.Structs.PropertyValue[], BriviNor.Structs.PropertiesWithIconClues>(PropertyValue.ParseProperties(props, LogicContext));
        }


        /// <summary>
        /// URL entry point; parses the segments and delegates to the ObjVer overload.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/effectivePermissions")]
        public BriviNor.Structs.EffectivePermissions GetEffectivePermissions(String typeID, String objectID, String version)
        {
            ObjVer objVer = Parser.GetObjVer(typeID, objectID, version);
            return GetEffectivePermissions(objVer);
        }

        /// <summary>
        /// Reads the object's ACL and asks the current session which of read, edit, delete and
        /// change-permissions it grants, returning four flags.
        /// </summary>
        public BriviNor.Structs.EffectivePermissions GetEffectivePermissions(ObjVer objVer)
        {
            ObjectVersionPermissions props = null;
            try
            {
                props = LogicContext.Vault.ObjectOperations.GetObjectPermissions(objVer);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // Same error mapping as GetProperties: M-Files error code 11 goes through
                // WebAccessException, other COM errors are thrown again.
                if (ErrorHelper.ExtractMFilesErrorCode(ex.Message) == 11u)
                {
                    WebAccessException.ThrowFromCOMException(ex);
                }
                else
                    throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            AccessControlList acl = props.AccessControlList;
            var sessInfo = LogicContext.Vault.SessionInfo;

            BriviNor.Structs.EffectivePermissions ep = new BriviNor.Structs.EffectivePermissions();
            // Each flag is an independent CheckObjectAccess call against the same ACL, so edit can
            // be true while delete is false.
            ep.Read = sessInfo.CheckObjectAccess(acl, MFObjectAccess.MFObjectAccessRead);
            ep.Edit = sessInfo.CheckObjectAccess(acl, MFObjectAccess.MFObjectAccessEdit);
            ep.Delete = sessInfo.CheckObjectAccess(acl, MFObjectAccess.MFObjectAccessDelete);
            ep.ChangePermissions = sessInfo.CheckObjectAccess(acl, MFObjectAccess.MFObjectAccessChangePermissions);

            // The session info COM object is released once all four checks are done; sessInfo must
            // not be used after this line.
            if (System.Runtime.InteropServices.Marshal.IsComObject(sessInfo)) System.Runtime.InteropServices.Marshal.ReleaseComObject(sessInfo);

            return ep;
        }

        /// <summary>
        /// PUT on /properties passes true for the name-change argument of SetProperties, so the
        /// object title may change.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/properties", Method = "PUT")]
        public ExtendedObjectVersion SetPropertiesAllowingNameChange(String typeID, String objectID, String version, System.Collections.Generic.List<BriviNor.Structs.PropertyValue> properties)
        {
            return this.SetProperties(typeID, objectID, version, true, properties);
        }

        /// <summary>
        /// Same update as above but passes false for the name-change argument.
        /// </summary>
        [RestMethod("/objects/(type)/(objectid)/(version)/propertiesnonamechange", Method = "PUT")]
        public ExtendedObjectVersion SetPropertiesDisallowingNameChange(String typeID, String objectID, String version, System.Collections.Generic.List<BriviNor.Structs.PropertyValue> properties)
        {
            return this.SetProperties(typeID, objectID, version, false, properties);
        }


        /// <summary>
        /// Updates properties of several objects in one call and returns one result per input item,
        /// in input order. Items with a nonzero ID go through one batched
        /// SetPropertiesOfMultipleObjects call; the rest are promoted or updated one at a time.
        /// </summary>
        [RestMethod("/objects/setmultipleobjproperties", Method = "PUT")]
        public ExtendedObjectVersion[] SetPropertiesAndPermissionForMultipleObjects(ObjectsUpdateInfo objectsUpdateInfo)
        {
            // Requests with a nonzero ID form the batch sent to SetPropertiesOfMultipleObjects.
            ObjectsUpdateInfo newObjectInfo = new ObjectsUpdateInfo()
            {
                ChangeACLForAllVersions = objectsUpdateInfo.ChangeACLForAllVersions,
                MultipleObjectInfo = objectsUpdateInfo.MultipleObjectInfo.Where(x=>x.ObjVer.ID != 0).ToList(),
                NamedACL = objectsUpdateInfo.NamedACL
            };
            // The remaining items, those with ID 0, are handled one by one by external repository
            // name and external object ID.
            ObjectsUpdateInfo newExtObjectInfo = new ObjectsUpdateInfo()
            {
                ChangeACLForAllVersions = objectsUpdateInfo.ChangeACLForAllVersions,
                MultipleObjectInfo = objectsUpdateInfo.MultipleObjectInfo.Except(newObjectInfo.MultipleObjectInfo).ToList(),
                NamedACL = objectsUpdateInfo.NamedACL
            };
            // Pre-sized with nulls to the input count so each result can be written back at its
            // input position. For inputs [external A, ID 5, ID 7] the slots are A at 0, 5 at 1 and
            // 7 at 2.
            System.Collections.Generic.List<ExtendedObjectVersion> modifiedObjects = new List<ExtendedObjectVersion>(new ExtendedObjectVersion[objectsUpdateInfo.MultipleObjectInfo.Count]);
            // Both groups are turned into SetPropertiesParams the same way; the external group is
            // prepared separately so it can be looped over.
            var paramsOfNewMultipleObjects = PrepareSetPropertiesParamsOfMultipleObjects(newObjectInfo);
            var paramsOfExtMultipleObjects = PrepareSetPropertiesParamsOfMultipleObjects(newExtObjectInfo);

            // All writes run on a cloned vault that carries a data push sink, so a server request
            // raised during the write is captured in sink.Request.
            var cloneforParallel = LogicContext.Vault.CloneForParallelActivity();
            ServerDataPushSink sink = new ServerDataPushSink();
            cloneforParallel.ServerDataPushOperations.SetServerDataPushSink(sink);

            ObjectVersionAndPropertiesOfMultipleObjects objOperationResult = null;
            try
            {
                foreach (SetPropertiesParams setProp in paramsOfExtMultipleObjects)
                {
                    String externalObjectID = setProp.ObjVer.ExternalRepositoryObjectID.ToString();
                    String externalRepository = setProp.ObjVer.ExternalRepositoryName.ToString();
                    // The output slot is found by matching external repository name and external
                    // object ID against the original input list.
                    int index = objectsUpdateInfo.MultipleObjectInfo.FindIndex(x => x.ObjVer.ExternalRepositoryName == externalRepository && x.ObjVer.ExternalRepositoryObjectID == externalObjectID);
                    MFilesAPI.PropertyValue objType = setProp.PropertyValuesToSet.SearchForProperty((int)MFBuiltInPropertyDef.MFBuiltInPropertyDefClass);
                    ObjectVersionAndProperties objProps;
                    // When the new values include a class property, its lookup ID decides the
                    // operation: any value other than -107 promotes the object into the vault,
                    // -107 only sets its properties. Without a class property the properties are
                    // set.
                    if (objType != null)
                    {
                        if (objType.TypedValue.GetLookupID() != -107)
                        {
                            objProps = cloneforParallel.ExternalObjectOperations.PromoteObject(setProp.ObjVer, setProp.PropertyValuesToSet);
                            modifiedObjects[index] = ExtendedObjectVersion.CreateAndFillMissingExtensionsFromServer(objProps.VersionData, objProps.Properties, GetParameter("include", ""), LogicContext);
                        }
                        else
                        {
                            objProps = cloneforParallel.ObjectPropertyOperations.SetProperties(setProp.ObjVer, setProp.PropertyValuesToSet);
                            modifiedObjects[index] = ExtendedObjectVersion.CreateAndFillMissingExtensionsFromServer(objProps.VersionData, objProps.Properties, GetParameter("include", ""), LogicContext);
                        }
                    }
                    else
                    {
                        objProps = cloneforParallel.ObjectPropertyOperations.SetProperties(setProp.ObjVer, setProp.PropertyValuesToSet);
                        modifiedObjects[index] = ExtendedObjectVersion.CreateAndFillMissingExtensionsFromServer(objProps.VersionData, objProps.Properties, GetParameter("include", ""), LogicContext);
                    }
                }
                // The batch call is skipped when no item has a nonzero ID, leaving
                // objOperationResult null.
                if(paramsOfNewMultipleObjects.Count > 0)
                {
                    objOperationResult = cloneforParallel.ObjectPropertyOperations.SetPropertiesOfMultipleObjects(paramsOfNewMultipleObjects);
                }
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                Exception exception = ex;
                // A COM error whose message contains the e-sign marker becomes an ESignException
                // built from the request captured by the sink; any other COM error is thrown as
                // is.
                if (ex.Message.Contains(ESignException.ErrorMessage))
                {
                    exception = new ESignException(sink.Request, LogicContext);
                }
                // The sink is removed from the clone before the exception leaves, just as on the
                // success path below.
                cloneforParallel.ServerDataPushOperations.SetServerDataPushSink(null);
                throw exception;
            }
            cloneforParallel.ServerDataPushOperations.SetServerDataPushSink(null);
            MFilesAPI.ObjectVersion mFObject = null;
            ObjectVersionAndProperties objectVersionAndProperties;
            // Starts at 1 because API collections are indexed from 1; this cursor walks the batch
            // results alongside the requests.
            int objOperationResultIndex = 1;
            foreach (ObjectVersionPropertiesInfo objverProps in newObjectInfo.MultipleObjectInfo)
            {
                int objectID = objverProps.ObjVer.ID;
                int index = objectsUpdateInfo.MultipleObjectInfo.FindIndex(x => x.ObjVer.ID == objectID);
                MFilesAPI.ObjVer objVerAPI = objverProps.ObjVer.toMFType();
                objectVersionAndProperties = null;

                ObjectVersionAndProperties tempObj = null;
                // Results are paired with requests by order: the next unused batch result is taken
                // when there still is one.
                if (objOperationResult != null && objOperationResult.Count > 0 && objOperationResultIndex <= objOperationResult.Count)
                {
                    tempObj = objOperationResult[objOperationResultIndex];
                }
                // A match on object ID consumes the result and advances the cursor. For requests
                // [5, 7, 9] and results [5, 9], 5 takes result 1, 7 finds 9 and is fetched from
                // the vault, 9 then takes result 2.
                if (tempObj!=null && tempObj.ObjVer.ID == objectID)
                {
                    objectVersionAndProperties = tempObj;
                    objOperationResultIndex++;
                }
                else
                {
                    try
                    {
                        // When the batch gave no matching result, the object's current version and
                        // properties are read directly from the vault.
                        objectVersionAndProperties = LogicContext.Vault.ObjectOperations.GetObjectVersionAndProperties(objVerAPI);
                    }
                    catch
                    {
                        // If that read fails, the unmatched batch result (or null) is used as the
                        // object's data.
                        objectVersionAndProperties = tempObj;
                    }
                }
                // Without a named ACL in the request, the result is built straight from the
                // version and properties obtained above.
                if (objectsUpdateInfo.NamedACL == null)
                {
                    modifiedObjects[index] = ExtendedObjectVersion.CreateAndFillMissingExtensionsFromServer(objectVersionAndProperties, GetParameter("include", ""), LogicContext);
                }
                else
                {
                    mFObject = objectVersionAndProperties.VersionData;
                    // The ACL is only applied to objects still visible after the operation and not
                    // deleted.
                    if (mFObject.VisibleAfterOperation && !mFObject.Deleted)
                    {
                        // A non-null return is a newer version produced by setting the ACL and
                        // replaces the version used in the result.
                        var newObj = UpdateACLIfNecessary(objVerAPI, mFObject.ObjVer, objectsUpdateInfo.NamedACL);
                        if (newObj != null)
                        {
                            mFObject = newObj;
                        }
                    }
                    modifiedObjects[index] = ExtendedObjectVersion.CreateAndFillMissingExtensionsFromServer(mFObject, objectVersionAndProperties.Properties, GetParameter("include", ""), LogicContext);
                }
            }
            // When external items were sent but none produced parameters, each one's latest
            // version and properties are read back so its slot is still filled.
            if (paramsOfExtMultipleObjects.Count == 0 && newExtObjectInfo.MultipleObjectInfo.Count > 0)
            {
                foreach (var objWAcl in newExtObjectInfo.MultipleObjectInfo)
                {
                    String externalObjectID = objWAcl.ObjVer.ExternalRepositoryObjectID.ToString();
                    String externalRepository = objWAcl.ObjVer.ExternalRepositoryName.ToString();
                    int index = objectsUpdateInfo.MultipleObjectInfo.FindIndex(x => x.ObjVer.ExternalRepositoryName == externalRepository && x.ObjVer.ExternalRepositoryObjectID == externalObjectID);
                    MFilesAPI.ObjVer objVerAPI = objWAcl.ObjVer.toMFType();
                    var mFObject2 = LogicContext.Vault.ObjectOperations.GetLatestObjectVersionAndProperties(objVerAPI.ObjID, true, false);
                    modifiedObjects[index] = ExtendedObjectVersion.CreateAndFillMissingExtensionsFromServer(mFObject2, GetParameter("include", ""), LogicContext);
                }
            }
            return modifiedObjects.ToArray();
        }

        /// <summary>
        /// Applies the requested named ACL to the new version when needed and returns the resulting
        /// version, or null when nothing was changed.
        /// </summary>
        private MFilesAPI.ObjectVersion UpdateACLIfNecessary(MFilesAPI.ObjVer oldObjVer, MFilesAPI.ObjVer newObjVer, NamedACL accessControlList)
        {
            var newACL = GetNACL(newObjVer);
            var oldACL = GetNACL(oldObjVer);
            // Nothing is done when the request is a named ACL whose ID already matches the new
            // version's ACL.
            if (accessControlList != null && accessControlList.IsNamedACL && newACL.ID == accessControlList.ID)
            {
                return null;
            }
            else
            {
                // The ACL is set only when JsonCompare of the new version's ACL against the old
                // one returns true.
                if (newACL.JsonCompare(oldACL))
                {
                    return SetNACL(newObjVer, false, accessControlList);
                }
            }
            // Null tells the caller to keep the version it already has.
            return null;
        }
    }
}
