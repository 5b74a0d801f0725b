/*
 * Hosts the intelligence providers that vault applications expose through IIntelligenceService,
 * and answers automatic metadata requests by running those providers. Start filters the supplied
 * service handles, and CreateProvidersFromService asks each service for its configured, enabled
 * instances, storing one IntelligenceProviderWithProcessedDeclaration per instance.
 * GetAutomaticMetadataForFiles sends one request to all registered providers in parallel. It
 * removes duplicate suggestions and trims each provider's list, maps the survivors to property
 * value suggestions, and merges the results across providers. The provider list is read and
 * replaced under a recursive reader-writer lock, and extraction results may be reused through an
 * in-memory cache keyed by user, provider instance and object version.
 */
using Grpc.Core;
using CyviRel.ExternalConnectorHost.ApplicationHosting;
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.ExternalConnectorHost.ApplicationServiceHosts;
using CyviRel.ExternalConnectorHost.IntelligenceServiceHosting.MetadataResultCache;
using CyviRel.Extensibility;
using CyviRel.Extensibility.Applications;
using CyviRel.Extensibility.IntelligenceServices;
using CyviRel.Extensibility.Terminologies;
using MFilesAPI;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CyviRel.Common.Types;
using CyviRel.Extensibility.AtomicIntelligenceProvider;
using CyviRel.ExternalConnectorHost.TerminologyProviderHosting;
using Vault = MFilesAPI.Vault;
using PropertyValues = MFilesAPI.PropertyValues;
using ObjVer = CyviRel.Common.Types.ObjVer;
using PropertyDef = CyviRel.Common.Types.PropertyDef;
using TypedValue = CyviRel.Common.Types.TypedValue;
using AutomaticMetadataResult = CyviRel.Extensibility.IntelligenceServices.AutomaticMetadataResult;
using PropertyValueSuggestion = CyviRel.Extensibility.IntelligenceServices.PropertyValueSuggestion;

namespace CyviRel.ExternalConnectorHost.IntelligenceServiceHosting
{
	/// <summary>
	/// Hoster class for intelligence services.
	/// </summary>
	public sealed class IntelligenceServiceHost
		: MarshalByRefObject
		, IServiceHost
		, IDisposable
	{
        /// <summary>
        /// Set by Start and used only by InvalidateProvider, which looks up an application's remote
        /// domain here before recreating one of its providers.
        /// </summary>
        private IRemoteDomainMap domainMap = null;

		/// <summary>
		/// Returns true only for services that implement IIntelligenceService; every other service
		/// type yields false.
		/// </summary>
		internal static Boolean IsRecognizableService( IService service )
		{
			if (service is IIntelligenceService)
				return true;

            return false;
        }

		// Available intelligence providers and services

		private ReaderWriterLockSlim intelligenceProvidersRwLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
		/// <summary>
		/// Holds one entry per created, enabled provider instance; InvalidateProvider replaces this
		/// list instance with a filtered copy rather than editing it in place.
		/// </summary>
		private List<IntelligenceProviderWithProcessedDeclaration> intelligenceProviders = new List<IntelligenceProviderWithProcessedDeclaration>();
		/// <summary>
		/// Receives every intelligence service passed to CreateProvidersFromService, even one with
		/// no enabled instance; GetSupportedTerms searches it by configured instance id.
		/// </summary>
		private List<RemoteRef<IIntelligenceService>> services = new List<RemoteRef<IIntelligenceService>>();

		/// <summary>
		/// In-memory store of provider extraction results. It is filled only when the server
		/// feature flag is on and both the request and the result are cacheable. It is purged per
		/// provider on invalidation and fully on Stop.
		/// </summary>
		private IMetadataResultCache metadataResultCache;

		/// <summary>
		/// Guards Dispose so the cache is disposed at most once.
		/// </summary>
		private bool disposedValue;

		public IServerVaultDataAccess ServerVaultDataAccess => ApplicationHost.ServerVaultDataAccess;
		/// <summary>
		/// Stays null until Start assigns it; request file paths are wrapped as on-disk content
		/// sources through it.
		/// </summary>
		public IServerAccess ServerAccess { get; private set; } = null;
		public ApplicationHost ApplicationHost { get; }

		/// <summary>
		/// Recomputed by SetHasActiveProviders after each registration or invalidation, and reset
		/// to false by Stop.
		/// </summary>
		public Boolean HasActiveProviders
		{
			get; private set;
		}

		/// <summary>
		/// Creates the host with an empty provider list and a fresh memory cache; no providers
		/// exist until Start or CreateProvidersFromService runs.
		/// </summary>
		public IntelligenceServiceHost(ApplicationHost applicationHost)
		{
			this.ApplicationHost = applicationHost;
			this.metadataResultCache = new MetadataResultMemoryCache();
		}

		/// <summary>
		/// Keeps only the handles whose target is an intelligence service, records the server
		/// access and domain map, then creates providers service by service. A failing provider is
		/// reported inside CreateProvidersFromService and does not stop the others.
		/// </summary>
		public void Start(Vault adminVault, IRemoteDomainMap domainMap, IServerAccess serverAccess, IEnumerable<Tuple<VaultApplicationInfo, RemoteRef<IService>>> appInfoWithserviceHandles)
		{
			var intelligenceServiceInfoWithHandle = new List<Tuple<VaultApplicationInfo, RemoteRef<IService>>>();

			// Find all the intelligence services
			foreach (var valueHandlePair in appInfoWithserviceHandles)
			{
				if (valueHandlePair.Item2.Target is CyviRel.Extensibility.IntelligenceServices.IIntelligenceService)
					intelligenceServiceInfoWithHandle.Add(valueHandlePair);
			}

			this.ServerAccess = serverAccess;
            this.domainMap = domainMap;
			foreach( var service in intelligenceServiceInfoWithHandle )
			{
				CreateProvidersFromService( adminVault, service.Item2, service.Item1 );
			}
		}

		/// <summary>
		/// Returns at once when the handle's target is not an intelligence service. Otherwise,
		/// under the write lock, it registers the service and asks it for its configured instance
		/// ids. For each id the service reports as enabled, it creates the provider, processes its
		/// declaration and appends it. Each id runs in its own try block, so a failing id is
		/// reported and skipped while the rest are still registered.
		/// </summary>
		public void CreateProvidersFromService(MFilesAPI.Vault adminVault, RemoteRef<IService> service, VaultApplicationInfo appInfo)
        {
			var intelligenceService = service.Target as CyviRel.Extensibility.IntelligenceServices.IIntelligenceService;
			if (intelligenceService == null)
				return;

			// Perform the register of the providers.
			using (intelligenceProvidersRwLock.Write())
			{
				this.services.Add(intelligenceService.Wrap());
				var providerIds = intelligenceService.GetConfiguredInstances();
				foreach (var id in providerIds)
				{
					try
					{
						// Both the enabled check and the creation of each instance run with the
						// admin vault as their transaction vault.
						IOperationContext operationContext = new OperationContext { TransactionVault = adminVault };
						// Check whether the provider is enabled for the current instance.
						if (false == intelligenceService.IsProviderEnabled(operationContext, id))
							continue;

						// Get the provider
						var providerService = new RemoteRef<IIntelligenceProvider>(intelligenceService.CreateProvider(operationContext, id));
						IntelligenceProviderWithProcessedDeclaration provider = new IntelligenceProviderWithProcessedDeclaration(id, appInfo, intelligenceService.Wrap(), providerService);
						// Populate reads the declaration against the server's vault data; the
						// wrapper's ProcessedDeclaration later supplies the timeout and the
						// per-term suggestion limit used during extraction.
						provider.Populate(ServerVaultDataAccess, providerService.Target.Declaration);
						this.intelligenceProviders.Add(provider);
					}
					catch (Exception e)
					{
						// This lookup takes the read lock while the write lock is held, which the
						// SupportsRecursion policy permits. Since the failing provider was never
						// added, the lookup falls back to the raw id.
						ApplicationHost.ErrorReporter.ReportError(GetIntelligenceProviderFullNameAndId(id), e);
					}
				}

				// Recomputed once after the loop, so the flag covers every provider registered so
				// far, not just the ones from this service.
				SetHasActiveProviders();
			}
        }

		public void PrepareToStop()
		{
		}

		/// <summary>
		/// Under the write lock, disposes every provider wrapper that implements IDisposable,
		/// swallowing exceptions so one failing disposal does not block the rest. It then removes
		/// every named value in the provider-domains configuration storage of the permanent vault.
		/// Finally it empties the provider list, clears the active flag and empties the result
		/// cache; the services list is left as it is.
		/// </summary>
		public void Stop(Vault permanentVault)
		{
			using (intelligenceProvidersRwLock.Write())
			{
				foreach (var provider in this.intelligenceProviders)
				{
					if (provider.Provider is IDisposable)
					{
						try
						{
							((IDisposable)provider.Provider).Dispose();
						}
						catch
						{
						}
					}
				}

				// Clear named values.
				string storageName = "M-Files.Configuration.ProviderDomains";
				// Reads the current names first, because RemoveNamedValues takes the names to
				// delete; passing all of them clears the whole storage.
				var namedValues = permanentVault.NamedValueStorageOperations.GetNamedValues(
					MFNamedValueType.MFConfigurationValue, storageName );
				permanentVault.NamedValueStorageOperations.RemoveNamedValues(
					MFNamedValueType.MFConfigurationValue, storageName, namedValues.Names );

				this.intelligenceProviders.Clear();
				this.HasActiveProviders = false;
				this.metadataResultCache.RemoveAll();
			}
		}
        
        /// <summary>
        /// Holds the application read lock for the whole call and returns an empty result when no
        /// providers are registered. Each file path becomes an on-disk content source, and all
        /// providers share one HostMetadataRequest built from the existing values, object type,
        /// version and custom data. Providers run in parallel on a background task, and their
        /// suggestions are gathered in a ConcurrentBag because several threads add to it at once.
        /// </summary>
        public AutomaticMetadataResult GetAutomaticMetadataForFiles(Vault vault, CallInformation callinfo, AutomaticMetadataRequest request, MFilesAPI.ObjVer existingObjectVersion, PropertyValues existingPropertyValues, StringCollection files)
        {
			using (ApplicationHost.ApplicationLock.Read())
			{
				if (this.intelligenceProviders.Count == 0)
                    return new AutomaticMetadataResult(); // Nothing to do.

                // Collect file sources.
                var fileSources = new Extensibility.IntelligenceServices.FileContentSourceCollection();
                // A null or empty file collection simply yields a request with no content sources.
                if (files != null && files.Any())
                {
                    foreach (var file in files)
                    {
                        fileSources.Add(new FileContentSourceOnDisk(this.ServerAccess, file));
                    }
                }

                var providerRequest = new HostMetadataRequest(existingPropertyValues, fileSources, request.ObjectType, existingObjectVersion, request.CustomData);

                var propertyValueSuggestionsFromProviders = new ConcurrentBag<PropertyValueSuggestion>();

                using (intelligenceProvidersRwLock.Read())
                {
                    Task waitTask = Task.Factory.StartNew(() =>
                    {
                        Parallel.ForEach(this.intelligenceProviders, providerInstance =>
                        {
                            var providerSuggestions = GetAutomaticMetadataForFilesForSingleProvider(providerInstance, vault, callinfo, request, providerRequest);
                            foreach (var suggestion in providerSuggestions)
                                propertyValueSuggestionsFromProviders.Add(suggestion);
                        });
                    });
                    // Waits for the slowest declared provider timeout plus one second; for
                    // example, timeouts of 10 and 30 seconds give a 31-second wait. After that the
                    // method continues with whatever suggestions the bag holds at that moment.
                    uint maxTimeout = this.intelligenceProviders.Select(p => p.ProcessedDeclaration.TimeoutSeconds).Max() + 1;
                    waitTask.Wait(TimeSpan.FromSeconds(maxTimeout));
                }

                // ConcurrentBag enumeration order is unspecified, so the order of suggestions here
                // means nothing until post-processing sorts them by quality.
                AutomaticMetadataResult result = new AutomaticMetadataResult();
                foreach (var suggestion in propertyValueSuggestionsFromProviders)
                {
                    result.PropertyValueSuggestions.Add(suggestion);
                }
                PostProcessPropertyValueSuggestions(result);
                return result;
            }
        }

        /// <summary>
        /// Returns an empty list when the request names other provider instances, when the
        /// declaration is disabled or when it maps no suggestions. Otherwise it gets a metadata
        /// result from the cache or from extraction. It then keeps one suggestion per distinct
        /// value and at most the declared number per term type, and maps each survivor to property
        /// value suggestions. Any exception is reported as an error plus a warning, and suggestions
        /// added before the failure are still returned.
        /// </summary>
        private IList<PropertyValueSuggestion> GetAutomaticMetadataForFilesForSingleProvider(
            IntelligenceProviderWithProcessedDeclaration providerInstance,
            Vault vault,
            CallInformation callInfo,
            AutomaticMetadataRequest request,
            MetadataRequest providerRequest)
        {
            var result = new List<PropertyValueSuggestion>();

            if (!IsTargetProvider(providerInstance, request))
                return result; // Not a target provider

			if (providerInstance.Provider.Target.Declaration.Enabled == false)
                return result; // This provider is disabled.

            if (!providerInstance.Provider.Target.Declaration.Suggestions.Any())
                return result; // No property definitions mapped.

            // Process the files.
            try
            {
                // The caller's vault is the transaction vault here, unlike provider creation,
                // which uses the admin vault.
                var operationContext = new InternalOperationContext() { CallInfo = callInfo, TransactionVault = vault };

                // Get suggestions.
                MetadataResult metadata = new MetadataResult();

				//Check if it's cacheable
                if (CyviRel.Common.FlaggedFeatures.Server.MetadataResultsCache && IsCacheable(request))
                {
                    int currentUserId = vault.CurrentLoggedInUserID;
                    string instanceId = providerInstance.InstanceId;
                    ObjVer objVer = request.ObjVer;
                    // The cache key is the logged-in user, the provider instance and the object
                    // version, so a result is never reused for a different user or version.
                    metadata = metadataResultCache.Get(currentUserId, instanceId, objVer);
                    if (metadata == null)
                    {
                        metadata = providerInstance.Provider.Target.ExtractMetadata(operationContext, providerRequest);
                        // Only results the provider flags as cacheable are stored; a null result
                        // is not cached and is extracted again on the next request.
                        if (metadata != null && metadata.Cacheable)
                            metadataResultCache.Set(currentUserId, instanceId, objVer, metadata);
                    }
                }
                else
                {
                    metadata = providerInstance.Provider.Target.ExtractMetadata(operationContext, providerRequest);
                }

                // Group equal terms
                var distinctMetadataSuggestions = new List<MetadataSuggestion>();
                var filteredSuggestions = new List<MetadataSuggestion>();
                // Suggestions that SuggestionValueComparer treats as equal collapse into one
                // group, and each group keeps only its highest-confidence member.
                foreach (var group in metadata.Suggestions.GroupBy(x => x, MetadataSuggestion.SuggestionValueComparer))
                {
                    distinctMetadataSuggestions.Add(group.OrderByDescending(i => i.Confidence).ToList().First());
                }

                // Reduce number of results with suggestions with lower confidences
                foreach (var metadataSuggestion in distinctMetadataSuggestions.GroupBy(s => s.Type))
                {
                    // Within each suggestion type, keeps the entries with the highest confidence.
                    // With a limit of 2 and confidences 0.9, 0.7 and 0.5 for one type, only 0.9
                    // and 0.7 remain.
                    filteredSuggestions
                        .AddRange(metadataSuggestion.OrderByDescending(s => s.Confidence)
                            .Take((int)providerInstance.ProcessedDeclaration.MaxNumberOfSuggestionsPerTerm)
                            .ToList());
                }

                // Map the results.
                IntelligenceServiceResultMapper mapper = new IntelligenceServiceResultMapper(providerInstance, this);
                string diagnostics = "";
                foreach (var suggestion in filteredSuggestions)
                {
                    string textValue = "";
                    // This text is used only for the diagnostics output: text suggestions show
                    // their trimmed display value, vault references show their type and id, and
                    // any other kind stays empty.
                    if (suggestion is TextValueMetadataSuggestion)
                    {
                        textValue = ((TextValueMetadataSuggestion)suggestion).DisplayValue.Trim();
                    }
                    else if (suggestion is VaultReferenceMetadataSuggestion)
                    {
                        var valRefSuggestion = (VaultReferenceMetadataSuggestion)suggestion;
                        textValue = $"Type: {valRefSuggestion.ObjId.Type}, Id: {valRefSuggestion.ObjId.ID}";
                    }

                    // One metadata suggestion can map to several property value suggestions, or to
                    // none.
                    var suggestions = mapper.MapToPropertyValueSuggestions(callInfo, suggestion, request.ObjectType, request.PropertyValues);
                    foreach (var singleSuggestion in suggestions)
                    {
                        result.Add(singleSuggestion);
                    }

                    // Diagnostics are built only when the declaration names an output property.
                    // Each entry gives the term type, text and confidence. It is followed by one
                    // arrow line per mapped suggestion with the property name, display value, a
                    // star when a new value is created, and the quality, e.g. "Invoice: ABC
                    // (0.90)" then " --> Customer: ABC* (0.85)".
                    if (providerInstance.Provider.Target.Declaration.DiagnosticsOutputPropertyDefId != null)
                    {
                        diagnostics += suggestion.Type + ": " + textValue + " " + $"({suggestion.Confidence:F2})\n";
                        foreach (PropertyValueSuggestion pvs in suggestions)
                        {
                            string pn = "<empty>";
                            // When the property definition is not found, its name shows as
                            // "<empty>".
                            PropertyDef pd = ServerVaultDataAccess.PropertyDefs[pvs.PropertyDef];
                            if (pd != null)
                            {
                                pn = pd.Name;
                            }
                            string sn = pvs.CreatesNewValue ? "*" : "";
                            diagnostics += " --> " + pn + ": " + pvs.DisplayValue + sn + " " + $"({pvs.Quality:F2})\n";
                        }

                        diagnostics += "\n";
                    }
                }

                // The whole diagnostics text becomes one multi-line text suggestion for the
                // declared property, appended after the mapped suggestions even when the text is
                // empty.
                if (providerInstance.Provider.Target.Declaration.DiagnosticsOutputPropertyDefId != null)
                {
                    TypedValue dtv = new TypedValue(DataType.MultiLineText, diagnostics);
                    PropertyValueSuggestion pvs = new PropertyValueSuggestion(diagnostics, new CyviRel.Common.Types.PropertyValue(providerInstance.Provider.Target.Declaration.DiagnosticsOutputPropertyDefId.Value, dtv), 1);
                    result.Add(pvs);
                }
            }
            catch (Exception e)
            {
                ApplicationHost.ErrorReporter.ReportError(providerInstance.FullNameAndId, e);
                ApplicationHost.ErrorReporter.ReportWarning(providerInstance.FullNameAndId,
                    string.Format(ErrorStrings.ProcessingMetadataSuggesionsFailed,
                        providerInstance.Provider.Target.Name, callInfo.UserID));
            }

            return result;
        }

        /// <summary>
        /// Caching needs a concrete stored version, so a null request, a null ObjVer or an
        /// uninitialized one is never cached. A vault object qualifies only with a version above 0:
        /// version 3 is cacheable, while version 0 or a missing version is not. An object from an
        /// external repository connection qualifies only when it carries a repository item id,
        /// whatever its version.
        /// </summary>
        private bool IsCacheable(AutomaticMetadataRequest request)
        {
            // If request or objVer is null we don't cache it
            if (request == null || request.ObjVer == null)
                return false;

            // If objVer is uninitialized we don't cache it. This is a sign that the data is not stored in vault.
            var objVer = request.ObjVer;
            if (objVer.IsUninitialized())
                return false;

            // The object is not from an external repository.
            if (string.IsNullOrEmpty(objVer.RepositoryConnectionId))
            {
                // If version is bigger than 0 we will cache the value.
                if (objVer.Version?.Version > 0)
                {
                    return true;
                }
            }
            // If the object is from external repository and we have the external repository item id we are allowed to cache the result.
            else if (!string.IsNullOrEmpty(objVer.RepositoryItemId))
            {
                return true;
            }

            // Looks like we didn't find any cacheable things
            return false;
        }

        /// <summary>
        /// Gets terms from providers
        /// </summary>
        /// <param name="operationContext">Context of the operation.</param>
        /// <param name="providerName">Name of terminology provider to search from.</param>
        /// <param name="baseTerm">Term that user inserted</param>
        /// <param name="flags">Flags extending results</param>
        /// <returns>Collection of existing terms</returns>
        public IEnumerable<Term> GetSupportedTerms(IOperationContext operationContext, string providerName, string baseTerm, TermRelationFlags flags)
        {
	        List<Term> terms = new List<Term>();

	        // The first service whose configured instances contain the given name supplies the
	        // terminology; with no match or no thesaurus, an empty list is returned.
	        var providerInstance = this.services.Find(o => o.Target.GetConfiguredInstances().Contains(providerName));
	        if (providerInstance != null)
	        {
		        var terminology = providerInstance.Target.GetTerminology(operationContext, providerName);
		        var thesaurus = terminology?.Thesaurus;
		        if(thesaurus != null)
		        {
			        terms = TermHelper.GetTerms(baseTerm, flags, thesaurus);
		        }
	        }
	        return terms;
        }

        /// <summary>
        /// Becomes true as soon as one registered provider's declaration has Enabled set to true;
        /// an empty list gives false.
        /// </summary>
        private void SetHasActiveProviders()
        {
			bool hasActiveProviders = false;
			foreach (var provider in this.intelligenceProviders)
			{
				if (provider.Provider.Target.Declaration.Enabled == true)
				{
					hasActiveProviders = true;
					break;
				}
			}
			this.HasActiveProviders = hasActiveProviders;
        }

        /// <summary>
        /// Groups lookup and non-lookup suggestions separately by GroupingKey, which compares text
        /// case-insensitively and lookups by name. Each non-lookup group keeps only its
        /// best-quality member. A lookup group is kept when it has one member, or when all its
        /// members have equal values, in which case the best quality wins. Lookup groups whose
        /// members carry different values are left out entirely.
        /// </summary>
        private void PostProcessPropertyValueSuggestions(AutomaticMetadataResult result)
        {
            // Handle suggestion collisions:
            // 1) skip duplicates
            // 2) take greatest quality value for multiple suggestions on single-valued property
            // 3) skip same matching value suggestions from multiple providers
            var lookupProperties = result.PropertyValueSuggestions.Where(x => x.Value.DataType == DataType.Lookup);
            var otherProperties = result.PropertyValueSuggestions.Where(x => x.Value.DataType != DataType.Lookup);
            var groupedLookups = lookupProperties.GroupBy(x => new GroupingKey(x.Value, x.PropertyDef, x.DisplayValue));
            var groupedOtherProperties = otherProperties.GroupBy(x => new GroupingKey(x.Value, x.PropertyDef, x.DisplayValue));

            // The deferred queries above hold the old collection they were built from, so
            // assigning a new collection here does not change what they enumerate.
            result.PropertyValueSuggestions = new PropertyValueSuggestionCollection();
            foreach (var group in groupedOtherProperties)
            {
                result.PropertyValueSuggestions.Add(group.OrderByDescending(i => i.Quality).FirstOrDefault());
            }

            foreach (var group in groupedLookups)
            {
                if (group.Count() == 1)
                {
                    // Single valued property (1) - no suggestions to discard
                    result.PropertyValueSuggestions.Add(group.FirstOrDefault());
                    continue;
                }
                else if (group.Count() > 1)
                {
                    // Members are compared here by their raw Value rather than by the normalized
                    // grouping key.
                    if (group.GroupBy(g => g.Value).Count() == 1)
                    {
                        // Single valued property (2) - two suggestions with same value but from different providers - take the highest quality value
                        result.PropertyValueSuggestions.Add(group.OrderByDescending(i => i.Quality).FirstOrDefault());
                        continue;
                    }
                }
            }

            // Rebuilt from a sorted copy so the highest-quality suggestions come first.
            result.PropertyValueSuggestions = new PropertyValueSuggestionCollection(
                                                    result.PropertyValueSuggestions.OrderByDescending(x => x.Quality).ToList());
        }

        /// <summary>
        /// Checks if the current suggestion provider can be used to extract metadata from files
        /// </summary>
        /// <param name="providerInstanceWithDeclaration">Current provider instance</param>
        /// <param name="request">Metadata card automatic metadata request</param>
        /// <returns>True if provider can be used false if it can not be used</returns>
        private bool IsTargetProvider(IntelligenceProviderWithProcessedDeclaration providerInstanceWithDeclaration,
            AutomaticMetadataRequest request)
        {
	        // If no ids are supplied run all providers
            if (request.IntelligenceServices == null || request.IntelligenceServices.Count == 0)
                return true;

	        // Any requested id equal to this instance's id selects the provider; otherwise it is
	        // skipped.
	        foreach (var serviceId in request.IntelligenceServices)
	        {
		        if (serviceId == providerInstanceWithDeclaration.InstanceId)
			        return true;
	        }

	        return false;
        }

		/// <summary>
		/// Falls back to the given id when no registered provider has it, as happens for a provider
		/// whose creation failed.
		/// </summary>
		public string GetIntelligenceProviderFullNameAndId(string id)
        {
			using (intelligenceProvidersRwLock.Read())
			{
				var provider = this.intelligenceProviders.FirstOrDefault(o => o.InstanceId == id);
				if (provider != null)
				{
					return provider.FullNameAndId;
				}
			}

			return id;
        }

		/// <summary>
		/// Under the write lock, removes the provider with the given id, disposes its target when
		/// that is disposable, and purges its cached results. When recreate is true and the service
		/// still reports the instance enabled, it creates and registers a new provider as
		/// CreateProvidersFromService does. Before that, it checks that the application has a
		/// remote domain. The active flag is recomputed whether or not anything was recreated.
		/// </summary>
		public void InvalidateProvider(VaultApplicationInfo appInfo, IOperationContext operationContext, IIntelligenceService service, Guid applicationGuid, string providerId, Boolean recreate)
        {
			using (intelligenceProvidersRwLock.Write())
			{
                var intelligenceProvider = this.intelligenceProviders.FirstOrDefault(o => o.InstanceId == providerId);
                // Rebuilds the list without this id rather than removing the entry in place.
                this.intelligenceProviders = this.intelligenceProviders.Where(o => o.InstanceId != providerId).ToList();

			    (intelligenceProvider?.Provider?.Target as IDisposable)?.Dispose();

			    // Invalidate the metadata cache
			    InvalidateMetadataCacheForProvider(providerId);

				if (true == recreate && true == service.IsProviderEnabled(operationContext, providerId))
				{
					var domain = this.domainMap.GetRemoteDomainByApplicationGuid(applicationGuid);
					// An application with no registered domain ends recreation with an exception
					// after the old provider has already been removed and disposed.
					if (domain == null) throw new ArgumentNullException("domain");

					// Get the provider
					var providerService = service.CreateProvider( operationContext, providerId ).Wrap();
					IntelligenceProviderWithProcessedDeclaration provider = new IntelligenceProviderWithProcessedDeclaration(providerId, appInfo, service.Wrap(), providerService);
					provider.Populate(this.ServerVaultDataAccess, providerService.Target.Declaration);
					this.intelligenceProviders.Add(provider);
				}

				SetHasActiveProviders();
			}

        }

        /// <summary>
        /// <inheritdoc cref="IMetadataResultCache"/>
        /// </summary>
        /// <param name="providerId">Id of the provider whose results should be purged.</param>
        public void InvalidateMetadataCacheForProvider(string providerId)
        {
            // Removes the cached results stored for this provider id, leaving other providers'
            // entries in place.
            this.metadataResultCache.RemoveAll(providerId);
        }

        /// <summary>
        /// Returns the IAtomicIntelligenceProvider instance with the given name, or null.
        /// </summary>
        public IAtomicIntelligenceProvider GetAtomicIntelligenceProvider(string name)
        {
	        // Under the read lock, returns the first registered provider whose target implements
	        // IAtomicIntelligenceProvider and whose atomic name equals the given one.
	        using (intelligenceProvidersRwLock.Read())
	        {
		        foreach (var provider in this.intelligenceProviders)
		        {
			        if (provider.Provider.Target is IAtomicIntelligenceProvider &&
			            ((IAtomicIntelligenceProvider) provider.Provider.Target).NameAsAtomicProvider.Equals(name))
			            return (IAtomicIntelligenceProvider) provider.Provider.Target;
		        }
	        }
	        return null;
        }

        /// <summary>
        /// Only the result cache is disposed here; providers are disposed by Stop.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    //dispose managed state (managed objects)
                    this.metadataResultCache.Dispose();
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(true);
        }

        /// <summary>
        /// Grouping key for property value suggestions; two keys are equal when the property
        /// definition, the lower-cased display value and the normalized value all match.
        /// </summary>
        private class GroupingKey
        {
            public GroupingKey(TypedValue value, int propertyDef, string displayValue)
            {
                Value = value;
                PropertyDef = propertyDef;
                DisplayValue = displayValue;
            }

            private TypedValue Value { get; set; }
            private int PropertyDef { get; set; }
            private string DisplayValue { get; set; }
            /// <summary>
            /// Equality and hash code both come from the same normalized tuple, which keeps them
            /// consistent for GroupBy.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (this == obj) return true;

                if (!(obj is GroupingKey otherObj)) return false;

                return GetComparisonKey().Equals(otherObj.GetComparisonKey());
            }

            public override int GetHashCode()
            {
                return GetComparisonKey().GetHashCode();
            }

            /// <summary>
            /// Display values and text values are lower-cased, and lookups are replaced by a text
            /// value holding the lookup's name. As a result, two lookups with equal names compare
            /// equal whatever item they point to. A null value keeps only the property and display
            /// value, and other data types are compared as they are. For example, texts "Alpha" and
            /// "ALPHA" on property 5 give equal keys.
            /// </summary>
            private static Tuple<TypedValue, int, string> GetComparisonKey(TypedValue value, int propertyDef, string displayValue)
            {
                string displayValueLower = displayValue?.ToLower();

                if (value == null)
                    return new Tuple<TypedValue, int, string>(null, propertyDef, displayValueLower);

                TypedValue normalizedValue;

                switch (value.DataType)
                {
                    case DataType.Lookup:
                        normalizedValue = new TypedValue(DataType.Text, value.Value.Lookup.Name);
                        break;

                    case DataType.Text:
                    case DataType.MultiLineText:
                        normalizedValue = new TypedValue(value.DataType, value.Value?.Text?.ToLower());
                        break;

                    default:
                        normalizedValue = value;
                        break;
                }

                return new Tuple<TypedValue, int, string>(normalizedValue, propertyDef, displayValueLower);
            }

            private Tuple<TypedValue, int, string> GetComparisonKey()
            {
                return GetComparisonKey(Value, PropertyDef, DisplayValue);
            }
        }
	}
}
