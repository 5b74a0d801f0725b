/*
 * Converts values between the connector-facing repository types and the server's own types, and
 * releases server references held by indexing results. Object identities are encoded into a single
 * server item id as the connector type name, the '!' separator and the connector id; ToObjId and
 * ToObjVer build it, and the private splitter used by the ToIdentity overloads takes it apart, so
 * both directions must keep the same format. Search results are built by resolving the connector
 * type through the mapped declaration, then filling object-level info, a repository base property
 * and, where the server type allows files, converted files. Option converters map search engine,
 * IDOL, partitioning, user-type and status enums, and they throw ArgumentException on values they
 * do not know. The class keeps no state beyond the separator constant.
 */
using CyviRel.Common.Types;
using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing;
using CyviRel.Extensibility.Authentication;
using CyviRel.Extensibility.ExternalRepositories;
using CyviRel.Extensibility.ExternalRepositories.Exceptions;
using CyviRel.Extensibility.Hosting;
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static CyviRel.Extensibility.ExternalRepositories.CrawlerResponse;
using ExternalFolderIdentity = CyviRel.Extensibility.ExternalRepositories.FolderIdentity;
using ExternalId = CyviRel.Extensibility.ExternalRepositories.Identity;
using ExternalObjectIdentity = CyviRel.Extensibility.ExternalRepositories.ObjectIdentity;
using ExternalObjectVersionInfo = CyviRel.Extensibility.ExternalRepositories.ObjectVersionInfo;
using ExternalObjectVersionIdentity = CyviRel.Extensibility.ExternalRepositories.ObjectVersionIdentity;
using ExternalObjectVersionData = CyviRel.Extensibility.ExternalRepositories.ObjectVersionData;
using ExternalFileVersionIdentity = CyviRel.Extensibility.ExternalRepositories.FileVersionIdentity;
using ExternalFileIdentity = CyviRel.Extensibility.ExternalRepositories.FileIdentity;
using ExternalObjectInfo = CyviRel.Extensibility.ExternalRepositories.ObjectFileInfo;
using PropertyValueCollection = CyviRel.Common.Types.PropertyValueCollection;


namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    /// <summary>
    /// Every member is static, and ObjectTypeSeparator is the only member that is not a method or
    /// the nested enum. The overloads pick their target by the static type of the first argument,
    /// so a caller holding a base-typed reference may reach a different overload.
    /// </summary>
    public static class ExtensionMethods
    {
        #region Disposing CyviRel server references.
        /// <summary>
        /// Here "dispose" means nulling timestamp references, not IDisposable. A null results
        /// object returns at once. A null Results list returns only after LastSeenVersion has been
        /// cleared.
        /// </summary>
        public static void Dispose(this IndexingResults<FileDataIndexingResult> results)
        {
            if (results == null)
                return;
            // This runs before the Results null check, so the watermark timestamp is released even
            // when a batch carries no per-item results.
            Dispose(results.LastSeenVersion);

            if (results.Results == null)
                return;
            foreach (var i in results.Results)
                Dispose(i);
        }
        /// <summary>
        /// This has the same shape as the file-data overload. Each element goes to the
        /// MetadataIndexingResult overload below because of the element's static type.
        /// </summary>
        public static void Dispose(this IndexingResults<MetadataIndexingResult> results)
        {
            if (results == null)
                return;
            Dispose(results.LastSeenVersion);

            if (results.Results == null)
                return;
            foreach (var i in results.Results)
                Dispose(i);
        }
        /// <summary>
        /// This has the same shape again, and each element goes to the CombinedIndexingResult
        /// overload.
        /// </summary>
        public static void Dispose(this IndexingResults<CombinedIndexingResult> results)
        {
            if (results == null)
                return;
            Dispose(results.LastSeenVersion);

            if (results.Results == null)
                return;
            foreach (var i in results.Results)
                Dispose(i);
        }
        /// <summary>
        /// Only the timestamp inside the file's LogicalVersion is cleared. The result and its File
        /// stay in place and can still be read afterwards.
        /// </summary>
        public static void Dispose(this FileDataIndexingResult result)
        {
            if (result == null)
                return;
            if (result.File == null)
                return;
            Dispose(result.File.LogicalVersion);
        }
        /// <summary>
        /// Only VersionForMIX on the object is cleared. ObjectData and the other members of the
        /// object are left untouched.
        /// </summary>
        public static void Dispose(this MetadataIndexingResult result)
        {
            if (result == null)
                return;
            if (result.Object == null)
                return;
            Dispose(result.Object.VersionForMIX);
        }
        /// <summary>
        /// Unlike the other single-result overloads, this one also drops ObjectData and
        /// IndexMetadata. The result therefore carries no indexable content after the call.
        /// </summary>
        public static void Dispose(this CombinedIndexingResult result)
        {
            if (result == null)
                return;
            if (result.Object == null)
                return;
            result.Object.ObjectData = null;
            // VersionForIX is read through IndexMetadata, so this line must run before
            // IndexMetadata is set to null on the next line. Swapping the two lines would
            // dereference null.
            Dispose(result.Object.IndexMetadata.VersionForIX);
            result.Object.IndexMetadata = null;
        }
        /// <summary>
        /// The method walks Value and then String, and stops at the first null level. Only the
        /// innermost Timestamp is set to null, so calling it twice has the same effect as calling
        /// it once.
        /// </summary>
        public static void Dispose(this LogicalTimestamp timestamp)
        {
            if (timestamp == null)
                return;
            if (timestamp.Value == null)
                return;
            if (timestamp.Value.String == null)
                return;
            timestamp.Value.String.Timestamp = null;
        }
        #endregion

        #region CyviRel type extensions
        // Type conversion extenders from connector to CyviRel.
        internal static ExternalFileVersionIdentity GetIdentity(this ObjectFile file)
        {
            // The conversion goes through ToIdentity(FileVer) below. It throws ArgumentException
            // for any FileVerType other than latest or an explicit repository file version id.
            return file.FileVersion.ToIdentity();
        }

        internal static ObjectFileInfo GetFileInfo(
            this ObjectFile file)
        {
            // CreationTime becomes CreatedAt and LastWriteTime becomes ModifiedAt. The access and
            // change times of the server file are not carried over.
            var info = new ObjectFileInfo
            {
                Identity = file.GetIdentity(),
                CreatedAt = file.CreationTime,
                ModifiedAt = file.LastWriteTime,
                Size = file.Size,
            };
            // The two precision enums share member names but are separate types, so each member is
            // compared explicitly. Any server value other than Exact or Estimate stays Unknown
            // rather than throwing.
            info.SizePrecision = CyviRel.Extensibility.ExternalRepositories.FileSizePrecision.Unknown;
            if (file.SizePrecision == CyviRel.Common.Types.FileSizePrecision.Exact)
                info.SizePrecision = CyviRel.Extensibility.ExternalRepositories.FileSizePrecision.Exact;
            else if (file.SizePrecision == CyviRel.Common.Types.FileSizePrecision.Estimate)
                info.SizePrecision = CyviRel.Extensibility.ExternalRepositories.FileSizePrecision.Estimate;

            return info;
        }
        /// <summary>
        /// Returns null when the connector type has no mapping, so callers must handle a null
        /// result. For a mapped type it can still throw if the object is invalid, if the server
        /// lacks the mapped type, or if a non-exact file size meets a client that does not allow
        /// it.
        /// </summary>
        internal static SearchResultsItem GetAsSearchResultItem(
            this ExternalObjectVersionInfo externalObjectVersion,
            RepositoryConnectorContext context)
        {
            if (!externalObjectVersion.IsValid())
                throw new ArgumentException(ErrorStrings.ObjectDetailsNotValid);

            MappedObjectTypeDeclaration typeTmp = null;
            // Lookup order matters: the exact type name is tried first, and "*" serves as a
            // catch-all. For example, with the map holding only "*", a type named "Invoice"
            // resolves to the "*" mapping instead of returning null.
            if (!context.MappedDeclaration.ObjectTypeNameMap.TryGetValue(externalObjectVersion.Type, out typeTmp)
                && !context.MappedDeclaration.ObjectTypeNameMap.TryGetValue("*", out typeTmp))
            {
                return null; // Unsupported type.
            }

            // ToObjVer resolves the type again through TryResolveObjectType on the declaration.
            // That path throws ArgumentException rather than returning null when the type cannot
            // be resolved.
            var objVer = externalObjectVersion.Identity.ToObjVer(context);
            // Both relationship directions come from the single HasRelationships value.
            // LastModified becomes the default DateTime when ModifiedAt is missing. SingleFile
            // needs both a Container file container type and a mapped object type id of 0.
            var result = new SearchResultsItem()
            {
                ObjectLevelInfo = externalObjectVersion.ToObjectLevelInfo(context),
                HasDocRelationshipsFromThis = externalObjectVersion.HasRelationships,
                HasDocRelationshipsToThis = externalObjectVersion.HasRelationships,
                Class = -107,
                LastModified = externalObjectVersion.ModifiedAt.GetValueOrDefault(),
                SingleFile = externalObjectVersion.FileContainerType == FileContainerType.Container && objVer.ObjID.Type == 0, //MFBuiltIn.Document
                Title = externalObjectVersion.Name,
                Version = objVer.Version,
                VersionDisplayName = externalObjectVersion.Identity.VersionId,
                BaseProperties = new PropertyValueCollection(),
            };
            // Truncation applies only when the target declaration opts in; otherwise a long name
            // is passed through at full length. For example, a 130-character name becomes its
            // first 100 characters.
            if (result.Title.Length > 100 && context.Declaration.Target.TruncateTooLongTexts) // 100 is MAX_FIELD_LENGTH from CyviRel.
            {
                result.Title = result.Title.Substring(0, 100);
            }
            // GetConnectionInfo is called on the connection target for each item built here.
            string repositoryIconId = context.Connection.Target.GetConnectionInfo().IconId;
            result.BaseProperties.Add(
                ObjectBaseProperties.GetRepositoryInformation(
                    context.ConnectionId,
                    context.Declaration.Target.DisplayName,
                    repositoryIconId));
            // This flag also mirrors HasRelationships, so it always agrees with the two
            // relationship fields set above.
            result.ObjectVersionFlags.HasRelatedObjects = externalObjectVersion.HasRelationships;

            ObjectTypeBasic cyvirelTypeDescription = null;
            // An unmapped connector type returns null, but a mapped type id that the server does
            // not list throws InvalidOperationException. A bad mapping therefore fails the call
            // instead of hiding the item.
            if (!context.Host.ServerVaultDataAccess.ObjectTypes.TryGetValue(typeTmp.ObjectTypeId, out cyvirelTypeDescription))
                throw new InvalidOperationException(string.Format("Object type was not found for object ID {0}.", typeTmp.ObjectTypeId));
            // When the server type cannot have files, the connector's Files are skipped without
            // any error, and the item is returned with an empty Files list.
            if (cyvirelTypeDescription.ObjectTypeFlags.CanHaveFiles)
            {
                foreach (var file in externalObjectVersion.Files)
                {
                    // The connector file identity becomes a server FileVer. A latest identity
                    // keeps only the file id, while an explicit version also keeps its version id
                    // and sort key.
                    var cyvirelFileVer = file.Identity.ToFileVer();
                    // This is the reverse of the precision mapping in GetFileInfo. Values other
                    // than Exact or Estimate become Unknown.
                    var sizePrecision = CyviRel.Common.Types.FileSizePrecision.Unknown;

                    if (file.SizePrecision == CyviRel.Extensibility.ExternalRepositories.FileSizePrecision.Exact)
                        sizePrecision = CyviRel.Common.Types.FileSizePrecision.Exact;
                    else if (file.SizePrecision == CyviRel.Extensibility.ExternalRepositories.FileSizePrecision.Estimate)
                        sizePrecision = CyviRel.Common.Types.FileSizePrecision.Estimate;

                    // Both Estimate and Unknown count as non-exact here. When the client reports
                    // no support for unknown sizes, the whole item fails with the HR exception
                    // instead of just skipping the file.
                    if (sizePrecision != CyviRel.Common.Types.FileSizePrecision.Exact && context.ClientCapabilities.UnknownFileSizeSupported == false)
                    {
                        throw new CyviRelInternalHRException(2352u);
                    }
                    // The change is written into the connector's own file object, so the caller's
                    // ExternalObjectVersionInfo also shows size 1 afterwards. An Estimate file
                    // with size 0 keeps size 0.
                    if (sizePrecision == CyviRel.Common.Types.FileSizePrecision.Unknown && file.Size == 0)
                    {
                        // CyviRel doesn't recognize files with unknown file size precision and file size 0.
                        // That's why we need to change the file size to 1.
                        file.Size = 1;
                    }
                    // The access time and last write time both take ModifiedAt, and the change
                    // time takes CreatedAt. Any missing date becomes the default DateTime.
                    var objectFile = new ObjectFile(
                        file.Name,
                        cyvirelFileVer,
                        file.Size,
                        sizePrecision,
                        creationTime: file.CreatedAt.GetValueOrDefault(),
                        accessTime: file.ModifiedAt.GetValueOrDefault(),
                        lastWriteTime: file.ModifiedAt.GetValueOrDefault(),
                        changeTime: file.CreatedAt.GetValueOrDefault(),
                        contentIsVolatile: file.ContentIsVolatile);

                    // Title and Extension are truncated independently, under the same opt-in flag
                    // that applies to the item title.
                    if (objectFile.Title.Length > 100 && context.Declaration.Target.TruncateTooLongTexts) // 100 is MAX_FIELD_LENGTH from CyviRel.
                    {
                        objectFile.Title = objectFile.Title.Substring(0, 100);
                    }
                    if (objectFile.Extension.Length > 100 && context.Declaration.Target.TruncateTooLongTexts) // 100 is MAX_FIELD_LENGTH from CyviRel.
                    {
                        objectFile.Extension = objectFile.Extension.Substring(0, 100);
                    }

                    // Files are added in the connector's order. Any exception raised for a later
                    // file discards the whole item, including files already added.
                    result.Files.Add(objectFile);
                }
            }

            return result;
        }

        /// <summary>
        /// Builds a lighter item without validation, type-map lookup, title, relationship flags or
        /// files, so it never returns null. ToObjVer can still throw ArgumentException when the
        /// type cannot be resolved.
        /// </summary>
        internal static SearchResultsItem GetAsPartialSearchResultItem(
            this ExternalObjectVersionInfo externalObjectVersion,
            RepositoryConnectorContext context)
        {
            var objVer = externalObjectVersion.Identity.ToObjVer(context);
            var result = new SearchResultsItem()
            {
                ObjectLevelInfo = externalObjectVersion.ToPartialObjectLevelInfo(context),
                Class = -107,
                LastModified = externalObjectVersion.ModifiedAt.GetValueOrDefault(),
                Version = objVer.Version,
                VersionDisplayName = externalObjectVersion.Identity.VersionId,
                BaseProperties = new PropertyValueCollection(),
            };
            // The repository information property matches the one on full items, so partial and
            // full items carry the same connection id, display name and icon.
            string repositoryIconId = context.Connection.Target.GetConnectionInfo().IconId;
            result.BaseProperties.Add(
                ObjectBaseProperties.GetRepositoryInformation(
                    context.ConnectionId,
                    context.Declaration.Target.DisplayName,
                    repositoryIconId));
            return result;
        }
        /// <summary>
        /// The result's LatestVisibleVersion stays null either when the response has none or when
        /// GetAsSearchResultItem returns null for an unmapped type. Callers cannot tell these two
        /// cases apart from the result.
        /// </summary>
        internal static VersionVisibilityCheckResult GetAsCyviRelType(this VersionVisibilityCheckResponse checkResponse, RepositoryConnectorContext context)
        {
            var requestedObjVer = checkResponse.RequestedIdentity.ToObjVer(context);

            ObjectVersionEx latestVisibleVersion = null;
            if (checkResponse.LatestVisibleVersion != null)
            {
                latestVisibleVersion = checkResponse.LatestVisibleVersion.GetAsSearchResultItem(context);
            }

            return new VersionVisibilityCheckResult()
            {
                ObjVer = requestedObjVer,
                VersionVisible = checkResponse.Visible,
                LatestVisibleVersion = latestVisibleVersion,
            };
        }

        // Type conversion extenders from CyviRel to connector.
        internal static ExternalRepositoryID ToExternalRepositoryId(this ExternalId identity, RepositoryConnectorContext context)
        {
            // The connection id is attached only to a valid identity. An invalid identity still
            // copies its Id but gets a null RepositoryConnectionId.
            var connectionId = identity.IsValid() ? context.ConnectionId : null;
            return new ExternalRepositoryID()
            {
                RepositoryConnectionId = connectionId,
                RepositoryItemId = identity.Id
            };
        }
        /// <summary>
        /// This differs from ToExternalRepositoryId: an invalid identity gets an empty string as
        /// the connection id instead of null.
        /// </summary>
        internal static ItemID ToItemId(this ExternalId identity, RepositoryConnectorContext context)
        {
            return ItemID.Unmanaged((identity.IsValid() ? context.ConnectionId : ""), identity.Id);
        }
        internal static ObjID ToObjId(this ExternalObjectIdentity identity, RepositoryConnectorContext context)
        {
            // Delegates to the overload below with the context's mapped declaration and connection
            // id. That overload does not need a full context, so it also works without one.
            return identity.ToObjId(context.MappedDeclaration, context.ConnectionId);
        }
        /// <summary>
        /// The repository item id becomes type + '!' + id; for example, type "doc" with id "42"
        /// gives "doc!42". The null check on the resolved type, not the TryResolve return value,
        /// decides whether ArgumentException is thrown.
        /// </summary>
        internal static ObjID ToObjId(this ExternalObjectIdentity identity, MappedRepositoryConnectorDeclaration declaration, string repositoryConnectionId)
        {
            MappedObjectTypeDeclaration type = null;
            declaration.TryResolveObjectType(identity.Type, out type);
            if (type == null)
                throw new ArgumentException(string.Format(ErrorStrings.UnrecognizedObjectType, identity.Type));

            // The ObjID carries the server's numeric type id, while the connector type name lives
            // inside the item id. This is what lets the ToIdentity overloads recover the original
            // connector type.
            var obj = ObjID.Unmanaged(type.ObjectTypeId, repositoryConnectionId, ConnectorIdAndTypeToCyviRelObjectId(identity.Type, identity.Id));
            return obj;
            
        }
        internal static ObjVer ToObjVer(this ExternalObjectVersionIdentity identity, RepositoryConnectorContext context)
        {
            return identity.ToObjVer(context.MappedDeclaration, context.ConnectionId);
        }
        /// <summary>
        /// A latest identity becomes ObjVerVersion.Latest and drops VersionId and SortKey. Any
        /// other identity keeps both values as an unmanaged version.
        /// </summary>
        internal static ObjVer ToObjVer(this ExternalObjectVersionIdentity identity, MappedRepositoryConnectorDeclaration declaration, string repositoryConnectionId)
        {
            var obj = identity.ToObjId(declaration, repositoryConnectionId);
            if (identity.IsLatest)
            {
                return new ObjVer(obj, ObjVerVersion.Latest());
            }
            return new ObjVer(obj, ObjVerVersion.Unmanaged(identity.VersionId, identity.SortKey));
        }
        /// <summary>
        /// A latest file identity keeps only the file id. Otherwise the file version id and sort
        /// key are kept too, and ToIdentity(FileVer) reverses this.
        /// </summary>
        internal static FileVer ToFileVer(this ExternalFileVersionIdentity identity)
        {
            if (identity.IsLatest)
            {
                return FileVer.Unmanaged(identity.Id);
            }
            return FileVer.Unmanaged(identity.Id, identity.FileVersionId, identity.SortKey);
        }
        /// <summary>
        /// CyviRelFullText maps to Legacy with no engine-specific options. Idol carries converted
        /// IDOL options, the three remaining engines get an empty EngineOptions, and any other
        /// value throws.
        /// </summary>
        internal static CyviRel.Common.Types.SearchEngineOptions ToSearchEngineOptions(
            this CyviRel.Extensibility.ExternalRepositories.SearchEngineOptions options,
            string connectionId)
        {
            switch (options.Engine)
            {
                case CyviRel.Extensibility.ExternalRepositories.SearchEngine.CyviRelFullText:
                    return new CyviRel.Common.Types.SearchEngineOptions
                    {
                        Engine = CyviRel.Common.Types.SearchEngine.Legacy
                    };
                case CyviRel.Extensibility.ExternalRepositories.SearchEngine.Idol:
                    return new CyviRel.Common.Types.SearchEngineOptions
                    {
                        Engine = CyviRel.Common.Types.SearchEngine.Idol,
                        EngineSpecificOptions = new CyviRel.Common.Types.SearchEngineOptions.EngineOptions(
                            options.Idol.ToIdolOptions(connectionId))
                    };
                case CyviRel.Extensibility.ExternalRepositories.SearchEngine.MicrosoftSearch:
                    return new CyviRel.Common.Types.SearchEngineOptions
                    {
                        Engine = CyviRel.Common.Types.SearchEngine.MicrosoftSearch,
                        EngineSpecificOptions = new CyviRel.Common.Types.SearchEngineOptions.EngineOptions()
                    };
                case CyviRel.Extensibility.ExternalRepositories.SearchEngine.Lucene:
                    return new CyviRel.Common.Types.SearchEngineOptions
                    {
                        Engine = CyviRel.Common.Types.SearchEngine.Lucene,
                        EngineSpecificOptions = new CyviRel.Common.Types.SearchEngineOptions.EngineOptions()
                    };
                case CyviRel.Extensibility.ExternalRepositories.SearchEngine.MicrosoftSearchOnline:
                    return new CyviRel.Common.Types.SearchEngineOptions
                    {
                        Engine = CyviRel.Common.Types.SearchEngine.MicrosoftSearchOnline,
                        EngineSpecificOptions = new CyviRel.Common.Types.SearchEngineOptions.EngineOptions()
                    };
                default:
                    throw new ArgumentException(string.Format("Unexpected search engine type: \"{0}\".", options.Engine), "options");
            }
        }
        /// <summary>
        /// Combined indexing decides the rule. When it is off, the result is
        /// IndexerPartitioningRule.Single and the parallel options are never read.
        /// </summary>
        internal static IndexerPartitioningRule GetPartitioningRule(this SearchIndexOptions indexOptions)
        {
            return indexOptions.IsCombinedIndexingEnabled()
                ? indexOptions.CombinedIndexingOptions.ParallelIndexing.ToPartitioningRule()
                : IndexerPartitioningRule.Single;
        }
        internal static IndexerPartitioningRule ToPartitioningRule(this ParallelIndexingOptions options)
        {
            // Always uses bucket partitioning. The count comes from ParallelIndexers and falls
            // back to 1 when the options or the value is missing; for example, ParallelIndexers 4
            // gives four buckets.
            return new IndexerPartitioningRule
            {
                PartitioningMode = IndexerPartitioningMode.Buckets,
                PartitionCount = (uint)(options?.ParallelIndexers ?? 1)
            };
        }
        /// <summary>
        /// Builds a fresh server IdolOptions from the connector settings. Fields the connector does
        /// not supply keep the defaults of a new IdolOptions, except the two fields forced at the
        /// end.
        /// </summary>
        internal static CyviRel.Common.Types.IdolOptions ToIdolOptions(
            this CyviRel.Extensibility.ExternalRepositories.IdolOptions source,
            string connectionId)
        {
            var idolOptions = new CyviRel.Common.Types.IdolOptions();

            // A null or empty override leaves PredefinedIndexName at its default, so an empty
            // string never replaces it.
            if (!string.IsNullOrEmpty(source.IndexNameOverride))
            {
                idolOptions.PredefinedIndexName = source.IndexNameOverride;
            }

            // Only the three listed IDOL versions are accepted. Any other value throws before the
            // host and ports are copied.
            switch (source.Version)
            {
                case CyviRel.Extensibility.ExternalRepositories.IdolVersion.Idol10_7:
                    idolOptions.IDOLVersion = CyviRel.Common.Types.IdolVersion.Idol10_7;
                    break;
                case CyviRel.Extensibility.ExternalRepositories.IdolVersion.Idol12_0:
                    idolOptions.IDOLVersion = CyviRel.Common.Types.IdolVersion.Idol12_0;
                    break;
                case CyviRel.Extensibility.ExternalRepositories.IdolVersion.Idol12_1:
                    idolOptions.IDOLVersion = CyviRel.Common.Types.IdolVersion.Idol12_1;
                    break;
                default:
                    throw new ArgumentException(string.Format("Unexpected IDOL version: \"{0}\".", source.Version), "source");
            }

            // Host and ports are copied without validation, so whatever the connector supplies
            // reaches the server options as is.
            idolOptions.IDOLServerHost = source.Hostname;
            idolOptions.IDOLServerIndexingPort = source.ServerIndexingPort;
            idolOptions.IDOLServerACIPort = source.ServerAciPort;
            idolOptions.DistributedACIPort = source.DistributedAciPort;
            idolOptions.DistributedACIPortForDAH = source.DistributedAciPortForDah;
            idolOptions.DistributedACIPortForDIH = source.DistributedAciPortForDih;
            idolOptions.DistributedIndexingPort = source.DistributedIndexingPort;

            // The supplementary block is optional. When it is null, every field set inside this
            // block, including the batch sizes and content limits, keeps its default.
            if (source.SupplementaryOptions != null)
            {
                var supplementaryOptions = source.SupplementaryOptions;

                idolOptions.CFSPort = supplementaryOptions.CfsPort;

                // A non-empty override string wins over the enum value, as ToAnsiEncodingString
                // shows below.
                idolOptions.ImportOriginalEncodingForANSI = ToAnsiEncodingString(
                    supplementaryOptions.ImportOriginalEncodingForAnsi,
                    supplementaryOptions.ImportOriginalEncodingForAnsiOverride);
                idolOptions.UseLA = supplementaryOptions.UseLanguageAnalyzer;

                // ContentLimits is read as part of the supplementary block. Its five values are
                // copied one to one into the matching KB and count fields.
                var searchEngineContentLimits = supplementaryOptions.ContentLimits;

                idolOptions.MaxFieldLengthKB = searchEngineContentLimits.MaxFieldLengthKb;
                idolOptions.SamplingFieldLengthKB = searchEngineContentLimits.SamplingFieldLengthKb;
                idolOptions.MaxSubFileCount = searchEngineContentLimits.MaxSubFileCount;
                idolOptions.MaxTotalSubFileLengthKB = searchEngineContentLimits.MaxTotalSubFileLengthKb;
                idolOptions.MaxTotalFileDataLengthKB = searchEngineContentLimits.MaxTotalFileDataLengthKb;

                idolOptions.DistributedIndexPropagationThreshold = supplementaryOptions.DistributedIndexPropagationThreshold;

                // The object type ids are copied into a new IntegerCollection, so later changes to
                // this collection do not show through the connector's source sequence.
                idolOptions.ObjectTypesSearchedSeparately = new IntegerCollection(
                    supplementaryOptions.ObjectTypesSearchedSeparately);

                idolOptions.UseCfs = supplementaryOptions.UseCfs;

                idolOptions.MetadataIndexingBatchSize = supplementaryOptions.MetadataIndexingBatchSize;
                idolOptions.FiledataIndexingBatchSize = supplementaryOptions.FiledataIndexingBatchSize;
            }

            // These two fields are set regardless of the input. DRE compaction during vault
            // optimization is always off, and ServerOptions is always cleared.
            idolOptions.EnableDRECompactDuringOptimizeVault = false;
            idolOptions.ServerOptions = null;

            return idolOptions;
        }

        /// <summary>
        /// A non-empty override is returned verbatim without checking it against the known tokens.
        /// Otherwise the enum maps to a fixed upper-case token, and unknown values throw; for
        /// example, no override with CyrillicKoi8 gives "CYRILLIC_KOI8".
        /// </summary>
        internal static string ToAnsiEncodingString(
            this IdolAnsiEncoding encoding,
            string encodingOverride)
        {
            if (!string.IsNullOrEmpty(encodingOverride))
                return encodingOverride;

            switch (encoding)
            {
                case IdolAnsiEncoding.Arabic:
                    return "ARABIC";
                case IdolAnsiEncoding.ArabicIso:
                    return "ARABIC_ISO";
                case IdolAnsiEncoding.ArabicMacintosh:
                    return "ARABIC_MAC";
                case IdolAnsiEncoding.Ascii:
                    return "ASCII";
                case IdolAnsiEncoding.AsciiIbm:
                    return "ASCII_IBM";
                case IdolAnsiEncoding.ChineseSimplified:
                    return "CHINESESIMPLIFIED";
                case IdolAnsiEncoding.ChineseTraditional:
                    return "CHINESETRADITIONAL";
                case IdolAnsiEncoding.Cyrillic:
                    return "CYRILLIC";
                case IdolAnsiEncoding.CyrillicDos:
                    return "CYRILLIC_DOS";
                case IdolAnsiEncoding.CyrillicIso:
                    return "CYRILLIC_ISO";
                case IdolAnsiEncoding.CyrillicKoi8:
                    return "CYRILLIC_KOI8";
                case IdolAnsiEncoding.EasternEuropean:
                    return "EASTERNEUROPEAN";
                case IdolAnsiEncoding.EasternEuropeanIso:
                    return "EASTERNEUROPEAN_ISO";
                case IdolAnsiEncoding.Euc:
                    return "EUC";
                case IdolAnsiEncoding.Greek:
                    return "GREEK";
                case IdolAnsiEncoding.GreekIso:
                    return "GREEK_ISO";
                case IdolAnsiEncoding.Hebrew:
                    return "HEBREW";
                case IdolAnsiEncoding.HebrewIso:
                    return "HEBREW_ISO";
                case IdolAnsiEncoding.Jis:
                    return "JIS";
                case IdolAnsiEncoding.Korean:
                    return "KOREAN";
                case IdolAnsiEncoding.Latin3:
                    return "LATIN3";
                case IdolAnsiEncoding.Latin5:
                    return "LATIN5";
                case IdolAnsiEncoding.Latin6:
                    return "LATIN6";
                case IdolAnsiEncoding.Latin7:
                    return "LATIN7";
                case IdolAnsiEncoding.Latin9:
                    return "LATIN9";
                case IdolAnsiEncoding.NorthernEuropean:
                    return "NORTHERNEUROPEAN";
                case IdolAnsiEncoding.NorthernEuropeanIso:
                    return "NORTHERNEUROPEAN_ISO";
                case IdolAnsiEncoding.ShiftJis:
                    return "SHIFTJIS";
                case IdolAnsiEncoding.Thai:
                    return "THAI";
                case IdolAnsiEncoding.Turkish:
                    return "TURKISH";
                case IdolAnsiEncoding.Ucs2:
                    return "UCS2";
                case IdolAnsiEncoding.Utf8:
                    return "UTF8";
                case IdolAnsiEncoding.Vietnamese:
                    return "VIETNAMESE";
                case IdolAnsiEncoding.WesternEuropean:
                    return "WESTERNEUROPEAN";
                default:
                    throw new ArgumentException(string.Format("Unexpected encoding \"{0}\"", encoding), "encoding");
            }
        }

        /// <summary>
        /// Several server user types collapse into one connector type, so the mapping cannot be
        /// reversed. Any unlisted value throws ArgumentException using the UnexpectedSystemUser
        /// error text.
        /// </summary>
        internal static CyviRel.Extensibility.ExternalRepositories.CyviRelUserType ToCyviRelUserType(this CyviRel.Common.Types.ExtensionAuthenticationSpecialUserType userType)
        {
            switch (userType)
            {
                case CyviRel.Common.Types.ExtensionAuthenticationSpecialUserType.NamedUser:
                    return CyviRel.Extensibility.ExternalRepositories.CyviRelUserType.UserSpecifiedByLoginName;
                case CyviRel.Common.Types.ExtensionAuthenticationSpecialUserType.LoggedInUser:
                    return CyviRel.Extensibility.ExternalRepositories.CyviRelUserType.LoggedInUser;
                // This case has no body and falls through, together with the two cases below, to
                // AllInternalUsers.
                case CyviRel.Common.Types.ExtensionAuthenticationSpecialUserType.AllAuthenticatedUsersExceptExtensionUser:
                // The server's own system users (indexing, permission retrieval) act for all internal users.
                case CyviRel.Common.Types.ExtensionAuthenticationSpecialUserType.Background:
                case CyviRel.Common.Types.ExtensionAuthenticationSpecialUserType.Permissions:
                    return CyviRel.Extensibility.ExternalRepositories.CyviRelUserType.AllInternalUsers;
                case CyviRel.Common.Types.ExtensionAuthenticationSpecialUserType.Guest:
                    return CyviRel.Extensibility.ExternalRepositories.CyviRelUserType.GuestUser;
                default:
                    throw new ArgumentException(string.Format(ErrorStrings.UnexpectedSystemUser, userType));
            }
        }

        /// <summary>
        /// Chooses what GetLastChangeForIndexing returns when the connector supplies no indexing
        /// timestamp.
        /// </summary>
        internal enum LastChangeUnavailable
        {
            UseZeroFileTime,
            UseObjectVersionInfoIfAvailable
        }

        /// <summary>
        /// IndexingInfo.LastChange wins whenever it is present. Only when it is missing does the
        /// fallback chosen by unavailableBehavior apply.
        /// </summary>
        internal static DateTime GetLastChangeForIndexing(
            this ExternalObjectVersionData objectData,
            LastChangeUnavailable unavailableBehavior)
        {
            if (objectData.IndexingInfo != null)
            {
                if (objectData.IndexingInfo.LastChange != null)
                    return objectData.IndexingInfo.LastChange.Value;
            }

            switch (unavailableBehavior)
            {
                case LastChangeUnavailable.UseZeroFileTime:
                    return Constants.ZeroFileTimeUtc;
                case LastChangeUnavailable.UseObjectVersionInfoIfAvailable:
                    // Returns the later of ModifiedAt and CreatedAt, with a missing value counted
                    // as the default DateTime, the earliest possible value. For example, with
                    // ModifiedAt missing and CreatedAt set, the result is CreatedAt. With both
                    // missing, the result is the default DateTime, not ZeroFileTimeUtc.
                    if (objectData.ObjectVersionInfo != null)
                    {
                        var modifiedAt = objectData.ObjectVersionInfo.ModifiedAt.GetValueOrDefault();
                        var createdAt = objectData.ObjectVersionInfo.CreatedAt.GetValueOrDefault();
                        return (modifiedAt > createdAt) ? modifiedAt : createdAt;
                    }
                    else
                    {
                        return Constants.ZeroFileTimeUtc;
                    }
                default:
                    // Any enum value outside the two members throws, using the value's name as the
                    // message.
                    throw new ArgumentException(unavailableBehavior.ToString());
            }
        }

        /// <summary>
        /// Both the encoder and the decoder below use this character. Ids that were encoded can
        /// only be decoded while this value stays the same.
        /// </summary>
        internal const char ObjectTypeSeparator = '!';

        /// <summary>
        /// The split happens at the first separator only, so a connector id may itself contain '!'.
        /// For example, "doc!a!b" gives type "doc" and id "a!b", while a string with no separator
        /// throws.
        /// </summary>
        private static void CyviRelObjectIdToConnectorIdAndType(string cyvirelId, out string connectorType, out string connectorId)
        {
            var parts = cyvirelId.Split(new[] { ObjectTypeSeparator }, 2);
            if (parts.Count() != 2)
                throw new ArgumentException(ErrorStrings.InvalidObjectIdFormat);
            connectorType = parts.First();
            connectorId = parts.Last();
        }

        /// <summary>
        /// The type is rejected if it contains the separator, because decoding splits at the first
        /// one. The id is not checked, since any separators inside it survive the split.
        /// </summary>
        private static string ConnectorIdAndTypeToCyviRelObjectId(string connectorType, string connectorId)
        {
            if (connectorType.IndexOf(ObjectTypeSeparator) >= 0)
                throw new ArgumentException(ErrorStrings.InvalidObjectIdFormat);
            return connectorType + ObjectTypeSeparator + connectorId;
        }

        /// <summary>
        /// The downcast to ObjVer works because ObjVer derives from ObjID. With includeVersion set
        /// to false, or for a plain ObjID, only type and id are decoded and the result carries no
        /// version.
        /// </summary>
        internal static ExternalObjectIdentity ToIdentity(this ObjID objId, bool includeVersion = true)
        {
            var objVer = objId as ObjVer;
            if (includeVersion && objVer != null)
            {
                return objVer.ToIdentity();
            }
            string type;
            string id;
            CyviRelObjectIdToConnectorIdAndType(objId.RepositoryItemId, out type, out id);
            return new ExternalObjectIdentity(type, id);
        }

        /// <summary>
        /// The object part is decoded without a version, and only the file part carries version
        /// information.
        /// </summary>
        internal static ObjectFileVersionIdentity ToIdentity(this ObjFileVer objFileVer)
        {
            var objectIdentity = objFileVer.ObjId.ToIdentity(includeVersion: false);
            var fileIdentity = objFileVer.FileVer.ToIdentity();
            return new ObjectFileVersionIdentity(objectIdentity, fileIdentity);
        }

        /// <summary>
        /// The folder id is reused as the object id under the type name the caller supplies.
        /// </summary>
        internal static ExternalObjectIdentity ToObjectIdentity(this ExternalFolderIdentity folder, string type)
        {
            return new ExternalObjectIdentity(type, folder.Id);
        }

        /// <summary>
        /// The id comes from the folder, while the type, version id and sort key come from
        /// objectIdentity.
        /// </summary>
        internal static ExternalObjectVersionIdentity ToObjectVersionIdentity(this ExternalFolderIdentity folderIdentity, ExternalObjectVersionIdentity objectIdentity)
        {
            return new ExternalObjectVersionIdentity(objectIdentity.Type, folderIdentity.Id, objectIdentity.VersionId, objectIdentity.SortKey);
        }

        /// <summary>
        /// This is the inverse of ToObjVer. Latest maps to the Latest helper, an explicit
        /// repository version id maps with its sort key, and any other specifier throws.
        /// </summary>
        internal static ExternalObjectVersionIdentity ToIdentity(this ObjVer objVer)
        {
            string type;
            string id;
            CyviRelObjectIdToConnectorIdAndType(objVer.RepositoryItemId, out type, out id);
            switch (objVer.Version.VersionSpecifier)
            {
                case ObjVerVersionType.Latest:
                    return CyviRel.Extensibility.Hosting.ExternalRepositories.Latest.ObjectVersionIdentity(type, id);
                case ObjVerVersionType.RepositoryObjectVersionId:
                    return new ExternalObjectVersionIdentity(type, id, objVer.Version.RepositoryObjectVersionId, objVer.Version.SortKey);
                default:
                    throw new ArgumentException(string.Format("Unexpected version specifier: {0}.", objVer.Version.VersionSpecifier));
            }
        }

        /// <summary>
        /// This is the inverse of ToFileVer, and its switch works the same way as the object
        /// version switch above.
        /// </summary>
        internal static ExternalFileVersionIdentity ToIdentity(this FileVer fv)
        {
            switch (fv.FileVerType)
            {
                case FileVerType.LatestFileVersion:
                    return CyviRel.Extensibility.Hosting.ExternalRepositories.Latest.FileVersionIdentity(fv.FileId.RepositoryFileId);
                case FileVerType.RepositoryFileVersionId:
                    return new ExternalFileVersionIdentity(fv.FileId.RepositoryFileId, fv.RepositoryFileVersionId, fv.VersionSortKey);
                default:
                    throw new ArgumentException(string.Format("Unexpected file version type: {0}", fv.FileVerType));
            }
        }

        /// <summary>
        /// Only RepositoryItemId is used; the connection id is dropped.
        /// </summary>
        internal static ExternalFolderIdentity ToFolderIdentity(this ExternalRepositoryID repositoryItemId)
        {
            return new ExternalFolderIdentity(repositoryItemId.RepositoryItemId);
        }


        /// <summary>
        /// Builds full object-level info. Folders must carry an IconId and get their own identity
        /// as the associated view id, and every object must name a parent folder.
        /// </summary>
        internal static ObjectLevelInfo ToObjectLevelInfo(
            this ExternalObjectVersionInfo source,
            RepositoryConnectorContext context)
        {
            var objVer = source.Identity.ToObjVer(context);
            ItemID assoViewId = null;
            string assoViewIconId;
            if (source.IsFolder)
            {
                if (string.IsNullOrEmpty(source.IconId))
                {
                    throw new ArgumentException("Icon not specified for object " + objVer.ToString() + " that represents a folder.");
                }
                // The associated view id comes from ToItemId, which drops the connection id if the
                // identity is invalid.
                assoViewId = source.Identity.ToItemId(context);
                assoViewIconId = source.IconId;
            }
            else
            {
                assoViewIconId = null;
            }
            // This check applies to folders and non-folders alike. An item with no parent folder
            // cannot be converted and throws ArgumentException.
            if (source.ParentFolderId == null)
            {
                throw new ArgumentException(ErrorStrings.ParentFolderIdMissing);
            }
            // The parent view always carries the context's connection id, unlike ToItemId, which
            // depends on the identity being valid.
            var parentId = ItemID.Unmanaged(context.ConnectionId, source.ParentFolderId.Id);
            // ObjID and OriginalObjID share one ObjVer, and LatestCheckedInVersion is that same
            // version. IsDeleted here comes from DeletedAt alone, whereas GetIsDeleted also checks
            // the IsDeleted flag.
            return new ObjectLevelInfo()
            {
                Created = source.CreatedAt.GetValueOrDefault(),
                ExtIDStatus = ExtIdStatus.OK,
                ExtID = source.DisplayId,
                ObjID = objVer,
                OriginalObjID = objVer,
                LatestCheckedInVersion = objVer.Version,
                AssociatedViewID = assoViewId,
                IconID = assoViewIconId,
                PrimaryViewID = parentId,
                ObjectCapabilityFlags = source.ObjectCapabilities.ToCyviRelCapabilities(),
                ItemFlags = { IsDeleted = source.DeletedAt.HasValue, IsNormal = true, HasExternalData = true, IsView = source.IsFolder },
            };
        }

        /// <summary>
        /// Sets only the identity and version fields. There are no folder, icon or parent checks,
        /// so the identity-to-ObjVer conversion is the only thing here that can throw.
        /// </summary>
        internal static ObjectLevelInfo ToPartialObjectLevelInfo(
            this ExternalObjectVersionInfo source,
            RepositoryConnectorContext context)
        {
            var objVer = source.Identity.ToObjVer(context);
            return new ObjectLevelInfo()
            {
                ExtIDStatus = ExtIdStatus.OK,
                ObjID = objVer,
                OriginalObjID = objVer,
                LatestCheckedInVersion = objVer.Version,
            };
        }

        /// <summary>
        /// Each capability is copied to the server flag of the same name, one to one, with no
        /// defaults or derived values.
        /// </summary>
        internal static ObjectCapabilityFlags ToCyviRelCapabilities(
            this ObjectCapabilities objectCapabilities)
        {
            return new ObjectCapabilityFlags()
            {
                CanHaveHistory = objectCapabilities.CanHaveHistory,
                CanHaveRelationships = objectCapabilities.CanHaveRelationships,
                EditableOldVersionDetails = objectCapabilities.EditableOldVersionDetails,
                CanBeDeleted = objectCapabilities.CanBeDeleted,
                CanBeDestroyed = objectCapabilities.CanBeDestroyed,
                CanBeUndeleted = objectCapabilities.CanBeUndeleted,
                CanBeRenamed = objectCapabilities.CanBeRenamed,
                EditableMetadata = objectCapabilities.EditableMetadata,
                EditableAssignments = objectCapabilities.EditableAssignments,
                EditableWorkflows = objectCapabilities.EditableWorkflows,
                EditableFiles = objectCapabilities.EditableFiles,
                EditableVersionComments = objectCapabilities.EditableVersionComments,
                SingleFileMultiFileConversion = objectCapabilities.SingleFileMultiFileConversion,
                AddAndRemoveFiles = objectCapabilities.AddAndRemoveFiles,
                CanChangeFileType = objectCapabilities.CanChangeFileType,
            };
        }

        /// <summary>
        /// An object counts as deleted if either the flag is set or a deletion time is present.
        /// </summary>
        internal static bool GetIsDeleted(this ExternalObjectVersionInfo objectVersionInfo)
        {
            if (objectVersionInfo.IsDeleted || objectVersionInfo.DeletedAt.HasValue)
                return true;
            return false;
        }

        /// <summary>
        /// A null connection throws ArgumentNullException. A null answer from the connector becomes
        /// the shared empty collection, so callers always get a non-null value.
        /// </summary>
        internal static AuthenticationInfoCollection GetSupportedAuthenticationsOrEmpty(
            this RemoteRef<IRepositoryConnection> connection,
            AuthenticationReason reason)
        {
            if (connection == null)
                throw new ArgumentNullException("connection");
            var result = connection.Target.GetSupportedAuthentications(reason);
            if (result == null)
                return EmptyCollections.AuthenticationInfo;
            return result;
        }
        #endregion // CyviRel types

        #region Bulk operation response extension
        /// <summary>
        /// This is a lazy iterator, so errors are trapped only as the caller enumerates. Every
        /// response is yielded, failed ones included. A sequence that is never enumerated traps
        /// nothing, and enumerating it twice traps every failure twice.
        /// </summary>
        internal static IEnumerable<UpdatedObjectVersionDataResponse> TrapErrors(
            this UpdatedObjectVersionDataResponseCollection collection, ErrorTrap trap)
        {
            foreach (var response in collection)
            {
                if (!response.Successful)
                {
                    var error = response.Error;
                    // The connector's own exception is preferred. Without one, a
                    // ConnectorException is built from the error type.
                    if (error.Exception != null)
                    {
                        trap.TrapError(error.Exception);
                    }
                    else
                    {
                        trap.TrapError(new ConnectorException(error.Type));
                    }
                }

                yield return response;
            }
        }

        /// <summary>
        /// Works like TrapErrors, but failures whose type is in errorsToIgnore are yielded without
        /// being trapped.
        /// </summary>
        internal static IEnumerable<UpdatedObjectVersionDataResponse> TrapErrorsExcept(
            this UpdatedObjectVersionDataResponseCollection collection,
            ErrorTrap trap,
            HashSet<ErrorType> errorsToIgnore)
        {
            foreach (var response in collection)
            {
                if (!response.Successful && !errorsToIgnore.Contains(response.Error.Type) )
                {
                    var error = response.Error;
                    if (error.Exception != null)
                    {
                        trap.TrapError(error.Exception);
                    }
                    else
                    {
                        trap.TrapError(new ConnectorException(error.Type));
                    }
                }

                yield return response;
            }
        }

        /// <summary>
        /// An input that is already a read-only list is returned as the same object without
        /// copying. Anything else is copied into a new list once.
        /// </summary>
        internal static IReadOnlyList<ExternalObjectVersionIdentity> ToReadOnlyList(this IEnumerable<ExternalObjectVersionIdentity> itemIds)
        {
            var list = itemIds as IReadOnlyList<ExternalObjectVersionIdentity>;
            if (list == null)
                list = itemIds.ToList();
            return list;
        }

        /// <summary>
        /// Works like the overload above, but for folder identities.
        /// </summary>
        internal static IReadOnlyList<ExternalFolderIdentity> ToReadOnlyList(this IEnumerable<ExternalFolderIdentity> itemIds)
        {
            var list = itemIds as IReadOnlyList<ExternalFolderIdentity>;
            if (list == null)
                list = itemIds.ToList();
            return list;
        }

        /// <summary>
        /// Returns false at the first requested part that is missing. Permissions are checked only
        /// when the connector supports item permissions; for example, AclRequested with
        /// NoCapabilityForItemPermissions passes even when Permissions is null. Indexing info is
        /// checked only when its usage is Required.
        /// </summary>
        internal static bool HasRequiredData(
            this ExternalObjectVersionData objectData,
            ObjectDataRequestFlags requiredData,
            RequestPartUsage indexingInfoUsage,
            PermissionsCapabilities permissionsCapabilities)
        {
            if (requiredData.ObjectInfoRequested)
            {
                if (objectData.ObjectVersionInfo == null)
                    return false;
            }

            if (requiredData.PropertyValuesRequested)
            {
                if (objectData.Properties == null)
                    return false;
            }

            if (permissionsCapabilities.SupportedForObjects != PermissionsCapabilities.PermissionsSupport.NoCapabilityForItemPermissions)
            {
                if (requiredData.AclRequested)
                {
                    if (objectData.Permissions == null)
                        return false;
                }
            }

            if (indexingInfoUsage == RequestPartUsage.Required)
            {
                if (objectData.IndexingInfo == null)
                    return false;
            }

            return true;
        }


        /// <summary>
        /// The type from the result is used when the response succeeded and has version info.
        /// Otherwise the requested identity's type is used, so failed responses still report a
        /// type.
        /// </summary>
        internal static string GetExternalType(this ObjectVersionDataResponse objectData)
        {
            if (objectData.Successful && objectData.Result.ObjectVersionInfo != null)
            {
                return objectData.Result.ObjectVersionInfo.Type;
            }
            return objectData.RequestedIdentity.Type;
        }
        #endregion

        /// <summary>
        /// This method converts the <see cref="DataAvailability"/> values to the value
        /// <see cref="IndexerDataAvailability"/>
        /// to support the used API in the implementation of a<see cref = "Crawler" />
        /// for a connector.
        /// </summary>
        /// <exception cref="ArgumentException">
        /// if <paramref name="dataAvailability"/> is an undefined enum value.
        /// </exception>
        internal static IndexerDataAvailability ToIndexerDataAvailability(
            this DataAvailability dataAvailability)
        {
            // Available maps directly, NotSet becomes Unavailable, and VersionIdentityOnly becomes
            // IndexOnly.
            switch (dataAvailability)
            {
                case DataAvailability.Available:
                    return IndexerDataAvailability.Available;
                case DataAvailability.NotSet:
                    return IndexerDataAvailability.Unavailable;
                case DataAvailability.VersionIdentityOnly:
                    return IndexerDataAvailability.IndexOnly;
                default:
                    throw new ArgumentException(dataAvailability.ToString(), "dataAvailability");
            }
        }
        /// <summary>
        /// Disconnected becomes NotConnected and UnsupportedState becomes NotSupported. Any other
        /// value throws ArgumentException with the state's name.
        /// </summary>
        internal static RepositoryConnectionStatus ToRepositoryConnectionStatus(this ConnectionState connectionState)
        {
            switch (connectionState)
            {
                case ConnectionState.Connected:
                    return RepositoryConnectionStatus.Connected;
                case ConnectionState.Disconnected:
                    return RepositoryConnectionStatus.NotConnected;
                case ConnectionState.TemporarilyOffline:
                    return RepositoryConnectionStatus.TemporarilyOffline;
                case ConnectionState.UnsupportedState:
                    return RepositoryConnectionStatus.NotSupported;
                default:
                    throw new ArgumentException(connectionState.ToString(), "connectionState");
            }
        }  

    }
}
