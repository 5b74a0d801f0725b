/*
 * Converts object, view, permission and property data from an external repository connector into
 * the host's own object, ACL, folder and property types. Each entry point creates a MappingContext
 * for its batch or call and first feeds it the permission subjects or lookup-typed property values
 * of all items. The context then resolves the subjects in one server call and the lookup values in
 * one search call, and the per-object mappers read those cached answers. Two entry points cut
 * their input into batches of up to 2000 items, each with its own context. Most entry points are
 * lazy iterators, so no work, validation or argument check runs until the caller enumerates the
 * result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using CyviRel.Common.Types;
using CyviRel.ExternalConnectorHost.IntelligenceServiceHosting;
using CyviRel.Extensibility.ExternalRepositories;
using Permissions = CyviRel.Extensibility.ExternalRepositories.Permissions;
using PropertyValue = CyviRel.Common.Types.PropertyValue;
using PropertyValueCollection = CyviRel.Common.Types.PropertyValueCollection;
using FolderData = CyviRel.Extensibility.ExternalRepositories.FolderData;
using CommonFolderData = CyviRel.Common.Types.FolderData;
using CyviRel.Common.Types.Acl;
using FileSizePrecision = CyviRel.Extensibility.ExternalRepositories.FileSizePrecision;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
	/// <summary>
	/// Holds no state of its own; all per-call state lives in the MappingContext instances that the
	/// entry points create.
	/// </summary>
	internal static class MappingHelper
	{
		#region Mapping

		/// <summary>
		/// Cache shared by the mappers of one batch or call, and its calls must come in order:
		/// CollectSubjects for every item before ResolveCyviRelSubjects, and CollectProperties
		/// before GetItemInfoForPropertyIfExists. Subjects collected after resolution are never
		/// resolved, because ResolveCyviRelSubjects returns early once SubjectMapping is set.
		/// </summary>
		private class MappingContext
		{
			/// <summary>
			/// Holds each subject once, as judged by Subject.EqualityComparer, so a subject
			/// repeated across many objects is sent to the server only once.
			/// </summary>
			internal HashSet<Subject> UniqueSubjects { get; private set; }
			/// <summary>
			/// Null until ResolveCyviRelSubjects runs; once it is non-null, later resolve calls do
			/// nothing.
			/// </summary>
			internal AclSubjectMap SubjectMapping { get; set; }
			/// <summary>
			/// Named ACLs already fetched, keyed by named ACL ID, so each ID is fetched from the
			/// server at most once per context.
			/// </summary>
			internal Dictionary<int, AccessControlList> NamedAclCache { get; } = new Dictionary<int, AccessControlList>();

			/// <summary>
			/// Set by CollectProperties; GetItemInfoForPropertyIfExists throws while it is false,
			/// so a lookup miss is never confused with lookups that have not run yet.
			/// </summary>
			private bool propertyValuesCollected = false;
			/// <summary>
			/// Maps a (property definition ID, display value) pair to the first item the server
			/// search returned for it; pairs with no match have no entry.
			/// </summary>
			private Dictionary<Tuple<int, string>, ItemInfo> PropertyValuesToItemInfos { get; } = new Dictionary<Tuple<int, string>, ItemInfo>();

			/// <summary>
			/// Pairs an external object type name with that object's property values, which is what
			/// CollectProperties needs to find each value's property definition.
			/// </summary>
			public class PropertyValuesMappingContext
			{
				public string ObjectTypeName { get; set; }
				public Extensibility.ExternalRepositories.PropertyValueCollection PropertyValues { get; set; }
				public PropertyValuesMappingContext(string objectTypeName, Extensibility.ExternalRepositories.PropertyValueCollection propertyValues)
				{
					this.ObjectTypeName = objectTypeName;
					this.PropertyValues = propertyValues;
				}
			}

			private IServerVaultDataAccess serverVaultDataAccess;
			private MappedRepositoryConnectorDeclaration mappedDeclaration;
			private CallContext callContext;

			/// <summary>
			/// Captures server access and the mapped declaration from the connector context; the
			/// stored call context supplies the call information for the lookup search.
			/// </summary>
			internal MappingContext(
				CallContext callContext,
				RepositoryConnectorContext repositoryConnectorContext)
			{
				this.UniqueSubjects = new HashSet<Subject>(Subject.EqualityComparer);
				this.serverVaultDataAccess = repositoryConnectorContext.ServerAccess;
				this.mappedDeclaration = repositoryConnectorContext.MappedDeclaration;
				this.callContext = callContext;
			}

			/// <summary>
			/// A null permission collection is skipped, so objects without permissions add no
			/// subjects.
			/// </summary>
			internal void CollectSubjects(IEnumerable<Extensibility.ExternalRepositories.Permissions> permissions)
			{
				if (permissions == null)
					return;

				foreach (var permission in permissions)
					this.UniqueSubjects.Add(permission.Subject);
			}

			/// <summary>
			/// Sends all collected subjects to the server in one call and keeps the answer as
			/// SubjectMapping. Subjects implementing IInternalIdentity&lt;int&gt; are left out of
			/// the request, and any subject type other than User is sent as a user group. Runs at
			/// most once per context, even when called for every item.
			/// </summary>
			internal void ResolveCyviRelSubjects(CallContext callContext, RepositoryConnectorContext context)
			{
				if (this.SubjectMapping != null)
					return;

				// Convert to the repository ACL subject.
				var repoSubjects = this.UniqueSubjects
					.Where(s => !(s is IInternalIdentity<int>))
					.Select(s => new RepositoryAclSubject
					{
						RepositoryName = context.ConnectionId,
						RepositoryDisplayName = context.Declaration.Target.DisplayName,
						RepositorySubjectId = s.Identity.Id,
						RepositorySubjectType = s.SubjectType == SubjectType.User
							? AccessControlEntrySubjectType.User
							: AccessControlEntrySubjectType.UserGroup,
						RepositorySubjectName = s.Name
					})
					.ToList();

				// Get the external subjects from the server.
				var resolvedOnCyviRelSubjects = serverVaultDataAccess.ResolveRepositoryAclSubjects(
					callContext.CallInformation,
					repoSubjects);

				this.SubjectMapping = new AclSubjectMap(resolvedOnCyviRelSubjects);
			}

			/// <summary>
			/// Finds every distinct (property definition, display value) pair whose property is a
			/// lookup or multi-select lookup, and resolves them all with one search call. Objects
			/// with null properties or an unresolvable type are skipped, as are properties not
			/// mapped for the type or unknown to the server. Example: two objects that both carry
			/// "Finance" for mapped lookup definition 1200 give one pair and one search. A lookup
			/// definition with ID 1000 or lower throws instead.
			/// </summary>
			internal void CollectProperties(
				IEnumerable<PropertyValuesMappingContext> objectProperties)
			{
				// Find pairs of unique property-value pairs and their types
				var pairsToLookUp = new HashSet<Tuple<int, string>>();
				foreach (var objectPropertyInfo in objectProperties)
				{
					if (objectPropertyInfo.PropertyValues != null &&
						this.mappedDeclaration.TryResolveObjectType(objectPropertyInfo.ObjectTypeName, out var objectType))
					{
						foreach (var propertyValue in objectPropertyInfo.PropertyValues)
						{
							if (objectType.ExtPropertyNameToPropertyDefId.TryGetValue(propertyValue.PropertyName, out var propertyDefForProperty) == true &&
								serverVaultDataAccess.PropertyDefs.TryGetValue(propertyDefForProperty, out var propertyDef) == true &&
								(propertyDef.Datatype == DataType.Lookup || propertyDef.Datatype == DataType.MultiSelectLookup))
							{
								// Built-in property definitions have IDs up to 1000.
								if (propertyDef.ID <= 1000)
									throw new InvalidOperationException(string.Format(ErrorStrings.BuiltInLookupPropertyEncountered, propertyDef.ID));
								// Tuples compare by value, so repeated pairs collapse into a
								// single search.
								pairsToLookUp.Add(Tuple.Create(propertyDefForProperty, propertyValue.DisplayValue));
							}
						}
					}
				}

				// With no pairs the server is not called at all, but the context is still marked
				// as collected below.
				if (pairsToLookUp.Any())
				{
					// Prepare one search for all pairs.
					var searches = pairsToLookUp
						.Select(searchedString => new ItemSearchParameters(
							searchedString.Item1,
							ConditionType.ConditionTypeEqual,
							searchedString.Item2,
							1))
						.ToList();

					// Results are matched back to searches by position, which needs exactly one
					// result per search; the count check below enforces that.
					var findings = this.serverVaultDataAccess.SearchForItems(callContext.CallInformation, searches);

					if (findings.Count != searches.Count)
						throw new InvalidOperationException("Received incorrect number of item results.");

					// Save available results to further use.
					for (var i = 0; i < findings.Count; i++)
					{
						var foundItems = findings[i].FoundItems;
						var propertyDefInQuestion = searches[i].PropertyDefinitionId;
						var searchedName = searches[i].SearchString;

						// Only the first found item is kept; a pair with no match stays absent, so
						// the later lookup returns null and the property is left out.
						if (foundItems.Any())
							this.PropertyValuesToItemInfos[Tuple.Create(propertyDefInQuestion, searchedName)] = foundItems.First();
					}
				}

				this.propertyValuesCollected = true;
			}

			/// <summary>
			/// Returns null when the pair had no match. The key is an exact tuple match, so callers
			/// must pass the same property definition ID and DisplayValue that CollectProperties
			/// used.
			/// </summary>
			internal ItemInfo GetItemInfoForPropertyIfExists(
				int propertyDefId,
				string displayName)
			{
				if (!this.propertyValuesCollected)
					throw new InvalidOperationException("Properties are not collected yet.");

				this.PropertyValuesToItemInfos.TryGetValue(Tuple.Create(propertyDefId, displayName), out var itemInfo);
				return itemInfo;
			}

		}

		internal enum MissingMappings
		{
			Ignore,
			Fail
		}

		#endregion

		#region Batch handling

		/// <summary>
		/// How many object versions will be fetched per query.
		/// </summary>
		private const int BatchSize = 2000;

		/// <summary>
		/// Passes responses to the batch mapper in groups of BatchSize, so each MappingContext with
		/// its subject and lookup calls covers at most 2000 items. Example: 4500 responses are
		/// mapped as 2000, 2000 and 500. Output order follows input order.
		/// </summary>
		internal static IEnumerable<MappedObjectInfoAndProperties> MapObjectDataToCyviRel(
			CallContext callContext,
			RepositoryConnectorContext context,
			IEnumerable<ObjectVersionDataResponse> response,
			ObjectDataRequestFlags requiredData,
			ObjectDataRequestFlags optionalData,
			ErrorHelper.OnError onError)
		{
			// The same list is reused for every batch; it is cleared only after the inner iterator
			// over it has been fully enumerated.
			var batch = new List<ObjectVersionDataResponse>();
			foreach (var data in response)
			{
				batch.Add(data);
				if (batch.Count >= BatchSize)
				{
					foreach (var result in MapObjectDataBatchToCyviRel(callContext, context, batch, requiredData, optionalData, onError))
						yield return result;
					batch.Clear();
				}
			}

			// Maps the remainder; when the input count is zero or a multiple of BatchSize this
			// batch is empty, makes no server calls and yields nothing.
			foreach (var result in MapObjectDataBatchToCyviRel(callContext, context, batch, requiredData, optionalData, onError))
				yield return result;
		}

		/// <summary>
		/// Maps one batch in three passes: resolve each distinct external type and check for
		/// failures, collect subjects and lookup values of the successful responses into one
		/// MappingContext, then map each response in input order. Unless the first pass throws,
		/// every response yields exactly one result, either failed or mapped.
		/// </summary>
		private static IEnumerable<MappedObjectInfoAndProperties> MapObjectDataBatchToCyviRel(
			CallContext callContext,
			RepositoryConnectorContext context,
			IReadOnlyList<ObjectVersionDataResponse> responses,
			ObjectDataRequestFlags requiredData,
			ObjectDataRequestFlags optionalData,
			ErrorHelper.OnError onError)
		{
			// Prefetch mappings.
			var objectTypesByType = new Dictionary<string, MappedObjectTypeDeclaration>();
			for (var i = 0; i < responses.Count; i++)
			{
				// ErrorHelper decides from onError whether a failed response throws here;
				// unsuccessful responses that get past it become failed results in the last pass.
				ErrorHelper.ThrowIfFailed(responses[i], ObjectAccess.Read, onError);
				if (!objectTypesByType.ContainsKey(responses[i].GetExternalType()))
				{
					// An unmapped type throws only under AlwaysThrow; otherwise it stays out of
					// the dictionary and yields a NotFound result in the last pass.
					if (context.MappedDeclaration.TryResolveObjectType(responses[i].GetExternalType(), out var objType))
						objectTypesByType[responses[i].GetExternalType()] = objType;
					else if (onError == ErrorHelper.OnError.AlwaysThrow)
						throw new Extensibility.ExternalRepositories.Exceptions.NotFoundException(string.Format(ErrorStrings.ObjectTypeNotMapped, responses[i].GetExternalType()));
				}
			}

			// Create mapping context - resolve subjects and collect property values
			var mappingContext = new MappingContext(callContext, context);
			for (var i = 0; i < responses.Count; i++)
			{
				if (responses[i].Successful)
				{
					ObjectVersionData result = responses[i].Result;
					if (objectTypesByType.ContainsKey(result.ObjectVersionInfo.Type))
					{
						// Only objects of mapped types contribute subjects, so unmapped objects
						// trigger no subject resolution.
						mappingContext.CollectSubjects(result.Permissions);
					}
				}
			}

			// Lookup values are collected for every successful response; CollectProperties itself
			// skips types it cannot resolve.
			mappingContext.CollectProperties(
				responses.Where(by => by.Successful)
					.Select(by => new MappingContext.PropertyValuesMappingContext(by.Result.Identity.Type, by.Result.Properties)));

			// Map objects.
			for (var i = 0; i < responses.Count; i++)
			{
				if (!objectTypesByType.ContainsKey(responses[i].GetExternalType()))
				{
					// Never throw because of type mappings for batch methods
					var error = string.Format(ErrorStrings.ObjectTypeNotMapped, responses[i].GetExternalType());
					// The NotFound failure keeps the requested identity, so callers can match it
					// to their request.
					var result = new ObjectVersionDataResponse(
						responses[i].RequestedIdentity,
						new ErrorInfo(ErrorType.NotFound, error));
					yield return MappedObjectInfoAndProperties.CreateFailed(result);
				}
				else if (!responses[i].Successful)
				{
					// Failed responses are passed on unchanged as failed results.
					yield return MappedObjectInfoAndProperties.CreateFailed(responses[i]);
				}
				else
				{
					var result = responses[i].Result;
					var externalInfoRequested = false;

					// Full object info is built when it is required, or when it is optional and
					// the external info passes IsValid; otherwise a partial search result item is
					// built.
					if ((requiredData.ObjectInfoRequested) ||
						(optionalData.ObjectInfoRequested && result.ObjectVersionInfo.IsValid()))
					{
						externalInfoRequested = true;
					}

					var extObjType = objectTypesByType[result.ObjectVersionInfo.Type];

					var externalSearchResult = ConvertExternalObjectToSearchResultItem(
							result.ObjectVersionInfo,
							externalInfoRequested,
							context);

					var propertyValues = new PropertyValueCollection();
					// Property values follow the same required-or-valid-optional rule; otherwise
					// the result carries an empty collection.
					if (requiredData.PropertyValuesRequested ||
						(optionalData.PropertyValuesRequested && result.ObjectVersionInfo.IsValid()))
					{
						propertyValues = MapExternalPropertiesToCyviRelProperties(context, extObjType, result, mappingContext);
					}

					// AclRequested is passed as updateUnsetPermissions, so when an ACL is
					// required, null permissions still produce a named or empty ACL instead of
					// null.
					AccessControlList acl = ConvertPermissionsToAcl(
						callContext,
						new[] { result.Permissions },
						context,
						requiredData.AclRequested,
						mappingContext)
						.FirstOrDefault();

					// Location stays null when the response has no path.
					FolderCollection location = null;
					if (result.Location?.Path != null)
						location = ConvertLocation(result.Location.Path, context);

					yield return new MappedObjectInfoAndProperties(
						extObjType.ObjectTypeId,

						// When provided, include the entire request identity
						// The result version can be different when latest is requested or snapshots are used
						// The latest likely will be different when pinned
						requestedIdentity: responses[i].RequestedIdentity,

						// Latest result version.
						latestResultIdentity: result.Identity,

						objectInfo: externalSearchResult,
						properties: propertyValues,
						acl: acl,
						lastSetOrUpdatedInRepository: result.GetLastChangeForIndexing(ExtensionMethods.LastChangeUnavailable.UseZeroFileTime),
						location: location,
						response: responses[i]);
				}
			}

		}

		/// <summary>
		/// Maps one object with full object info, properties, ACL and location, using the caller's
		/// MappingContext. It reads response.Result without checking Successful, so callers pass a
		/// successful response. Returns false with a null result when the type does not resolve.
		/// When expectedObjectType is set and differs from the resolved type it throws; for
		/// example, expected 0 but resolved 5 throws.
		/// </summary>
		private static bool TryMapObjectDataToCyviRel(
			CallContext callContext,
			RepositoryConnectorContext context,
			ObjectVersionDataResponse response,
			int expectedObjectType,
			bool updateUnsetPermissions,
			MappingContext mappingContext,
			out MappedObjectInfoAndProperties result)
		{
			var resultObject = response.Result;
			if (context.MappedDeclaration.TryResolveObjectType(resultObject.ObjectVersionInfo.Type, out var extObjType))
			{

				if (expectedObjectType != MappedObjectInfoAndProperties.Unset && extObjType.ObjectTypeId != expectedObjectType)
					throw new ArgumentException(string.Format(ErrorStrings.ObjectTypeChanged, expectedObjectType, extObjType.ObjectTypeId));

				var externalSearchResult = ConvertExternalObjectToSearchResultItem(
						resultObject.ObjectVersionInfo,
						true,
						context);

				var propertyValues = MapExternalPropertiesToCyviRelProperties(context, extObjType, resultObject, mappingContext);

				// updateUnsetPermissions decides whether null permissions map to a named or empty
				// ACL rather than null.
				var acl = ConvertPermissionsToAcl(callContext, new[] { resultObject.Permissions }, context, updateUnsetPermissions, mappingContext)
						.FirstOrDefault();

				FolderCollection location = null;
				if (resultObject.Location?.Path != null)
					location = ConvertLocation(resultObject.Location.Path, context);


				result = new MappedObjectInfoAndProperties(
					extObjType.ObjectTypeId,

					// When provided, include the entire request identity
					// The result version can be different when latest is requested or snapshots are used
					// The latest likely will be different when pinned
					requestedIdentity: response.RequestedIdentity,

					// Latest result version.
					latestResultIdentity: resultObject.Identity,

					objectInfo: externalSearchResult,
					properties: propertyValues,
					acl: acl,
					lastSetOrUpdatedInRepository: resultObject.GetLastChangeForIndexing(ExtensionMethods.LastChangeUnavailable.UseZeroFileTime),
					location: location,
					response: response);

				return true;
			}

			result = null;
			return false;
		}

		#endregion

		#region Mapping: Library object properties on view

		/// <summary>
		/// Same as ConvertExternalViewsBatch with a shared location, returning only the converted
		/// views.
		/// </summary>
		internal static IEnumerable<ExternalView> ConvertExternalViews(
			CallContext ctx,
			IReadOnlyList<FolderData> externalViews,
			Location location,
			RepositoryConnectorContext context)
		{
			foreach (var result in ConvertExternalViewsBatch(ctx, externalViews, location, context).Select(f => f.Item2))
				yield return result;
		}

		/// <summary>
		/// Validates every view and collects subjects and lookup values for the whole list before
		/// converting any view, so the subject and lookup calls run once per list. Because this is
		/// an iterator, validation exceptions surface on first enumeration, not at the call.
		/// </summary>
		internal static IEnumerable<Tuple<FolderData, ExternalView>> ConvertExternalViewsBatch(
			CallContext ctx,
			IReadOnlyList<FolderData> externalViews,
			Location location,
			RepositoryConnectorContext context)
		{
			// Create mapping context
			var mappingContext = new MappingContext(ctx, context);
			foreach (var external in externalViews)
			{
				// Verify data. Throws exceptions if data is invalid.
				Validation.AssertValidity(external);
				// Subjects are collected only for views whose object type resolves, because
				// TryMapObjectDataToCyviRel maps nothing for the others.
				if (external.ObjectData != null && context.MappedDeclaration.TryResolveObjectType(external.ObjectData.ObjectVersionInfo.Type, out var extObjType))
				{
					mappingContext.CollectSubjects(external.ObjectData.Permissions);
				}
			}

			mappingContext.CollectProperties(
				externalViews.Where(i => i.ObjectData != null)
					.Select(i => new MappingContext.PropertyValuesMappingContext(i.ObjectData.Identity.Type, i.ObjectData.Properties)));

			foreach (var external in externalViews)
			{
				// The given location overwrites any existing one, even with null;
				// ConvertToFolderData passes null, which makes ConvertExternalView fetch the
				// location from the folder source.
				if (external.ObjectData != null)
					external.ObjectData.Location = location;

				yield return Tuple.Create(external, ConvertExternalView(ctx, external, context, mappingContext));
			}
		}

		/// <summary>
		/// Builds an ExternalView from folder info plus optional object data. Object data must
		/// carry a location before it is mapped, because the property mapper throws without one. A
		/// view whose object type does not resolve gets null ObjectData instead of an error.
		/// </summary>
		private static ExternalView ConvertExternalView(
			CallContext ctx,
			FolderData externalView,
			RepositoryConnectorContext context,
			MappingContext mappingContext)
		{
			ObjectVersionExWithProperties objectData = null;

			if (externalView.ObjectData != null)
			{
				if (externalView.ObjectData.Location == null)
				{
					// No location, try to map it now.
					var parentFolderId = externalView.ObjectData.ObjectVersionInfo.ParentFolderId;
					IList<FolderIdentity> parentIdList = new List<FolderIdentity>
					{
						parentFolderId
					};

					// Single throws unless the folder source returns exactly one location for the
					// one parent folder.
					externalView.ObjectData.Location = context.AcquireFolderSource().GetFoldersAsLocations(parentIdList.ToList()).Single();
				}

				if (TryMapObjectDataToCyviRel(
					ctx,
					context,
					new ObjectVersionDataResponse(externalView.ObjectData.Identity, externalView.ObjectData),
					MappedObjectInfoAndProperties.Unset,
					false,
					mappingContext,
					out var objectMapping))
				{
					objectData = new ObjectVersionExWithProperties(objectMapping.ObjectInfo, objectMapping.Properties, objectMapping.Acl);
					// A mapped object attached to a view must be flagged as a view; otherwise the
					// whole conversion throws.
					if (!objectData.ObjectLevelInfo.ItemFlags.IsView)
						throw new ArgumentException("Objects associated with views must have IsView flag set.");
				}
				else
				{
					// The associated object data is mapped to nothing.
					objectData = null;
				}
			}
			var folderInfo = externalView.FolderInfo;
			string displayName;
			if (externalView.FolderInfo != null)
			{
				displayName = folderInfo.Name;
				// The root folder is shown under the target's display name, or under the
				// connection ID when that name is null; only non-root folders must supply their
				// own name.
				if (folderInfo.IsRoot)
				{
					if (context.Declaration.Target.DisplayName != null)
						displayName = context.Declaration.Target.DisplayName;
					else
						displayName = context.ConnectionId;
				}
				else if (string.IsNullOrEmpty(folderInfo.Name))
				{
					throw new ArgumentException($"No display name was defined for the folder \"{folderInfo.Identity.Id}\".");
				}
			}
			else
			{
				// Without folder info the view gets an empty name and icon and a parent with a
				// null ID.
				displayName = "";
			}
			var iconId = externalView.FolderInfo != null ? folderInfo.IconId : "";

			// The parent is the second-to-last folder on the path, since the last one is this
			// folder. Example: path [root, A, B] gives parent A; a path with one folder keeps the
			// null identity.
			var parent = new FolderIdentity(null);
			if (externalView.FolderInfo != null && externalView.FolderInfo.Path.Folders.Count > 1)
				parent = externalView.FolderInfo.Path.Folders[externalView.FolderInfo.Path.Folders.Count - 2];

			// Search in view is allowed only when the connection reports zero multiple-location
			// capabilities.
			var capabilityFlags = new FolderCapabilityFlags()
			{
				CanHaveSearchInView = context.ConnectionInfo.MultipleLocationCapabilities == 0, // MultipleLocationCapabilities.None
			};

			return new ExternalView
			{
				DisplayName = displayName,
				Id = externalView.Identity.ToExternalRepositoryId(context),
				IconId = iconId,
				ParentId = parent.ToExternalRepositoryId(context),
				ObjectData = objectData,
				FolderCapabilityFlags = capabilityFlags
			};
		}

		/// <summary>
		/// Converts views to folder data in batches of BatchSize, each batch with its own
		/// MappingContext. A null location is passed, so each view's object location is fetched
		/// from the folder source. The folder's own location is set from its FolderInfo path when
		/// both are present.
		/// </summary>
		internal static IEnumerable<CommonFolderData> ConvertToFolderData(
			CallContext ctx,
			IEnumerable<FolderData> externalViews,
			RepositoryConnectorContext context)
		{
			var batch = new List<FolderData>();
			foreach (var view in externalViews)
			{
				batch.Add(view);
				if (batch.Count >= BatchSize)
				{
					foreach (var result in ConvertExternalViewsBatch(ctx, batch, null, context))
					{
						var folderData = new CommonFolderData();
						folderData.SetExternalView(result.Item2);
						if (result.Item1.FolderInfo != null
							&& result.Item1.FolderInfo.Path != null)
							folderData.Location = ConvertLocation(result.Item1.FolderInfo.Path, context);
						yield return folderData;
					}
					batch.Clear();
				}
			}

			// The last, possibly empty, batch is handled exactly like a full one.
			foreach (var result in ConvertExternalViewsBatch(ctx, batch, null, context))
			{
				var folderData = new CommonFolderData();
				folderData.SetExternalView(result.Item2);
				if (result.Item1.FolderInfo != null
					&& result.Item1.FolderInfo.Path != null)
					folderData.Location = ConvertLocation(result.Item1.FolderInfo.Path, context);
				yield return folderData;
			}
		}

		#endregion

		#region Mapping: Permissions -> Acl and vice versa
		/// <summary>
		/// Converts each permission collection to one ACL, in input order, inside a fresh
		/// MappingContext. The input is materialized once because it is walked twice, first to
		/// collect subjects and then to map them.
		/// </summary>
		internal static IEnumerable<AccessControlList> ConvertPermissionsToAcl<TPermissionsCollection>(
			CallContext ctx,
			IEnumerable<TPermissionsCollection> results,
			RepositoryConnectorContext context,
			bool updateUnsetPermissions)
			where TPermissionsCollection : IEnumerable<Permissions>
		{
			var resultsList = results.ToList();

			// Collect the subjects of all the given permissions.
			var mappingContext = new MappingContext(ctx, context);
			foreach (var permissions in resultsList)
				mappingContext.CollectSubjects(permissions);

			return ConvertPermissionsToAcl<TPermissionsCollection>(ctx, resultsList, context, updateUnsetPermissions, mappingContext);
		}

		/// <summary>
		/// Maps each permission collection to one ACL using the context's resolved subjects. When
		/// NamedAclUsage is not None, NamedAclId must have a value, and the named ACL is fetched
		/// once per context. Otherwise a null collection maps to the named ACL (IfEmpty with
		/// updateUnsetPermissions), to an empty ACL (updateUnsetPermissions alone) or to null. A
		/// non-null but empty collection is converted with no entries and is not treated as unset.
		/// </summary>
		private static IEnumerable<AccessControlList> ConvertPermissionsToAcl<TPermissionsCollection>(
			CallContext ctx,
			IEnumerable<TPermissionsCollection> results,
			RepositoryConnectorContext context,
			bool updateUnsetPermissions,
			MappingContext mappingContext)
			where TPermissionsCollection : IEnumerable<Permissions>
		{
			AccessControlList namedAcl = null;

			var aclOptions = context.Declaration.Target.AclOptions;

			if (aclOptions.NamedAclUsage != NamedAclUsage.None)
			{
				// A named ACL usage without an ID throws, with no message.
				if (aclOptions.NamedAclId == null)
					throw new InvalidOperationException();

				if (!mappingContext.NamedAclCache.TryGetValue(aclOptions.NamedAclId.Value, out namedAcl))
				{
					namedAcl = context.ServerAccess.GetNaclAsAccessControlList(aclOptions.NamedAclId.Value);
					mappingContext.NamedAclCache[aclOptions.NamedAclId.Value] = namedAcl;
				}
			}

			var resultsArray = results.ToList();

			if (aclOptions.NamedAclUsage == NamedAclUsage.Always)
			{
				// Under Always, every input gets the named ACL, null collections included, so the
				// output count matches the input and no subjects are resolved.
				var singleAcl = new List<AccessControlList>();
				foreach (var permsCollection in resultsArray)
				{
					singleAcl.Add(namedAcl);
				}
				return singleAcl;
			}

			mappingContext.ResolveCyviRelSubjects(ctx, context);

			// Null collections stay null here, so the loop below can tell unset permissions apart
			// from empty ones.
			var entriesArray = resultsArray
					.Select(r => r == null
						? null
						: MapPermissionsToAccessControlList(context.ConnectionId, r, mappingContext.SubjectMapping))
					.ToList();

			var aclList = new List<AccessControlList>();
			foreach (var entries in entriesArray)
			{
				if (entries != null)
					aclList.Add(context.NativeConverter.ToAccessControlList(entries));
				else if (updateUnsetPermissions && aclOptions.NamedAclUsage == NamedAclUsage.IfEmpty)
					aclList.Add(namedAcl);
				else if (updateUnsetPermissions)
					aclList.Add(context.NativeConverter.ToAccessControlList(AccessControlEntryCollection.Empty));
				else
					aclList.Add(null);
			}

			return aclList;
		}

		#endregion

		#region Mapping: External object -> SearchResultItem

		/// <summary>
		/// A failed response yields a default SearchResultsItem instead of an error.
		/// </summary>
		internal static SearchResultsItem ConvertExternalObjectToSearchResultItem(
			ObjectVersionDataResponse externalObject,
			bool requestedObjectInfo,
			RepositoryConnectorContext context)
		{
			return externalObject.Successful
				? ConvertExternalObjectToSearchResultItem(externalObject.Result.ObjectVersionInfo, requestedObjectInfo, context)
				: new SearchResultsItem(); // Default info about the failed object.
		}

		/// <summary>
		/// Chooses between the full and the partial search result form of the same object info.
		/// </summary>
		internal static SearchResultsItem ConvertExternalObjectToSearchResultItem(
			ObjectVersionInfo externalObjectVersion,
			bool requestedObjectInfo,
			RepositoryConnectorContext context)
		{
			return requestedObjectInfo
				? externalObjectVersion.GetAsSearchResultItem(context)
				: externalObjectVersion.GetAsPartialSearchResultItem(context);
		}

		#endregion

		#region Mapping: External object -> ObjectVersionExWithProperties

		/// <summary>
		/// Maps responses through MapObjectDataToCyviRel and keeps only successful results, so
		/// failed or unmapped objects are dropped without an error and the output can be shorter
		/// than the input. The null check runs on first enumeration, because this is an iterator.
		/// </summary>
		internal static IEnumerable<MappedObjectResult> ConvertExternalObjectsToObjectVersionExWithProperties(
			CallContext callcontext,
			RepositoryConnectorContext context,
			IEnumerable<ObjectVersionDataResponse> response,
			ObjectDataRequestFlags requiredData,
			ObjectDataRequestFlags optionalData,
			ErrorHelper.OnError onError)
		{
			if (callcontext == null)
				throw new ArgumentNullException(nameof(callcontext));

			foreach (var mappedResult in MapObjectDataToCyviRel(callcontext, context, response, requiredData, optionalData, onError)
				.Where(mappedResult => mappedResult.Successful))
			{
				var item = new MappedObjectResult(
					new ObjectVersionExWithProperties(mappedResult.ObjectInfo, mappedResult.Properties, mappedResult.Acl),
					mappedResult.Response.Result);

				yield return item;
			}
		}

		#endregion

		/// <summary>
		/// Builds one ExtObjectInfo per response, in order. Deleted objects the caller may not see,
		/// failed responses and responses without info or properties become invisible placeholders
		/// built from the requested identity. A response whose type has neither an exact mapping
		/// nor a "*" fallback yields null. The responses are enumerated twice, so the sequence must
		/// be repeatable.
		/// </summary>
		internal static IEnumerable<ExtObjectInfo> ConvertUpdateInfoToExtObjectInfo(
			CallContext ctx,
			IEnumerable<ObjectVersionDataResponse> responses,
			RepositoryConnectorContext context,
			ObjectDataRequestFlags requiredData)
		{
			var mappingContext = new MappingContext(ctx, context);

			// These prefetched lookups serve only the verification pass below; the final
			// conversion creates its own context and searches again.
			mappingContext.CollectProperties(
				responses.Where(response => response.Successful)
					.Select(response => new MappingContext.PropertyValuesMappingContext(
						response.Result.Identity.Type,
						response.Result.Properties)));

			foreach (ObjectVersionDataResponse response in responses)
			{
				ExtObjectInfo extObjectInfo = null;
				if (response.Successful && response.Result.ObjectVersionInfo != null
					&& response.Result.Properties != null)
				{
					// Callers with UserCanSeeAllObjects still get the full mapping of deleted
					// objects.
					if (response.Result.ObjectVersionInfo.GetIsDeleted() && !ctx.CallInformation.UserCanSeeAllObjects)
					{
						extObjectInfo = new ExtObjectInfo();
						extObjectInfo.ObjectVisible = false;
						extObjectInfo.ObjectLevelInfo = new ObjectLevelInfo();
						extObjectInfo.ObjectLevelInfo.ExtIDStatus = ExtIdStatus.ExtIdStatusInvisible;
						extObjectInfo.ObjectLevelInfo.ObjID = response.RequestedIdentity.ToObjId(context);
						extObjectInfo.ObjectLevelInfo.OriginalObjID = extObjectInfo.ObjectLevelInfo.ObjID;
						extObjectInfo.ObjectLevelInfo.LatestCheckedInVersion = response.RequestedIdentity.ToObjVer(context).Version;
						extObjectInfo.ObjectLevelInfo.ObjectCapabilityFlags = new ObjectCapabilityFlags();
						extObjectInfo.LatestVisible = false;
						extObjectInfo.LatestObjectVersionInfo = new ObjectVersionExWithProperties();
						extObjectInfo.OriginalObjVer = response.RequestedIdentity.ToObjVer(context);
					}
					else
					{
						ObjectVersionData updateInfo = response.Result;
						ObjectVersionInfo objectInfo = updateInfo.ObjectVersionInfo;

						if (!objectInfo.IsValid())
							throw new ArgumentException(ErrorStrings.ObjectDetailsNotValid);

						// Make sure there is an object type mapping
						MappedObjectTypeDeclaration objectTypeDeclaration = null;
						// The exact type name is tried first, then the "*" entry as a fallback for
						// any type.
						if (!context.MappedDeclaration.ObjectTypeNameMap.TryGetValue(objectInfo.Type, out objectTypeDeclaration) &&
							!context.MappedDeclaration.ObjectTypeNameMap.TryGetValue("*", out objectTypeDeclaration))
						{
							// There is no mapping for this object type, so we cannot synchronize this object.
							yield return null;
							continue;
						}

						// Access all the mapping code to verify that all mappings exist
						_ = MapExternalPropertiesToCyviRelProperties(context, objectTypeDeclaration, updateInfo, mappingContext);

						objectInfo.Identity.ToObjVer(context);
						// The nested call maps this one response with AlwaysThrow and no optional
						// data; Single throws if it yields nothing.
						extObjectInfo = new ExtObjectInfo
						{
							ObjectVisible = true,
							ObjectLevelInfo = objectInfo.ToObjectLevelInfo(context),
							LatestVisible = true,
							LatestObjectVersionInfo = ConvertExternalObjectsToObjectVersionExWithProperties(
							ctx,
							context,
							new[] { response },
							requiredData,
							new ObjectDataRequestFlags(),
							ErrorHelper.OnError.AlwaysThrow).Single().Mapped,
						};
						// The object level info from the mapped version replaces the one converted
						// in the initializer above.
						extObjectInfo.ObjectLevelInfo = extObjectInfo.LatestObjectVersionInfo.ObjectLevelInfo;
						extObjectInfo.OriginalObjVer = response.RequestedIdentity.ToObjVer(context);
					}
				}
				else
				{
					// Same invisible placeholder as in the deleted-object case above.
					extObjectInfo = new ExtObjectInfo();
					extObjectInfo.ObjectVisible = false;
					extObjectInfo.ObjectLevelInfo = new ObjectLevelInfo();
					extObjectInfo.ObjectLevelInfo.ExtIDStatus = ExtIdStatus.ExtIdStatusInvisible;
					extObjectInfo.ObjectLevelInfo.ObjID = response.RequestedIdentity.ToObjId(context);
					extObjectInfo.ObjectLevelInfo.OriginalObjID = extObjectInfo.ObjectLevelInfo.ObjID;
					extObjectInfo.ObjectLevelInfo.LatestCheckedInVersion = response.RequestedIdentity.ToObjVer(context).Version;
					extObjectInfo.ObjectLevelInfo.ObjectCapabilityFlags = new ObjectCapabilityFlags();
					extObjectInfo.LatestVisible = false;
					extObjectInfo.LatestObjectVersionInfo = new ObjectVersionExWithProperties();
					extObjectInfo.OriginalObjVer = response.RequestedIdentity.ToObjVer(context);
				}

				yield return extObjectInfo;
			}
		}

        #region Mapping: External property values -> M-Files property values

        /// <summary>
        /// Maps the properties of each response, in order, through one MappingContext, so all
        /// lookup values are searched in a single call on first enumeration. Failed responses yield
        /// the placeholder properties when allowIncompleteObjectProperties is set, and throw
        /// otherwise.
        /// </summary>
        internal static IEnumerable<PropertyValueCollection> MapExternalPropertiesToCyviRelProperties(
			CallContext callContext,
			RepositoryConnectorContext context,
			IEnumerable<ObjectVersionDataResponse> objectVersionData,
			bool allowIncompleteObjectProperties)
		{
			// Find relevant pairs of PropertyType + Value and fetch item infos for them from the server.
			var single = new MappingContext(callContext, context);
			single.CollectProperties(objectVersionData
				.Where(result => result.Successful)
				.Select(result => new MappingContext.PropertyValuesMappingContext(
					result.Result.Identity.Type,
					result.Result.Properties)));

			foreach (var singleResult in objectVersionData)
				yield return MapExternalPropertiesToCyviRelPropertiesSingle(context, singleResult, allowIncompleteObjectProperties, single);
		}

		/// <summary>
		/// Builds a new collection on each call, so a caller can change it without affecting
		/// others.
		/// </summary>
		internal static PropertyValueCollection MapErrorToCyviRelIncompleteProperties()
		{
			// For an object whose data is not available, mark it as an unmanaged object
			// and make it read-only.
			var properties = new PropertyValueCollection();
			properties.Add(new PropertyValue
			{
				PropertyDef = 100, // Class
				Value = new TypedValue(DataType.Lookup, new Lookup { ObjID = { Type = 1, ID = -107 }, Name = Strings.UnmanagedObject })
			});

			properties.Add(new PropertyValue
			{
				PropertyDef = 104,
				Value = new TypedValue(true)
			});

			return properties;
		}

		/// <summary>
		/// A successful response of an unresolvable type throws InvalidOperationException. For a
		/// failed response the original error is raised: missing and forbidden objects go through
		/// ErrorHelper, an error without an exception becomes a new exception built from its type
		/// and message, and a captured exception is rethrown with its original stack trace.
		/// </summary>
		private static PropertyValueCollection MapExternalPropertiesToCyviRelPropertiesSingle(
			RepositoryConnectorContext context,
			ObjectVersionDataResponse objectVersionData,
			bool allowIncompleteObjectProperties,
			MappingContext mappingContext)
		{
			if (objectVersionData.Successful)
			{
				if (context.MappedDeclaration.TryResolveObjectType(objectVersionData.Result.ObjectVersionInfo.Type, out var objectTypeDeclaration))
				{
					return MapExternalPropertiesToCyviRelProperties(context, objectTypeDeclaration, objectVersionData.Result, mappingContext);
				}
				throw new InvalidOperationException();
			}

			if (allowIncompleteObjectProperties)
				return MapErrorToCyviRelIncompleteProperties();

			//Try to restore the original exception
			var error = objectVersionData.Error;

			// Missing and forbidden objects have their own exceptions.
			if (error.Type == ErrorType.NotFound || error.Type == ErrorType.Forbidden)
			{
				ErrorHelper.ThrowExceptionForMissingObject(objectVersionData, ObjectAccess.Read);
			}
			else
			{
				if (objectVersionData.Error.Exception == null)
				{
					throw Exceptions.ExtensionMethods.CreateException(
						objectVersionData.Error.Type,
						objectVersionData.Error.Message);
				}
				else
				{
					ExceptionDispatchInfo.Capture(objectVersionData.Error.Exception).Throw();
				}
			}

			// Reached only if none of the calls above throws; every path of the method must end in
			// a return or a throw.
			throw new InvalidOperationException();
		}

		#endregion

		/// <summary>
		/// Turns each folder of the path, in order, into a Folder that carries only its external
		/// repository ID.
		/// </summary>
		private static FolderCollection ConvertLocation(
			RepositoryPath path,
			RepositoryConnectorContext context)
		{
			var result = new FolderCollection();
			foreach (var item in path.Folders)
			{
				Folder mappedFolder = new Folder();
				mappedFolder.SetExternalRepositoryID(item.ToExternalRepositoryId(context));
				result.Add(mappedFolder);
			}
			return result;
		}

        #region Mapping: External objects -> M-Files objects (class property)

        /// <param name="objectVersionInfoAndProperties">Mapped external object.</param>
        /// <param name="context">Repository context</param>
        /// <param name="objectTypeDeclaration">Mapped M-Files class.</param>
        /// <param name="mappingContext">Context to fetch object values from</param>
        /// <returns>Property values that reflect the M-Files object in the external repository.</returns>
        private static PropertyValueCollection MapExternalPropertiesToCyviRelProperties(
			RepositoryConnectorContext context,
			MappedObjectTypeDeclaration objectTypeDeclaration,
			ObjectVersionData objectVersionInfoAndProperties,
			MappingContext mappingContext)
		{
			// Throws when Location is null, so callers must set it first; ConvertExternalView does
			// this for view objects.
			if (objectVersionInfoAndProperties.Location == null)
                throw new ArgumentException("Location not specified.");

			// Values go into a set that uses PropertyValue.PropertyDefEqualityComparer, and
			// HashSet.Add keeps the first of two values the comparer deems equal. External values
			// are added before the fixed ones below, so an earlier value wins over any later one
			// the comparer matches.
			var properties = new HashSet<PropertyValue>(PropertyValue.PropertyDefEqualityComparer);

			if (objectVersionInfoAndProperties.Properties != null)
			{
				// Map all predefined properties
				foreach (var extProperty in objectVersionInfoAndProperties.Properties)
				{
					// Ignore null properties, as they can't be mapped.
					if (extProperty != null && !MapOriginalPathProperty(context, objectTypeDeclaration, extProperty, properties))
					{
						// Original-path values are handled by the call above and skipped here;
						// other values go through the generic mapper, which returns null when
						// nothing maps.
						var cyvirelProperty = MapPropertyValue(context, objectTypeDeclaration, extProperty, mappingContext);
						if (cyvirelProperty != null)
							properties.Add(cyvirelProperty);
					}
				}
			}

			// Get the file size
			long fileSize = 0;
			// Sums the sizes of files whose size precision is not None, so files without a known
			// size add nothing. Example: files of 300 and 700 bytes plus one with no precision
			// give 1000.
			if (objectVersionInfoAndProperties.ObjectVersionInfo.Files != null)
			{
				foreach (var file in objectVersionInfoAndProperties.ObjectVersionInfo.Files)
				{
					if (file.SizePrecision != FileSizePrecision.None)
						fileSize += file.Size;
				}
			}

			var objectTitle = objectVersionInfoAndProperties.ObjectVersionInfo.Name;
			// Truncation happens only when the target enables TruncateTooLongTexts; otherwise a
			// 150-character name is kept in full.
			if (objectTitle.Length > MaxTitleLength &&
				context.Declaration.Target.TruncateTooLongTexts == true)
			{
				// Only 100 chars are supported in the object title.
				objectTitle = objectTitle.Substring(0, MaxTitleLength);
			}
			// Name or title
			properties.Add(new PropertyValue
			{
				PropertyDef = 0,
				Value = new TypedValue(
					DataType.Text,
					objectTitle)
			});

			// Creation date
			properties.Add(new PropertyValue
			{
				PropertyDef = 20,
				Value = new TypedValue(DataType.Timestamp, objectVersionInfoAndProperties.ObjectVersionInfo.CreatedAt ?? default)
			});

			// Last modification
			properties.Add(new PropertyValue
			{
				PropertyDef = 21,
				Value = new TypedValue(DataType.Timestamp, objectVersionInfoAndProperties.ObjectVersionInfo.ModifiedAt ?? default)
			});

            // The deletion value is added only for deleted objects.
            if (objectVersionInfoAndProperties.ObjectVersionInfo.DeletedAt != null)
			{
				// Deletion date
				properties.Add(new PropertyValue
				{
					PropertyDef = 27,
					Value = new TypedValue(DataType.Timestamp, objectVersionInfoAndProperties.ObjectVersionInfo.DeletedAt.Value)
				});
			}

			// Single file document
			properties.Add(new PropertyValue
			{
				PropertyDef = 22,
				Value = new TypedValue(objectVersionInfoAndProperties.ObjectVersionInfo.FileContainerType == FileContainerType.None && objectTypeDeclaration.ObjectTypeId == 0)
			});

			properties.Add(new PropertyValue
			{
				PropertyDef = 24,
				Value = new TypedValue(DataType.Timestamp, objectVersionInfoAndProperties.ObjectVersionInfo.ModifiedAt ?? default)
			});

			properties.Add(new PropertyValue
			{
				PropertyDef = 24,
				Value = new TypedValue(DataType.Timestamp, objectVersionInfoAndProperties.ObjectVersionInfo.ModifiedAt ?? default)
			});

			// File sizes
			properties.Add(new PropertyValue
			{
				PropertyDef = 30,
				Value = new TypedValue((int)fileSize)
			});

			properties.Add(new PropertyValue
			{
				PropertyDef = 31,
				Value = new TypedValue((int)fileSize)
			});

			properties.Add(new PropertyValue
			{
				PropertyDef = 89,
				Value = new TypedValue(DataType.Timestamp, objectVersionInfoAndProperties.ObjectVersionInfo.ModifiedAt ?? default)
			});

			// Class
			properties.Add(new PropertyValue
			{
				PropertyDef = 100,
				Value = new TypedValue(
					DataType.Lookup,
					new Lookup { ObjID = { Type = 1, ID = -107 }, Name = Strings.UnmanagedObject })
			});

			// Icon Id map
			var connectionInfo = context.Connection.Target.GetConnectionInfo();

			// Get the external system icon.
			var systemIconId = connectionInfo.IconId;

			// Repository information is built from the connection ID, the target display name and
			// the connection's icon.
			properties.Add(ObjectBaseProperties.GetRepositoryInformation(
				context.ConnectionId,
				context.Declaration.Target.DisplayName,
				systemIconId));

			// Location property
			if (!string.IsNullOrEmpty(objectVersionInfoAndProperties.Location?.Path.DisplayName))
			{
				// Added only when the location path has a display name; the lookup points to the
				// parent folder by its external ID within this connection.
				properties.Add(new PropertyValue
				{
					PropertyDef = 103,
					Value = new TypedValue(
						DataType.Lookup,
						new Lookup
						{
							ObjID =
							{
								Type = 18,
								RepositoryConnectionId = context.ConnectionId,
								RepositoryItemId = objectVersionInfoAndProperties.ObjectVersionInfo.ParentFolderId.Id
							},
							Name = objectVersionInfoAndProperties.Location.Path.DisplayName,
							IconID = objectVersionInfoAndProperties.Location.IconId
						})
				});
			}

			return new PropertyValueCollection(properties);
		}

		#endregion

		#region Mapping: Repository permissions -> M-Files permissions

		/// <summary>
		/// Groups permissions by subject with Subject.EqualityComparer and builds one entry for
		/// each subject the map resolves; unmapped subjects are dropped. Read is taken from any
		/// permission, while edit, delete and permission changes come only from ObjectPermissions
		/// instances, so other permission types contribute nothing to them.
		/// </summary>
		private static AccessControlEntryCollection MapPermissionsToAccessControlList(
			string repositoryName,
			IEnumerable<Permissions> objectPermissions,
			AclSubjectMap subjectMapping)
		{
			var dacl = new AccessControlEntryCollection();

			// Group the permissions by subject.
			var permissionsGroupedBySubj = objectPermissions.GroupBy(op => op.Subject, Subject.EqualityComparer);
			foreach (var sameSubjectPermission in permissionsGroupedBySubj)
			{
				var subject = subjectMapping.GetSubject(repositoryName, sameSubjectPermission.Key);
				if (subject != null) // If there is no mapping, don't add.
				{
					var currentEntry = new AccessControlEntry(subject);

					currentEntry.Permissions |= ExtensionPermissionToCyviRelPermission<Extensibility.ExternalRepositories.Permissions>(
						sameSubjectPermission,
						AccessControlEntryPermissions.AccessControlEntryPermissionsView,
						perm => perm.Read);

					currentEntry.Permissions |= ExtensionPermissionToCyviRelPermission<Extensibility.ExternalRepositories.Permissions>(
						sameSubjectPermission,
						AccessControlEntryPermissions.AccessControlEntryPermissionsEditMetadata,
						perm => (perm as ObjectPermissions)?.Edit);

					currentEntry.Permissions |= ExtensionPermissionToCyviRelPermission<Extensibility.ExternalRepositories.Permissions>(
						sameSubjectPermission,
						AccessControlEntryPermissions.AccessControlEntryPermissionsDestroy,
						perm => (perm as ObjectPermissions)?.Delete);

					currentEntry.Permissions |= ExtensionPermissionToCyviRelPermission<Extensibility.ExternalRepositories.Permissions>(
						sameSubjectPermission,
						AccessControlEntryPermissions.AccessControlEntryPermissionsEditAccessControlList,
						perm => (perm as ObjectPermissions)?.ChangePermissions);

					dacl.Add(currentEntry);
				}
			}

			return dacl;
		}

		/// <summary>
		/// Combines all permissions of one subject for one flag: any Deny wins and returns the flag
		/// alone; otherwise any Allow returns the flag plus the next higher bit; with neither, no
		/// bits are set. Example: flag 0x4 with an Allow and no Deny gives 0x4 | 0x8 = 0xC; adding
		/// one Deny gives 0x4.
		/// </summary>
		private static AccessControlEntryPermissions ExtensionPermissionToCyviRelPermission<TPermissions>(
			IEnumerable<TPermissions> allPermissions,
			AccessControlEntryPermissions definedFlag,
			Func<TPermissions, PermissionType?> getPermission)
			where TPermissions : Extensibility.ExternalRepositories.Permissions
		{
			bool foundPositive = false;
			bool foundNegative = false;

			foreach (var permission in allPermissions)
			{
				var perm = getPermission(permission);
				if (perm == PermissionType.Allow)
					foundPositive = true;
				else if (perm == PermissionType.Deny)
					foundNegative = true;
			}

			// If negative permission, deny
			if (foundNegative)
			{
				return definedFlag;
			}
			// Else, if allow
			else if (foundPositive)
			{
				return definedFlag | (AccessControlEntryPermissions)((int)definedFlag << 1);
			}
			// Else, nothing defined
			return default(AccessControlEntryPermissions);
		}

		#endregion

		/// <summary>
		/// Copies each known capability one to one; SingleFileMultiFileConversion and
		/// AddAndRemoveFiles are set to false whatever the input says.
		/// </summary>
		private static ObjectCapabilityFlags ConvertExternalCapabilitiesToCyviRelCapabilities(
			ObjectCapabilities objectCapabilities)
		{
			// Map known capabilities.
			return new ObjectCapabilityFlags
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
				SingleFileMultiFileConversion = false,
				AddAndRemoveFiles = false,
			};
		}

        /// <summary>
        /// Limit used both for truncating titles and as the default chunk length when splitting the
        /// original path.
        /// </summary>
        public const int MaxTitleLength = 100;

        #region Mapping: Repository -> M-Files property values

        /// <summary>
        /// Maps one external value only when its name is mapped for the object type.
        /// MetadataSuggestionMapper converts non-lookup types from the text value, while lookup
        /// types take the item prefetched by CollectProperties and point to its latest version.
        /// Returns null when the name is unmapped or no value results, and the caller then leaves
        /// the property out.
        /// </summary>
        private static PropertyValue MapPropertyValue(
			RepositoryConnectorContext context,
			MappedObjectTypeDeclaration objectTypeDeclaration,
			Extensibility.ExternalRepositories.PropertyValue propertyValue,
			MappingContext mappingContext)
		{
			PropertyValue mfProperty = null;
			var propertyDef = 0;
			if (objectTypeDeclaration.ExtPropertyNameToPropertyDefId.TryGetValue(propertyValue.PropertyName, out propertyDef))
			{
				// The mapper is built with the background call context's call information, not the
				// caller's.
				var mapper = new MetadataSuggestionMapper(
					CallContext.Background.CallInformation,
					propertyDef,
					objectTypeDeclaration.ObjectTypeId,
					context.Declaration.Target.TruncateTooLongTexts,
					context.Host.ApplicationHost,
					context.Host.GetConnectionFullNameAndId(context.ConnectionId));

				TypedValue mfPropertyValue = null;

				var mfPropDef = mapper.PropertyDef;
				if (mfPropDef.Datatype != DataType.Lookup && mfPropDef.Datatype != DataType.MultiSelectLookup)
				{
					// A value that is not a TextPropertyValue reaches the mapper as null.
					mfPropertyValue = mapper.GetTypedValue(propertyValue as TextPropertyValue);
				}
				else
				{
					// Uses the same property definition ID and DisplayValue that CollectProperties
					// used for its key, so prefetched items are found.
					var itemFound = mappingContext.GetItemInfoForPropertyIfExists(propertyDef, propertyValue.DisplayValue);
					if (itemFound != null)
					{
						mfPropertyValue = new TypedValue(mfPropDef.Datatype, new Lookup(itemFound, ObjVerVersion.Latest()));
						TraceHelper.TraceInformationAlways(context.Declaration.Target.DebugOptions.LoggingOptions, context.ConnectionId, "Found item for value: " + propertyValue.DisplayValue + ". " +
							$"Choosing item with ID {itemFound.ObjID.ID}");
					}
					else
					{
						TraceHelper.TraceInformationAlways(context.Declaration.Target.DebugOptions.LoggingOptions, context.ConnectionId, "No items found for property: " + propertyValue.DisplayValue);
					}
				}

				if (mfPropertyValue != null)
				{
					// Generic mapping path.
					mfProperty = new PropertyValue
					{
						PropertyDef = propertyDef,
						Value = mfPropertyValue
					};
				}
			}
			return mfProperty;
		}

        #endregion

        /// <summary>
        /// Maps the original path property by splitting its text into chunks that each fit
        /// in a single property.
        /// </summary>
        /// <returns>True if the property was mapped as the original path.</returns>
        private static bool MapOriginalPathProperty(
			RepositoryConnectorContext context,
			MappedObjectTypeDeclaration objectTypeDeclaration,
			Extensibility.ExternalRepositories.PropertyValue extProperty,
			HashSet<PropertyValue> properties)
		{
			// Only text values can be original paths; the caller maps anything else through the
			// generic path.
			if (!(extProperty is TextPropertyValue))
				return false;

			var mfPropertyId = 0;
			if (objectTypeDeclaration.ExtPropertyNameToPropertyDefId.TryGetValue(extProperty.PropertyName, out mfPropertyId) == true)
			{
				// Original path property.
				if (mfPropertyId == 75)
				{
					var mapper = new MetadataSuggestionMapper(
						CallContext.Background.CallInformation,
						mfPropertyId,
						objectTypeDeclaration.ObjectTypeId,
						context.Declaration.Target.TruncateTooLongTexts,
						context.Host.ApplicationHost,
						context.Host.GetConnectionFullNameAndId(context.ConnectionId));

					// The mapper's text is split into chunks, and at most three of them are
					// stored, in order, in the three definitions below. Example: a 250-character
					// path gives chunks of 100, 100 and 51 characters, the last ending in the '|'
					// suffix; any text beyond three chunks is dropped.
					var stringList = SplitStringIntoPropertyChunks(mapper.GetTypedValue(extProperty as TextPropertyValue).Value.Text);
					int[] origPaths = { 75, 77, 78 };

					for (int i = 0; i < Math.Min(stringList.Count, 3); ++i)
					{
						PropertyValue mfProperty = null;
						var value = new TypedValue(DataType.Text, stringList[i]);
						mfProperty = new PropertyValue
						{
							PropertyDef = origPaths[i],
							Value = value
						};
						properties.Add(mfProperty);
					}
					// At least one chunk always exists because the suffix makes the text
					// non-empty; returning true stops the caller from mapping this value again.
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Appends the suffix, then cuts the text into chunks of chunkSize characters; the loop
		/// leaves a final piece of at most chunkSize, which is added when it is non-empty. Examples
		/// with size 100: "abc" gives ["abc|"], 199 characters plus the suffix give two chunks of
		/// 100, and 250 characters give 100, 100 and 51.
		/// </summary>
		private static List<string> SplitStringIntoPropertyChunks(
			string data,
			int chunkSize = MaxTitleLength, char suffix = '|')
		{
			var list = new List<string>();
			data = data + suffix;
			do
			{
				var chunk = data.Substring(0, Math.Min(chunkSize, data.Length));
				data = data.Substring(Math.Min(chunkSize, data.Length));
				list.Add(chunk);
			}
			while (data.Length > chunkSize);

			if (data.Length > 0)
				list.Add(data);

			return list;
		}
	}
}
