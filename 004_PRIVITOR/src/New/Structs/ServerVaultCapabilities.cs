/*
 * Copies the vault capability flags from the MFilesAPI object into a plain serializable class, so
 * they can be stored or sent without holding a COM object. Each field keeps the same name as its
 * source property and is copied one to one. A null source or the parameterless constructor leaves
 * every flag false.
 */
using System;

namespace BriviNor.Structs
{
    /// <summary>
    /// Every member is a public bool field, so the whole object is a flat record of on/off flags
    /// and nothing else.
    /// </summary>
    [Serializable]
    public class ServerVaultCapabilities
    {
        /// <summary>
        /// Fields start false, and they only change when the converting constructor is given a
        /// non-null source.
        /// </summary>
        public bool ApplicationTaskQueueSupported;
        public bool AsyncModifyObjectClassSupported;
        public bool AsyncNACLChangePropagationSupported;
        public bool AsyncTasksRetrievalSupported;
        public bool AutomaticMetadataSupported;
        public bool ClientHttpApiSupported;
        public bool DetectTextLanguageSupported;
        public bool EmbeddingToSalesforceSupported;
        public bool EmbeddingToSharePointSupported;
        public bool ExternalRepositoryObjectMigrationSupported;
        public bool FacetSearchSupported;
        public bool FavorFullTextSearchSupported;
        public bool FileStreamingSupported;
        public bool FindDuplicatesSupported;
        public bool GetTextContentWithOptionsSupported;
        public bool HierarchicalObjectTypePropertiesSupported;
        public bool JSONExtApplicationsSupported;
        public bool LatestVersionPublicLinkSharingSupported;
        public bool NamedValueStorageConflictDetectionSupported;
        public bool ObjectDataRetrievalInChunksSupported;
        public bool ObjectPermissionsForClientSupported;
        public bool PropertyDefSearchabilitySupported;
        public bool PublicLinkSharingSupported;
        public bool RemoveFromRecentsSupported;
        public bool ReplicationConfigurationIDSupported;
        public bool ReverseGroupingLevelSupported;
        public bool SearchOptionsSupported;
        public bool SearchReferencedValueListItemsSupported;
        public bool SettingsManagerSupported;
        public bool UndeleteUserAccountByGUIDSupported;
        /// <summary>
        /// Unlike its neighbours this name has no Supported suffix; it is copied under the same
        /// name as its source property.
        /// </summary>
        public bool UseUserVisibleACLInSearches;
        public bool VaultLoginAccountsSupported;
        public bool WebUserInterfaceSupported;
        public bool EmbeddingToGoogleGSuiteSupported;

        /// <summary>
        /// Reads each property from the given COM object once and stores it. A new capability must
        /// be added both as a field and as an assignment here, or it stays false.
        /// </summary>
        public ServerVaultCapabilities(MFilesAPI.ServerVaultCapabilities serverVaultCapabilities)
        {
            // A null source is not an error: the object is still created, with all flags false, so
            // callers get a usable "nothing supported" result.
            if (serverVaultCapabilities != null)
            {
                // The assignments follow the field order, which makes a missing flag easier to
                // spot when comparing the two lists.
                ApplicationTaskQueueSupported = serverVaultCapabilities.ApplicationTaskQueueSupported;
                AsyncModifyObjectClassSupported = serverVaultCapabilities.AsyncModifyObjectClassSupported;
                AsyncNACLChangePropagationSupported = serverVaultCapabilities.AsyncNACLChangePropagationSupported;
                AsyncTasksRetrievalSupported = serverVaultCapabilities.AsyncTasksRetrievalSupported;
                AutomaticMetadataSupported = serverVaultCapabilities.AutomaticMetadataSupported;
                ClientHttpApiSupported = serverVaultCapabilities.ClientHttpApiSupported;
                DetectTextLanguageSupported = serverVaultCapabilities.DetectTextLanguageSupported;
                EmbeddingToSalesforceSupported = serverVaultCapabilities.EmbeddingToSalesforceSupported;
                EmbeddingToSharePointSupported = serverVaultCapabilities.EmbeddingToSharePointSupported;
                ExternalRepositoryObjectMigrationSupported = serverVaultCapabilities.ExternalRepositoryObjectMigrationSupported;
                FacetSearchSupported = serverVaultCapabilities.FacetSearchSupported;
                FavorFullTextSearchSupported = serverVaultCapabilities.FavorFullTextSearchSupported;
                FileStreamingSupported = serverVaultCapabilities.FileStreamingSupported;
                FindDuplicatesSupported = serverVaultCapabilities.FindDuplicatesSupported;
                GetTextContentWithOptionsSupported = serverVaultCapabilities.GetTextContentWithOptionsSupported;
                HierarchicalObjectTypePropertiesSupported = serverVaultCapabilities.HierarchicalObjectTypePropertiesSupported;
                JSONExtApplicationsSupported = serverVaultCapabilities.JSONExtApplicationsSupported;
                LatestVersionPublicLinkSharingSupported = serverVaultCapabilities.LatestVersionPublicLinkSharingSupported;
                NamedValueStorageConflictDetectionSupported = serverVaultCapabilities.NamedValueStorageConflictDetectionSupported;
                ObjectDataRetrievalInChunksSupported = serverVaultCapabilities.ObjectDataRetrievalInChunksSupported;
                ObjectPermissionsForClientSupported = serverVaultCapabilities.ObjectPermissionsForClientSupported;
                PropertyDefSearchabilitySupported = serverVaultCapabilities.PropertyDefSearchabilitySupported;
                PublicLinkSharingSupported = serverVaultCapabilities.PublicLinkSharingSupported;
                RemoveFromRecentsSupported = serverVaultCapabilities.RemoveFromRecentsSupported;
                ReplicationConfigurationIDSupported = serverVaultCapabilities.ReplicationConfigurationIDSupported;
                ReverseGroupingLevelSupported = serverVaultCapabilities.ReverseGroupingLevelSupported;
                SearchOptionsSupported = serverVaultCapabilities.SearchOptionsSupported;
                SearchReferencedValueListItemsSupported = serverVaultCapabilities.SearchReferencedValueListItemsSupported;
                SettingsManagerSupported = serverVaultCapabilities.SettingsManagerSupported;
                UndeleteUserAccountByGUIDSupported = serverVaultCapabilities.UndeleteUserAccountByGUIDSupported;
                UseUserVisibleACLInSearches = serverVaultCapabilities.UseUserVisibleACLInSearches;
                VaultLoginAccountsSupported = serverVaultCapabilities.VaultLoginAccountsSupported;
                WebUserInterfaceSupported = serverVaultCapabilities.WebUserInterfaceSupported;
                EmbeddingToGoogleGSuiteSupported = serverVaultCapabilities.EmbeddingToGoogleGSuiteSupported;
            }
        }

        /// <summary>
        /// Used where an empty instance is needed, for example by serializers; all flags stay
        /// false.
        /// </summary>
        public ServerVaultCapabilities()
        {
        }


    }
}
