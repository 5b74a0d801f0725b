using System;
using System.Collections.Generic;
using System.Linq;
using CyviRel.Common.Types;
using System.IO;
using System.Xml.XPath;
using Acl = CyviRel.Common.Types.Acl;

namespace CyviRel.ExternalConnectorHost
{
    public interface IServerVaultDataAccess
    {
        Dictionary<string, string> GetProviderRegistrations();
        string GetFilePathOfUploadSession(CallInformation callinfo, int uploadSession);
        List<ItemSearchResult> SearchForItems(CallInformation callinfo, List<ItemSearchParameters> searchedStrings);
        SearchResultsItemCollection SearchForObjectsById(CallInformation callinfo, IEnumerable<ObjID> objects);
        ItemInfo GetValueListItem(CallInformation callinfo, int valueList, int propertyDef, int valueListItemId);
        PropertyDef GetPropertyDefinitionInfo(int propertyDef);

        string GetVaultApplicationLocalPath(Guid guidVaultApplication);

        void NotifyIndexers(
            IndexInfo indexInfo,
            IndexerEventType eventType
        );

        // Fetches the given file's text with ISearchTextExtraction.GetTextContentForFile().
        // Parameters filePath, maxLength and extractContainers are directly from ISearchTextExtraction.GetTextContentForFile.
        // Return value is the result returned by GetTextContentForFile.
        // Throws any exception thrown by GetTextContentForFile.
        string GetTextContentForFile(string filePath, int maxLength, bool extractContainers);

        // Returns the language and its confidence for the given file contents.
        LanguageDetectionResult DetectTextLanguageForFile(string fileContent);

        /// <summary>
        /// Gets the id of the item corresponding to the value list item guid.
        /// Throws FileNotFoundException if the value list is not found.
        /// Throws ArgumentException if the valueListItem is not found from the given valuelist.
        /// </summary>
        /// <param name="valueList">The value list id</param>
        /// <param name="guid">Guid of value list item as string. Must not be in brackets.</param>
        /// <returns>Value list item id.</returns>
        int GetValueListItemByGuid(int valueList, string guid);

        /// <summary>
        /// Gets the id of the property definition corresponding to the guid.
        /// Throws ArgumentException if property definition was not found.
        /// </summary>
        /// <param name="guid">Guid of property definition as string without brackets.</param>
        /// <returns>Property definition ID.</returns>
        int GetPropertyDefIdByGuid(string guid);

        /// <summary>
        /// Gets the id of the property definition corresponding to the alias.
        /// Throws ArgumentException if property definition was not found.
        /// </summary>
        /// <param name="alias">Alias of the property definition.</param>
        /// <returns>Property definition ID.</returns>
        int GetPropertyDefIdByAlias(string alias);

        /// <summary>
        /// Gets the id of the valuelist corresponding to the guid.
        /// Throws FileNotFoundException if the valuelist GUID was not found.
        /// </summary>
        /// <param name="guid">Guid of valuelist as string without brackets.</param>
        /// <returns>Valuelist ID.</returns>
        int GetValueListIdByGuid(string guid);

        /// <summary>
        /// Gets the id of the valuelist corresponding to the alias.
        /// Throws FileNotFoundException if the valuelist alias was not found.
        /// </summary>
        /// <param name="alias">Alias of the valuelist.</param>
        /// <returns>Valuelist ID.</returns>
        int GetValueListIdByAlias(string alias);

        /// <summary>
        /// Gets the id of the class corresponding to the alias.
        /// Throws ArgumentException if class was not found.
        /// </summary>
        /// <param name="alias">Alias of the class.</param>
        /// <returns>Class ID.</returns>
        int GetClassIdByAlias(string alias);

        /// <summary>
        /// Gets the id of the workflow corresponding to the alias.
        /// Throws ArgumentException if workflow was not found.
        /// </summary>
        /// <param name="alias">Alias of the workflow.</param>
        /// <returns>Workflow ID.</returns>
        int GetWorkflowIdByAlias(string alias);

        /// <summary>
        /// Gets the id of the state corresponding to the alias.
        /// Throws ArgumentException if state was not found.
        /// </summary>
        /// <param name="alias">Alias of the state.</param>
        /// <returns>State ID.</returns>
        int GetStateIdByAlias(string alias);

        /// <summary>
        /// Gets the id of the state transition corresponding to the alias.
        /// Throws ArgumentException if state transition was not found.
        /// </summary>
        /// <param name="alias">Alias of the state transition.</param>
        /// <returns>State transition ID.</returns>
        int GetStateTransitionIdByAlias(string alias);

        /// <summary>
        /// Gets the id of the user group corresponding to the alias.
        /// Throws ArgumentException if user group was not found.
        /// </summary>
        /// <param name="alias">Alias of the user group.</param>
        /// <returns>User group ID.</returns>
        int GetUserGroupIdByAlias(string alias);

        /// <summary>
        /// Gets the AccessControlList of the NACL with a given ID.
        /// Throws FileNotFoundException if the NACL with given ID was not found.
        /// </summary>
        /// <param name="naclId">ID of the NACL.</param>
        /// <returns>Access control list for the NACL.</returns>
        AccessControlList GetNaclAsAccessControlList(int naclId);

        ExtensionAuthenticationResponse GetExtensionAuthenticationFromUser(
            CallInformation callInfo,
            string repositoryId,
            string extensionDisplayName,
            PluginInfoCollection authPluginConfigurations,
            bool explicitLogin,
            out bool denyUserInteraction
        );

        ExtensionAuthenticationResponse GetExtensionAuthenticationFromCache(
            int userId,
            ExtensionAuthenticationSpecialUserType easut,
            string target,
            PluginInfoCollection authPluginConfigurations,
            bool removeIfNotSupported,
            out bool denyUserInteraction
        );

        bool IsExtensionAuthenticationSet(
            CallInformation callInfo,
            ExtensionAuthenticationSpecialUserType easut,
            string target
        );

        List<RepositoryAclSubject> ResolveRepositoryAclSubjects(
            CallInformation callInfo,
            List<RepositoryAclSubject> subjectsToResolve
        );

        IReadOnlyDictionary<int, PropertyDef> PropertyDefs { get; }
        IReadOnlyDictionary<int, Class> Classes { get; }
        IReadOnlyDictionary<int, ObjectTypeBasic> ObjectTypes { get; }

        void ClearMetadataStructureCaches();
        MFilesAPI.Vault Vault { get; }
        MFilesAPI.UserAccount GetUserAccount(int id);
        void RemoveObjects(CallInformation callinfo, IEnumerable<ObjID> objects);

        void GetLicenseDetails(
            out bool evaluationMode,
            out bool evaluationExpired,
            out string serialNumber,
            out string licenseCode
        );

        bool CheckObjectAccess(CallInformation callInfo, AccessControlList acl, Acl.ObjectAccess requiredAccess);
        bool CheckObjectTypeAccess(CallInformation callInfo, AccessControlList acl, Acl.ObjectTypeAccess requiredAccess);
        bool CheckPropertyDefAccess(CallInformation callInfo, AccessControlList acl, Acl.PropertyDefAccess requiredAccess);

        void QuickIndexModifications(
            List<ExternalQuickIndexingObject> modifiedObjects,
            List<ExternalQuickIndexingObject> destroyedObjects
        );

        bool AddOrUpdateExtensionAuthentication(
            int userId,
            ExtensionAuthenticationSpecialUserType easut,
            string system,
            string userLoginAccount,
            ExtensionAuthenticationResponse earData
        );

        bool RemoveExtensionAuthentication(
            int userId,
            ExtensionAuthenticationSpecialUserType easut,
            string system
        );

        // Converts types beteen API and Common typees
        TypedValue ConvertTypedValueFromApiToCommon(MFilesAPI.TypedValue tv);
        MFilesAPI.PropertyValue ConvertPropertyValueFromCommonToApi(PropertyValue pv);

        void AssociateUser(
            CallInformation callinfo,
            string connectionId,
            RepositoryAclSubject userIdentity,
            IEnumerable<RepositoryAclSubject> groupIdentities
        );
        void UpdateGroups(
            CallInformation callinfo,
            string connectionId,
            IEnumerable<RepositoryUserGroup> groups);
        void NotifyIndexingOptionsChange(
            CallInformation callInfo,
            string connectionId
        );
        void RequestObjectIndexerStateReset(string indexerId);
        void RequestRefreshObjectIndexers();
        void RequestObjectIndexerRefreshAndReset(List<string> indexerIds);
        void NotifyObjectChangedInRepository(List<ObjID> changedIdentities);
        void ReportException(string authorIdentity, Exception exception, bool reportAsWarning);
        void NotifyVaultStructureChange();
        void SendExtensionMethodExecutedMessage(string info);

        void ActivateGroundLinkListener();
        void DeactivateGroundLinkListener();
        void SendGroundLinkMessage(uint connectionId, byte[] messageData);
        void CloseGroundLinkConnection(uint connectionId);

        RepositoryIndexerOptionsCollection GetIndexOptionsForRepositories(List<RepositoryConnection> connections);

        void RequestVaultApplicationRestart();

        string GetVaultTempFilePath();
    }
}
