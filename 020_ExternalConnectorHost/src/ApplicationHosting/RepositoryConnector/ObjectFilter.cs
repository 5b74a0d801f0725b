/*
 * Decides which external repository objects are hidden because one of their files has an excluded
 * extension, and replaces such objects with not-found responses. Filtering is on only when the
 * feature flag is set and the connection does not report native filtering; when it is off, every
 * public method passes input through unchanged. The two constructors build the same map from
 * external object type to excluded extensions, one from a remote declaration and one from a mapped
 * declaration. A type with no entry of its own falls back to a "*" entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    public class ObjectFilter
    {
        /// <summary>
        /// When false, typesToFilteringOptions stays empty and every check below returns at once.
        /// </summary>
        bool IsEnabled { get; set; }

        /// <summary>
        /// Keyed by external object type name; a "*" key serves as the fallback for types without
        /// their own entry.
        /// </summary>
        readonly Dictionary<string, ObjectTypeFilteringOptions> typesToFilteringOptions =
            new Dictionary<string, ObjectTypeFilteringOptions>();

        public ObjectFilter(string connectionId, RemoteRef<RepositoryConnectorDeclaration> declaration, ConnectionInfo connectionInfo)
        {
            {
                bool isEnabled = CyviRel.Common.FlaggedFeatures.Server.us6814_FileExtensionExclusion;
                // The mask test means any connection with the Native bit set does its own
                // filtering, so host-side filtering is switched off.
                if ((connectionInfo.FilteringCapabilities & FilteringCapabilities.Native) == FilteringCapabilities.Native)
                {
                    isEnabled = false;
                }
                this.IsEnabled = isEnabled;
            }

            if (!this.IsEnabled)
            {
                return;
            }

            // Only types with at least one filtering option are kept; ToDictionary throws if two
            // types share the same external type name.
            this.typesToFilteringOptions = declaration.Target.ObjectTypes
                .Where(objType => objType.FilteringOptions != null && objType.FilteringOptions.Any())
                .ToDictionary(objType => objType.ExternalType, objType => new ObjectTypeFilteringOptions(objType.FilteringOptions));
        }

        public ObjectFilter(
            MappedRepositoryConnectorDeclaration declaration,
            ConnectionInfo connectionInfo)
        {
            {
                bool isEnabled = CyviRel.Common.FlaggedFeatures.Server.us6814_FileExtensionExclusion;
                if ((connectionInfo.FilteringCapabilities & FilteringCapabilities.Native) == FilteringCapabilities.Native)
                {
                    isEnabled = false;
                }
                this.IsEnabled = isEnabled;
            }

            if (!this.IsEnabled)
            {
                return;
            }

            // Here only filters reporting Enabled, meaning at least one non-empty extension, are
            // kept.
            this.typesToFilteringOptions =
                declaration.ObjectTypeNameMap.Values
                    .Where(objType => objType.Filter != null && objType.Filter.Enabled)
                    .ToDictionary(objType => objType.ExternalType, objType => objType.Filter);
        }

        /// <summary>
        /// Returns true when any id's type has options, either directly or through "*"; an empty
        /// sequence gives false.
        /// </summary>
        public bool NeedToEnsureFilterForObjects(IEnumerable<ObjectIdentity> ids)
        {
            if (!this.IsEnabled)
            {
                return false;
            }

            return ids.Any(id => this.TryGetFilteringOptions(id.Type, out var _));
        }

        public bool ShouldObjectBeExcluded(ObjectVersionData objectData)
        {
            if (!this.IsEnabled)
            {
                return false;
            }

            // File extension is currently the only exclusion rule checked.
            if (this.TryGetFilteringOptions(objectData.Identity.Type, out var options))
            {
                if (this.ShouldObjectBeExcludedByFileFilter(objectData, options))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Failed responses pass through untouched; an excluded successful object becomes a
        /// NotFound response that keeps the original requested identity.
        /// </summary>
        public IEnumerable<ObjectVersionDataResponse> ReplaceFilteredObjectsWithNotFound(IEnumerable<ObjectVersionDataResponse> responses)
        {
            foreach (var responseWithNameAndType in responses)
            {
                if (this.IsEnabled
                    && responseWithNameAndType.Successful
                    && this.ShouldObjectBeExcluded(responseWithNameAndType.Result))
                {
                    yield return new ObjectVersionDataResponse(responseWithNameAndType.RequestedIdentity, ErrorType.NotFound);
                }
                else
                {
                    yield return responseWithNameAndType;
                }
            }
        }

        /// <summary>
        /// The new extension is lowercased and compared as given, so it must be in the same form as
        /// the configured extensions, without a leading period; a null value would throw when it is
        /// lowercased.
        /// </summary>
        public void EnsureRenameOperationAllowed(ObjectVersionIdentity objectVersion, string newExtension)
        {
            if (!this.IsEnabled)
            {
                return;
            }

            if (this.TryGetFilteringOptions(objectVersion.Type, out var options)
                && options.ShouldExcludeByExtension(newExtension)
            )
            {
                throw new InvalidOperationException(ErrorStrings.RenamingObjectWouldResultInFiltering);
            }
        }

        /// <summary>
        /// Re-reads object data for every identity and treats a NotFound answer as meaning the
        /// object is filtered, swapping in filteredObjectFunc's result for it. When enabled,
        /// initialResponseInfos is enumerated twice, so it must give the same items each time.
        /// </summary>
        public IEnumerable<TResponse> ReplaceFilteredResponses<TIdentity, TResponse>(CallContext ctx, RepositoryConnectorContext context, IEnumerable<InitialResponseInfo<TResponse>> initialResponseInfos, Func<TIdentity, TResponse> filteredObjectFunc)
            where TIdentity : Identity
            where TResponse : IResponse
        {
            if (!this.IsEnabled)
            {
                foreach (var r in initialResponseInfos)
                {
                    yield return r.InitialResponse;
                }
                yield break;
            }

            // ToList forces the whole fetch to finish before any result is yielded.
            var objectDataResponses = ObjectSourceHelper.GetObjectDataAndCheckAccess(
                ctx,
                initialResponseInfos.Select(item => item.ObjectVersionIdentity),
                new Extensibility.Hosting.ExternalRepositories.HostObjectVersionDataRequest(
                    context.Declaration.Target,
                    context.MappedDeclaration.Types,
                    context.MappedDeclaration.Properties
                ),
                CyviRel.Common.Types.Acl.ObjectAccess.None,
                context
            ).ToList();

            // Two responses with the same requested identity make ToDictionary throw.
            var objectDataResponsesById = objectDataResponses.ToDictionary(
                    id => id.RequestedIdentity
                    );

            foreach (var initialResponseInformation in initialResponseInfos)
            {
                // Every input identity must have a matching response; a gap is treated as an
                // internal error.
                if (!objectDataResponsesById.TryGetValue(initialResponseInformation.ObjectVersionIdentity, out var objectDataResponse))
                {
                    throw new InvalidOperationException("ID was not found from responses.");
                }

                // The initial response's requested identity must be a TIdentity so that it can be
                // passed to filteredObjectFunc.
                if ((initialResponseInformation.InitialResponse.RequestedIdentity as TIdentity) == null)
                {
                    throw new ArgumentException("requestedIdentity");
                }

                var requestedIdentity = (TIdentity)initialResponseInformation.InitialResponse.RequestedIdentity;

                // Only NotFound failures are treated as filtered; any other error keeps the
                // initial response.
                if (!objectDataResponse.Successful
                    && objectDataResponse.Error.Type == ErrorType.NotFound)
                {
                    yield return filteredObjectFunc(requestedIdentity);
                }
                else
                {
                    yield return initialResponseInformation.InitialResponse;
                }
            }
        }

        bool ShouldObjectBeExcludedByFileFilter(ObjectVersionData objectData, ObjectTypeFilteringOptions filteringOptionsForType)
        {
            // Objects without a file list are never excluded by this rule.
            if (objectData.ObjectVersionInfo.Files == null)
            {
                return false;
            }

            // A single matching file is enough to exclude the whole object.
            foreach (var file in objectData.ObjectVersionInfo.Files)
            {
                var extensionWithoutPeriod = GetExtensionWithoutPeriod(file.Name);

                if (filteringOptionsForType.ShouldExcludeByExtension(extensionWithoutPeriod))
                {
                    return true;
                }
            }

            return false;
        }

        string GetExtensionWithoutPeriod(string fileName)
        {
            // The scan goes backward to the last '.', so "report.final.PDF" gives "PDF",
            // ".gitignore" gives "gitignore", and "README", "archive." and "" give an empty
            // string.
            var extensionStartIndex = fileName.Length - 1;

            for (; extensionStartIndex >= 0; extensionStartIndex--)
            {
                // File extension starts after a '.'
                if (fileName[extensionStartIndex] == '.')
                {
                    break;
                }
            }

            var extension = String.Empty;
            // An index of -1 means no period was found; an empty extension never matches, because
            // empty extensions are dropped when the options are built.
            if (extensionStartIndex >= 0)
            {
                extension = fileName.Substring(extensionStartIndex + 1);
            }

            return extension;
        }

        bool TryGetFilteringOptions(string type, out ObjectTypeFilteringOptions options)
        {
            if (this.typesToFilteringOptions.TryGetValue(type, out options))
            {
                return true;
            }

            // Declared wildcard for object type instead.
            if (this.typesToFilteringOptions.TryGetValue("*", out options))
            {
                return true;
            }

            // Object type filtering is not enabled.
            options = null;
            return false;
        }

        /// <summary>
        /// Pairs the object version to re-check with the response to return when the object is not
        /// filtered.
        /// </summary>
        public class InitialResponseInfo<TResponse> where TResponse : IResponse
        {
            public ObjectVersionIdentity ObjectVersionIdentity { get; set; }
            public TResponse InitialResponse { get; set; }
        }
    }

    /// <summary>
    /// Holds the lowercased set of excluded file extensions for one object type.
    /// </summary>
    public class ObjectTypeFilteringOptions
    {
        HashSet<string> ExcludedExtensions { get; }

        /// <summary>
        /// True only when at least one non-empty extension was configured.
        /// </summary>
        public bool Enabled => ExcludedExtensions.Count > 0;

        public ObjectTypeFilteringOptions(IEnumerable<ObjectFilteringOption> filters)
        {
            // Null and empty extensions are dropped and the rest are lowercased with the invariant
            // culture, so "PDF" and "pdf" become one entry and matching ignores case.
            this.ExcludedExtensions = new HashSet<string>(
                filters.Where(filter => !String.IsNullOrEmpty(filter.Extension))
                    .Select(filter => filter.Extension.ToLowerInvariant())
            );
        }

        public bool ShouldExcludeByExtension(string extension)
        {
            return this.ExcludedExtensions.Contains(extension.ToLowerInvariant());
        }
    }
}
