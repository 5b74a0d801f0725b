using BriviNor.Structs;
using BriviNor.Utils;
using PRIVITOR.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using PRIVITOR.RestHandlers;
using BriviNor.Structs.Input;

namespace PRIVITOR.RestHandlers
{
    public partial class ObjectHandler : RestHandler {
        private const long PSEUDOVALUE_FIRSTSTATE = -102;
        public bool isTranslatedTextEffective = false;

        [RestMethod("/objects/(type)/(objectid)/(version)")]
        public BriviNor.Structs.ExtendedObjectVersion GetObject(string typeID, string objectID, string version)
        {
            var objVer = Parser.GetObjVer(typeID, objectID, version, acceptNegativeTypeID: true);
            return GetObject(objVer);
        }

        public BriviNor.Structs.ExtendedObjectVersion GetObject(MFilesAPI.ObjVer objVer)
        {
            var latest = objVer.IsLatest();
            var include = GetParameter("include", "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToArray();
            MFilesAPI.ObjectVersion objVersion = null;
            MFilesAPI.PropertyValues properties = null;
            if (include.Contains("properties"))
            {
                var fetchResult = latest
                    ? LogicContext.Vault.ObjectOperations.GetLatestObjectVersionAndProperties(objVer.ObjID, true, false)
                    : LogicContext.Vault.ObjectOperations.GetObjectVersionAndProperties(objVer, false);
                objVersion = fetchResult.VersionData;
                properties = fetchResult.Properties;
            }
            if (objVersion == null)
            {
                try
                {
                    objVersion = LogicContext.Vault.ObjectOperations.GetObjectInfo(objVer, latest, false);
                }
                catch (System.Runtime.InteropServices.COMException e)
                {
                    if (ErrorHelper.ExtractMFilesErrorCode(e.Message) == 0xB)
                    {
                        WebAccessException.ThrowFromCOMException(e);
                    }
                    else
                    {
                        throw e;
                    }
                }
                catch (System.Exception e)
                {
                    throw e;
                }
            }
            return ExtendedObjectVersion.CreateAndFillMissingExtensionsFromServer(objVersion, properties, GetParameter("include", ""), LogicContext);
        }        

        [RestMethod("/objects/byLookup", Method = "POST")]
        public BriviNor.Structs.ExtendedObjectVersion GetRelatedObject(BriviNor.Structs.Lookup lookup)
        {
            return ExtendedObjectVersion.CreateAndFillMissingExtensionsFromServer(LogicContext.Vault.ObjectOperations.GetRelatedObjectInfo(lookup.ToMFType(), false), null, GetParameter("include", ""), LogicContext);
        }
        [RestMethod("/objects/(type)/(objectid)/(version)/full", Extension = "GARTANO")]
        public BriviNor.Structs.ObjectVersionAndProperties GetFullObject(string typeID, string objectID, string version)
        {
            return new ObjectVersionAndProperties(GetObjectVersionAndProperties(typeID, objectID, version), LogicContext);
        }


        /// <summary>
        /// Returns a list of object ids that identify the referenced (parent) objects of the given object
        /// </summary>
        /// <param name="typeID"></param>
        /// <param name="objectID"></param>
        /// <param name="version"></param>
        /// <param name="referencedTypeID"></param>
        /// <returns></returns>
        [RestMethod("/objects/(type)/(objectid)/(version)/references/(int:referencedTypeID)", Deprecated = true)]
        public int[] GetObjectRefs(string typeID, string objectID, string version, string referencedTypeID)
        {
            int referencedTypeIdNumber = 0;
            if (!int.TryParse(referencedTypeID, out referencedTypeIdNumber))
            {
                throw new ArgumentException();
            }

            MFilesAPI.PropertyValues values = LogicContext.Vault.ObjectPropertyOperations.GetProperties(Parser.GetObjVer(typeID, objectID, version));
            var propDefCollection = LogicContext.Vault.PropertyDefOperations.GetPropertyDefs();
            Dictionary<int, MFilesAPI.PropertyDef> dict = new Dictionary<int, MFilesAPI.PropertyDef>();
            foreach (MFilesAPI.PropertyDef item in propDefCollection)
            {
                dict[item.ID] = item;
            }

            var references = new List<int>();

            foreach (MFilesAPI.PropertyValue item in values)
            {
                if (dict[item.PropertyDef].DataType == MFilesAPI.MFDataType.MFDatatypeLookup && dict[item.PropertyDef].ValueList == referencedTypeIdNumber)
                {
                    var pvLookup = item.TypedValue.GetValueAsLookup();
                    if (pvLookup != null)
                    {
                        references.Add(pvLookup.Item);
                    }                    
                }
                else if (dict[item.PropertyDef].DataType == MFilesAPI.MFDataType.MFDatatypeMultiSelectLookup && dict[item.PropertyDef].ValueList == referencedTypeIdNumber)
                {
                    var pvLookups = item.TypedValue.GetValueAsLookups();
                    if (pvLookups != null)
                    {
                        foreach (MFilesAPI.Lookup pvLookup in pvLookups)
                        {
                            references.Add(pvLookup.Item);
                        }
                    }
                }
            }            

            return references.ToArray();
        }

        /// <summary>
        /// Returns a list of object ids that identify the referenced (parent) objects of the given object
        /// </summary>
        /// <param name="typeID"></param>
        /// <param name="objectID"></param>
        /// <param name="version"></param>
        /// <param name="referencedTypeID"></param>
        /// <returns></returns>
        [RestMethod("/objects/(type)/(objectid)/(version)/objectReferences/(int:referencedTypeID)")]
        public string[] GetObjectReferences(string typeID, string objectID, string version, string referencedTypeID)
        {
            int referencedTypeIdNumber = 0;
            if (!int.TryParse(referencedTypeID, out referencedTypeIdNumber))
            {
                throw new ArgumentException();
            }

            MFilesAPI.PropertyValues values = LogicContext.Vault.ObjectPropertyOperations.GetProperties(Parser.GetObjVer(typeID, objectID, version));
            var propDefCollection = LogicContext.Vault.PropertyDefOperations.GetPropertyDefs();
            Dictionary<int, MFilesAPI.PropertyDef> dict = new Dictionary<int, MFilesAPI.PropertyDef>();
            foreach (MFilesAPI.PropertyDef item in propDefCollection)
            {
                dict[item.ID] = item;
            }

            var references = new List<string>();

            foreach (MFilesAPI.PropertyValue item in values)
            {
                if (dict[item.PropertyDef].DataType == MFilesAPI.MFDataType.MFDatatypeLookup && dict[item.PropertyDef].ValueList == referencedTypeIdNumber)
                {
                    var pvLookup = item.TypedValue.GetValueAsLookup();
                    if (pvLookup != null)
                    {
                        references.Add((new BriviNor.Structs.Lookup(pvLookup)).IdAsString());
                    }
                }
                else if (dict[item.PropertyDef].DataType == MFilesAPI.MFDataType.MFDatatypeMultiSelectLookup && dict[item.PropertyDef].ValueList == referencedTypeIdNumber)
                {
                    var pvLookups = item.TypedValue.GetValueAsLookups();
                    if (pvLookups != null)
                    {
                        foreach (MFilesAPI.Lookup pvLookup in pvLookups)
                        {
                            references.Add((new BriviNor.Structs.Lookup(pvLookup)).IdAsString());
                        }
                    }
                }
            }

            return references.ToArray();
        }

        /// <summary>
        /// Retrieve count of objects that reference the given object
        /// </summary>
        /// <param name="typeID"></param>
        /// <param name="objectID"></param>
        /// <param name="version"></param>
        /// <param name="referencedTypeID"></param>
        /// <returns></returns>
        [RestMethod("/objects/(type)/(objectid)/(version)/references/(int:referencedTypeID)/count")]
        public BriviNor.Structs.PrimitiveType<int> GetObjectReferencesCount(string typeID, string objectID, string version, string referencedTypeID)
        {
            return GetObjectReferences(typeID, objectID, version, referencedTypeID).Length;
        }

        #region Single Object Method
        /// <summary>
        /// Retrieve Single Object from its object id
        /// </summary>
        /// <returns></returns>
        [RestMethod("/objects/(type)/(objectid)/(version)/singleObject")]
        public BriviNor.Structs.FolderContentItems GetSingleObject(string typeID, string objectID, string version)
        {
            return getFoldercontentItems(typeID, objectID, version);
        }

        /// <summary>
        /// Retrieve Single Object from its object guid
        /// </summary>
        /// <returns></returns>
        [RestMethod("/objects/(:objectGUID)/(ver:version)/singleObject")]
        public BriviNor.Structs.FolderContentItems GetSingleObjectByGUID(string objectGUID, string version)
        {
            objectGUID = "{" + objectGUID + "}";
            Guid testGuid;

            if (!Guid.TryParse(objectGUID, out testGuid))
            {
                throw new WebAccessException("Object GUID is invalid");
            }
            var objIDByGUID = LogicContext.Vault.ObjectOperations.GetObjIDByGUID(objectGUID);
            string objectID = objIDByGUID.ID.ToString();
            string typeID = objIDByGUID.Type.ToString();

            return getFoldercontentItems(typeID, objectID, version);
        }

        private BriviNor.Structs.FolderContentItems getFoldercontentItems(string typeID, string objectID, string version)
        {
            var objVer = Parser.GetObjVer(typeID, objectID, version, acceptNegativeTypeID: true);

            MFilesAPI.ObjectVersion objectVersions = null;
            try
            {
                objectVersions = LogicContext.Vault.ObjectOperations.GetObjectInfo(objVer, objVer.IsLatest(), false);
            }
            catch (System.Runtime.InteropServices.COMException COMException)
            {
                if (ErrorHelper.ExtractMFilesErrorCode(COMException.Message) == 0xB)
                {
                    WebAccessException.ThrowFromCOMException(COMException);
                }
                else
                {
                    throw COMException;
                }
            }
            catch (System.Exception e)
            {
                throw e;
            }

            var viewCriteria = "_singleObject";
            //if the default state is not set (as it shouldn't be as there is no folder to set it) we fall back to our suggestion.  
            var viewMode = ViewModeInfo.UnserializeViewMode(LogicContext, viewCriteria);

            var uiState = new FolderUIState(FolderUIStateProvider.GetUIState(new FolderInfo("V12/T" + LogicContext.Vault.WithSessionInfo(s => s.VaultGUID).Replace("{", "").Replace("}", "") + "/I0/I0/I0/L1/L1", false), allowDynamicTypeAndClassFolders: false, logicContext: LogicContext));

            List<BriviNor.Structs.ObjectVersion> Objects = new List<BriviNor.Structs.ObjectVersion>();
            if (objectVersions != null) Objects.Add(new BriviNor.Structs.ObjectVersion(objectVersions));
            return new BriviNor.Structs.FolderContentItems(
                Objects
                , viewCriteria
                , groupByApplied: false
                , viewType: viewCriteria
                , viewMode: viewMode
                , defaultUiState: uiState
            );

        }
        #endregion

        #region History Method
        /// <summary>
        /// This method will get the history of the given object id
        /// </summary>
        /// <param name="objectID">Object ID of a specific object</param>
        /// <returns>Returns list of objectver info with propert guid, id, deleted, type, version, title</returns>
        [RestMethod("/objects/(type)/(objectid)/historyws")]
        public BriviNor.Structs.FolderContentItems GetHistory(string typeID, string objectID)
        {
            var objID = Parser.GetObjID(typeID, objectID);
            var objectVersions = LogicContext.Vault.ObjectOperations.GetHistory(objID);

            var viewCriteria = "_history";
            //if the default state is not set (as it shouldn't be as there is no folder to set it) we fall back to our suggestion.  
            var viewMode = BriviNor.Structs.ViewModeInfo.UnserializeViewMode(LogicContext, viewCriteria);

            var uiState = new BriviNor.Structs.FolderUIState(FolderUIStateProvider.GetUIState(new BriviNor.Structs.Input.FolderInfo(MFilesAPI.MFFolderUIStateLocationType.MFFolderUIStateLocationTypeHistoryView), allowDynamicTypeAndClassFolders: false, logicContext: LogicContext));
            return new BriviNor.Structs.FolderContentItems(
                BriviNor.Structs.ObjectVersion.ParseVersions(objectVersions)
                , viewCriteria
                , groupByApplied: false
                , viewType: viewCriteria
                , viewMode: viewMode
                , defaultUiState: uiState
            );
        }
        #endregion

        #region Collection Method
        /// <summary>
        /// This method will get the collection of the given object id
        /// </summary>
        /// <param name="objectID">Object ID of a specific object</param>
        /// <returns>Returns list of objectver info with propert guid, id, deleted, type, version, title</returns>
        [RestMethod("/objects/(type)/(objectid)/(version)/collectionmembers")]
        public BriviNor.Structs.FolderContentItems GetCollectionMembers(string typeID, string objectID, string version)
        {
            var objVer = Parser.GetObjVer(typeID, objectID, version);
            var objectVersions = LogicContext.Vault.ObjectOperations.GetCollectionMembers(objVer);

            var viewCriteria = "_members";
            //if the default state is not set (as it shouldn't be as there is no folder to set it) we fall back to our suggestion.  
            var viewMode = BriviNor.Structs.ViewModeInfo.UnserializeViewMode(LogicContext, viewCriteria);

            var uiState = new BriviNor.Structs.FolderUIState(FolderUIStateProvider.GetUIState(new BriviNor.Structs.Input.FolderInfo(MFilesAPI.MFFolderUIStateLocationType.MFFolderUIStateLocationTypeCollectionMemberView), allowDynamicTypeAndClassFolders: false, logicContext: LogicContext));
            return new BriviNor.Structs.FolderContentItems(
                BriviNor.Structs.ObjectVersion.ParseVersions(objectVersions)
                , viewCriteria
                , groupByApplied: false
                , viewType: viewCriteria
                , viewMode: viewMode
                , defaultUiState: uiState
            );
        }
        #endregion

        #region GetRelationshipsFolder Method
        /// <summary>
        /// This method will get the relationships of a given object ID
        /// </summary>
        /// <param name="typeID">Type ID of a specific object</param>
        /// <param name="objectID">Object ID of a specific object</param>
        /// <param name="version">Object version of a specific object</param>
        /// <returns>Returns list of objectver info with propert guid, id, deleted, type, version, title</returns>
        [RestMethod("/objects/(type)/(objectid)/(version)/relationshipsws")]
        public BriviNor.Structs.FolderContentItems GetRelationshipsFolder(string typeID, string objectID, string version)
        {
            var objVer = Parser.GetObjVer(typeID, objectID, version);
            var objectVersions = LogicContext.Vault.ObjectOperations.GetRelationshipsEx(objVer, MFilesAPI.MFRelationshipsMode.MFRelationshipsModeBoth, GetParameter("forEachObjectType", "") == "true");

            var viewCriteria = "_relationships";
            //if the default state is not set (as it shouldn't be as there is no folder to set it) we fall back to our suggestion.  
            var viewMode = BriviNor.Structs.ViewModeInfo.UnserializeViewMode(LogicContext, viewCriteria);

            var uiState = new BriviNor.Structs.FolderUIState(FolderUIStateProvider.GetUIState(new BriviNor.Structs.Input.FolderInfo(MFilesAPI.MFFolderUIStateLocationType.MFFolderUIStateLocationTypeRelationshipView), allowDynamicTypeAndClassFolders: false, logicContext: LogicContext));
            return new BriviNor.Structs.FolderContentItems(
                BriviNor.Structs.ObjectVersion.ParseVersions(objectVersions)
                , viewCriteria
                , groupByApplied: false
                , viewType: viewCriteria
                , viewMode: viewMode
                , defaultUiState: uiState
            );
        }
        #endregion

        #region GetRelationships Method
        /// <summary>
        /// This method will get the relationships of a given object ID
        /// </summary>
        /// <param name="typeID">Type ID of a specific object</param>
        /// <param name="objectID">Object ID of a specific object</param>
        /// <param name="version">Object version of a specific object</param>
        /// <returns>Returns list of objectver info with propert guid, id, deleted, type, version, title</returns>
        [RestMethod("/objects/(type)/(objectid)/(version)/relationships")]
        public BriviNor.Structs.Union<BriviNor.Structs.ObjectVersion[], BriviNor.Structs.Lookup[]> GetRelationships(string typeID, string objectID, string version)
        {
            var objVer = Parser.GetObjVer(typeID, objectID, version);
            var direction = GetParameter("direction", "both").ToLowerInvariant();
            var relationshipMode = MFilesAPI.MFRelationshipsMode.MFRelationshipsModeBoth;
            if (direction == "from")
            {
                relationshipMode = MFilesAPI.MFRelationshipsMode.MFRelationshipsModeFrom;
            }
            if (direction == "to")
            {
                relationshipMode = MFilesAPI.MFRelationshipsMode.MFRelationshipsModeTo;
            }

            var objectVersions = LogicContext.Vault.ObjectOperations.GetRelationshipsEx(objVer, relationshipMode, GetParameter("forEachObjectType", "") == "true").Cast<MFilesAPI.ObjectVersion>();
            
            

            var objTypeParam = GetParameter("objtype", "-");
            if (objTypeParam != "-")
            {
                var objTypeRestriction = Parser.ParseInteger(objTypeParam, "objtype");
                objectVersions = objectVersions.Where(ov => ov.ObjVer.Type == objTypeRestriction);
            }
            if (GetParameter("type", "objectversion").ToLower() == "objectversion")
            {
                return new BriviNor.Structs.Union<BriviNor.Structs.ObjectVersion[], BriviNor.Structs.Lookup[]>(objectVersions
                .Select(ov =>  new BriviNor.Structs.ObjectVersion(ov)).ToArray());
            }
            else
            {
                return new BriviNor.Structs.Union<BriviNor.Structs.ObjectVersion[], BriviNor.Structs.Lookup[]>(objectVersions
                    .Select(ov => new BriviNor.Structs.Lookup()
                    {
                        Deleted = ov.Deleted,
                        DisplayValue = ov.Title,
                        Hidden = false,
                        Item = ov.ObjVer.ID,
                        Version = ov.ObjVer.Version,
                        ExternalRepositoryName = ov.ObjVer.ExternalRepositoryName,
                        ExternalRepositoryObjectID = ov.ObjVer.ExternalRepositoryObjectID,
                        ExternalRepositoryObjectVersionID = ov.ObjVer.VersionEx.ExternalRepositoryVersionID,
                        VersionType = ov.ObjVer.VersionEx.Type
                    }).ToArray());
            }
        }

        /// <summary>
        /// Retrieve count of objects that the given object references or that reference the given object
        /// </summary>
        /// <param name="typeID"></param>
        /// <param name="objectID"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        [RestMethod("/objects/(type)/(objectid)/(version)/relationships/count")]
        public BriviNor.Structs.PrimitiveType<int> GetRelationshipsCount(string typeID, string objectID, string version)
        {
            var relationships = GetRelationships(typeID, objectID, version);
            if (relationships.ValueType == typeof(BriviNor.Structs.Lookup[]))
                return ((BriviNor.Structs.Lookup[])relationships.Value).Length;
            else
                return ((BriviNor.Structs.ObjectVersion[])relationships.Value).Length;

        }
        #endregion

        private void AddObjectFromLookupToVersionList(List<BriviNor.Structs.ObjectVersion> objVersions, string typeID, BriviNor.Structs.Lookup lookup, int propertyDef)
        {
            //propertyDef is to identify which property it is from of the sub property containing the object version info
            if (!lookup.Deleted || ((int)lookup.ObjectFlags & 512) == 512)
            {
                var objVer = new BriviNor.Structs.ObjectVersion();
                try
                {
                    objVer = new BriviNor.Structs.ObjectVersion(LogicContext.Vault.ObjectOperations.GetRelatedObjectInfo(lookup.ToMFType(), false));
                    objVer.propertyID = propertyDef;
                    if (!objVer.Deleted)
                        objVersions.Add(objVer);
                }
                catch (Exception exc)
                { //we can get an exception for a property, where the PropDef is a LookupType, but is on the 

                    // base property definitions object, e.g. Owning object/Assigned To
                }
            }
        }

        [RestMethod("/objects/relationshipsForObjectVersions", Method = "POST")]
        public BriviNor.Structs.RelationshipData[] GetRelationshipData(BriviNor.Structs.ObjVer[] objectVersions)
        {
            List<BriviNor.Structs.RelationshipData> versionData = new List<BriviNor.Structs.RelationshipData>();
            for (int i = 0; i < objectVersions.Length; i++)
            {
                BriviNor.Structs.RelationshipData data = new BriviNor.Structs.RelationshipData();

                var inputParam = objectVersions[i];

                //The object version used to make calls further down the relations chain (relationships to further objects)
                MFilesAPI.ObjVer objVerToUse;
                //The object version (ID + Version) that we want to be returned with the data (if we look at an older version, this can be different to the objVerToUse) 
                var returnVersion = inputParam;

                try
                {
                    objVerToUse = LogicContext.Vault.ObjectOperations.GetLatestObjVer(inputParam.toMFType().ObjID, true, false);
                }
                catch (Exception e)
                {
                    //There might be objects from name objects containing property that have been deleted
                    continue;
                }

                bool isHistoricView = Boolean.Parse(GetParameter("HistoryView", "false"));
                //If not history view we want to return back the data with the latest version (can be  handled in client but it is cheaper here)
                if (!isHistoricView)
                {
                    returnVersion = new BriviNor.Structs.ObjVer(objVerToUse);
                }

                data.fromRelationShips = GetRelationshipsFromObject(returnVersion.toMFType());
                data.toRelationships = GetRelationshipsToObject(returnVersion.toMFType());
                data.properties.Add(GetProperties(returnVersion.toMFType()));

                data.ObjVer = objectVersions[i];

                versionData.Add(data);
            }
            return versionData.ToArray();            
        }

        [RestMethod("/objects/(type)/(objectid)/(version)/relationshipsfrom")]
        public BriviNor.Structs.ObjectVersion[] GetRelationshipsFromObject(string typeID, string objectID, string version)
        {
            var objVer = Parser.GetObjVer(typeID, objectID, version);
            return GetRelationshipsFromObject(objVer);
        }

        /// <summary>
        /// Gets relationships that the given object references
        /// </summary>
        /// <param name="objVer">Object version</param>
        /// <returns>Object relationship</returns>
        private BriviNor.Structs.ObjectVersion[] GetRelationshipsFromObject(MFilesAPI.ObjVer objVer)
        {
            List<BriviNor.Structs.ObjectVersion> objVersions = new List<BriviNor.Structs.ObjectVersion>();
            foreach (var item in ((BriviNor.Structs.PropertyValue[])GetProperties(objVer).Value))
            {
                if (item.TypedValue.DataType == MFilesAPI.MFDataType.MFDatatypeLookup || item.TypedValue.DataType == MFilesAPI.MFDataType.MFDatatypeMultiSelectLookup)
                {
                    var pd = LogicContext.Vault.PropertyDefOperations.GetPropertyDef(item.PropertyDef);

                    var dependantObjType = LogicContext.Vault.ObjectTypeOperations.GetObjectType(pd.ValueList);
                    if (!dependantObjType.RealObjectType)
                        continue;

                    if (item.TypedValue.DataType == MFilesAPI.MFDataType.MFDatatypeLookup)
                    {
                        if (item.TypedValue.Lookup != null)
                        {
                            AddObjectFromLookupToVersionList(objVersions, pd.ValueList.ToString(), item.TypedValue.Lookup, item.PropertyDef);
                        }
                    }
                    else if (item.TypedValue.DataType == MFilesAPI.MFDataType.MFDatatypeMultiSelectLookup)
                    {
                        if (item.TypedValue.Lookups != null)
                        {
                            foreach (BriviNor.Structs.Lookup lookup in item.TypedValue.Lookups)
                                AddObjectFromLookupToVersionList(objVersions, pd.ValueList.ToString(), lookup, item.PropertyDef);
                        }
                    }
                }
            }
            return objVersions.ToArray();
        }

        [RestMethod("/objects/(type)/(objectid)/(version)/relationshipsto")]
        public BriviNor.Structs.ObjectVersion[] GetRelationshipsToObject(string typeID, string objectID, string version)
        {
            var objVer = Parser.GetObjVer(typeID, objectID, version);
            return GetRelationshipsToObject(objVer);
        }

        /// <summary>
        /// Gets the relationships to a given object version - objects that reference a given object
        /// </summary>
        /// <param name="objVer">The objver</param>
        /// <returns>OBjects that reference a given object</returns>
        private BriviNor.Structs.ObjectVersion[] GetRelationshipsToObject(MFilesAPI.ObjVer objVer)
        {
            List<BriviNor.Structs.ObjectVersion> objVersions = new List<BriviNor.Structs.ObjectVersion>();
            MFilesAPI.SearchConditions conditions = new MFilesAPI.SearchConditionsClass();
            MFilesAPI.SearchCondition searchCondition = new MFilesAPI.SearchConditionClass();
            MFilesAPI.Lookups lookups = new MFilesAPI.LookupsClass();
            MFilesAPI.Lookup lookup = new MFilesAPI.LookupClass();
            lookup.Item = objVer.ID;
            lookup.ExternalRepositoryName = objVer.ExternalRepositoryName;
            lookup.ExternalRepositoryObjectID = objVer.ExternalRepositoryObjectID;
            lookups.Add(-1, lookup);
            MFilesAPI.Lookup lookup2 = new MFilesAPI.LookupClass();
            lookup2.Item = -1000;
            lookups.Add(-1, lookup2);
            MFilesAPI.TypedValue val = new MFilesAPI.TypedValueClass();
            val.SetValueToMultiSelectLookup(lookups);
            searchCondition.ConditionType = MFilesAPI.MFConditionType.MFConditionTypeEqual;
            MFilesAPI.Expression expr = new MFilesAPI.ExpressionClass();
            expr.SetTypedValueExpression(MFilesAPI.MFDataType.MFDatatypeMultiSelectLookup, objVer.Type, MFilesAPI.MFParentChildBehavior.MFParentChildBehaviorNone, null);
            searchCondition.Set(expr, MFilesAPI.MFConditionType.MFConditionTypeEqual, val);
            conditions.Add(-1, searchCondition);
            MFilesAPI.MFSearchFlags searchFlags = MFilesAPI.MFSearchFlags.MFSearchFlagDisableRelevancyRanking;
            foreach (MFilesAPI.ObjectVersion objVersionEx in LogicContext.Vault.ObjectSearchOperations.SearchForObjectsByConditionsEx(conditions, searchFlags, false, 51, 60))
            {
                if (objVersionEx.ThisVersionLatestToThisUser && !objVersionEx.Deleted)
                    objVersions.Add(new BriviNor.Structs.ObjectVersion(objVersionEx));
            }
            return objVersions.ToArray();
        }
    }
}
