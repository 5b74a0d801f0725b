/*
 * Turns one raw metadata suggestion from an intelligence provider into zero or more property value
 * suggestions for an object. MapToPropertyValueSuggestions validates the suggestion and finds the
 * processed declarations registered for its type. It applies each declaration's confidence, length
 * and ignored-value filters, then calls MapToPropertyValueSuggestionsForPropertyDefList, which
 * builds candidates per property definition from term map lookups, text matches scored by
 * FilterTypedValueResults, or direct conversion of typed values. A candidate is kept only if
 * IsNewMetadataForObject finds no equal existing value and, for lookups, IsValidMatch agrees with
 * the owner already set on the object. Vault reads go through the Host given to the constructor.
 */
using CyviRel.Common.Types;
using CyviRel.Extensibility.IntelligenceServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace CyviRel.ExternalConnectorHost.IntelligenceServiceHosting
{
    /// <summary>
    /// The only state is the provider instance and host set in the constructor; each mapping call
    /// otherwise works from its own arguments.
    /// </summary>
    public class IntelligenceServiceResultMapper
    {
        /// <summary>
        /// Provider whose processed declaration drives the mapping; its FullNameAndId is also
        /// passed to every MetadataSuggestionMapper created here.
        /// </summary>
        private IntelligenceProviderWithProcessedDeclaration ProviderInstance { get; }
        /// <summary>
        /// Read through ProviderInstance on every access, so a null declaration makes
        /// MapToPropertyValueSuggestions return an empty list instead of throwing.
        /// </summary>
        private IntelligenceServiceProcessedDeclaration ProviderDeclaration => ProviderInstance.ProcessedDeclaration;

        /// <summary>
        /// Gives access to the vault, used for value lists and object versions in IsValidMatch, and
        /// to the application host handed to each MetadataSuggestionMapper.
        /// </summary>
        public IntelligenceServiceHost Host { get; }
        /// <summary>
        /// Upper bound on a text suggestion's DisplayValue length; ValidateRawSuggestion rejects
        /// anything longer, e.g. a 10001-character value, before any matching starts.
        /// </summary>
        readonly int MAXIMUM_LENGTH_FOR_SUGGESTION_VALUE = 10000;

        public IntelligenceServiceResultMapper(IntelligenceProviderWithProcessedDeclaration providerInstance, IntelligenceServiceHost host)
        {
            this.ProviderInstance = providerInstance;
            this.Host = host;
        }

        /// <summary>
        /// Returns every candidate that passes the per-declaration filters, is new for the object
        /// and, for lookups, fits the object's owner; the list is empty, never null, when nothing
        /// qualifies. Candidates from different declarations for the same type are appended one
        /// after another without merging.
        /// </summary>
        public List<PropertyValueSuggestion> MapToPropertyValueSuggestions(
            CallInformation callinfo,
            MetadataSuggestion suggestion,
            int objectType,
            PropertyValueCollection existingPropertyValues)
        {
            List<PropertyValueSuggestion> output = new List<PropertyValueSuggestion>();
            if (ProviderDeclaration == null)
                return output;

            // Suggestions with no type, empty or over-long text, or a vault reference without
            // ObjId produce no output.
            if (!ValidateRawSuggestion(suggestion))
                return output;

            List<MetadataSuggestionProcessedDeclaration> matchingDeclarations = null;
            // TypeTermMap groups declarations by suggestion type; a type with no entry yields an
            // empty result.
            ProviderDeclaration.TypeTermMap.TryGetValue(suggestion.Type, out matchingDeclarations);
            if (matchingDeclarations == null)
                return output;

            // Null for non-text suggestions, in which case the length and ignored-value filters
            // below are skipped.
            TextValueMetadataSuggestion textValueSuggestion = suggestion as TextValueMetadataSuggestion;

            foreach (var dec in matchingDeclarations)
            {
                // Each declaration is filtered on its own, so a suggestion with confidence 0.6 is
                // dropped for a declaration with MinConfidence 0.7 but still processed for one
                // with 0.5.
                if (suggestion.Confidence < dec.AdvancedSettings.Target.MinConfidence)
                    continue;

                if (textValueSuggestion != null)
                {
                    // Example: with MinLength 3, a display value "AB" skips this declaration.
                    if (textValueSuggestion.DisplayValue.Length < dec.AdvancedSettings.Target.MinLength)
                        continue;

                    // Ignored values compare case-insensitively with the invariant culture, so an
                    // ignored "n/a" also discards "N/A".
                    if (dec.AdvancedSettings.Target.IgnoredValues.Any(ignored => ignored.Equals(textValueSuggestion.DisplayValue, StringComparison.InvariantCultureIgnoreCase)))
                        continue;
                }

                // useFilters is true here, so partial text matches are scored and new-value
                // creation is held to MinConfidenceForNewValues.
                foreach (var localSuggestion in MapToPropertyValueSuggestionsForPropertyDefList(callinfo, suggestion, dec, useFilters: true, objectType: objectType))
                {
                    // Candidates that repeat a value already on the object for one of the
                    // declaration's properties are dropped; candidates flagged CreatesNewValue
                    // pass this check without comparison.
                    if (IsNewMetadataForObject(callinfo, existingPropertyValues, localSuggestion, dec))
                    {
                        // A single lookup is kept only when its object's owner agrees with the
                        // owner already set on the object, as decided by IsValidMatch.
                        if (localSuggestion.Value.DataType == DataType.MFDatatypeLookup)
                        {
                            if (IsValidMatch(existingPropertyValues, localSuggestion.Value.Value.Lookup.ObjID))
                            {
                                output.Add(localSuggestion);
                            }
                        }
                        else if (localSuggestion.Value.DataType == DataType.MFDatatypeMultiSelectLookup)
                        {
                            bool foundToSheetMatch = false;

                            foreach (var lookup in localSuggestion.Value.Value.Lookups)
                            {
                                // The |= calls IsValidMatch for every lookup, with no short
                                // circuit, and one passing lookup is enough to keep the whole
                                // multi-select candidate, including its other lookups.
                                foundToSheetMatch |= IsValidMatch(existingPropertyValues, lookup.ObjID);
                            }

                            if (foundToSheetMatch)
                            {
                                output.Add(localSuggestion);
                            }
                        }
                        else
                        {
                            // Values of any other data type get no owner check.
                            output.Add(localSuggestion);
                        }
                    }
                }

            }

            return output;
        }

        /// <summary>
        /// Rejects suggestions that cannot be mapped: a null or empty type, a text suggestion whose
        /// DisplayValue is empty or longer than MAXIMUM_LENGTH_FOR_SUGGESTION_VALUE, or a vault
        /// reference without ObjId. Every other suggestion kind passes on its type alone.
        /// </summary>
        internal bool ValidateRawSuggestion(MetadataSuggestion suggestion)
        {
            if (string.IsNullOrEmpty(suggestion.Type))
            {
                return false;
            }

            // Whitespace-only display values pass here; the text branch of
            // MapToPropertyValueSuggestionsForPropertyDefList skips them later through
            // IsNullOrWhiteSpace.
            TextValueMetadataSuggestion namedSuggestion = suggestion as TextValueMetadataSuggestion;
            if (namedSuggestion != null)
            {
                if (string.IsNullOrEmpty(namedSuggestion.DisplayValue))
                {
                    return false;
                }

                if (namedSuggestion.DisplayValue.Length > MAXIMUM_LENGTH_FOR_SUGGESTION_VALUE)
                {
                    return false;
                }
            }

            VaultReferenceMetadataSuggestion idSuggestion = suggestion as VaultReferenceMetadataSuggestion;
            if (idSuggestion != null)
            {
                if (idSuggestion.ObjId == null)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Determines if metadata suggestion is not already included in the existingPropertyValues collection
        /// </summary>
        /// <param name="existingPropertyValues"></param>
        /// <param name="suggestionLocal"></param>
        /// <returns></returns>
        public static bool IsNewMetadataForObject(CallInformation callinfo, PropertyValueCollection existingPropertyValues,
             PropertyValueSuggestion suggestionLocal, MetadataSuggestionProcessedDeclaration suggestionDec)
        {
            // A missing collection leaves nothing to compare against, so every suggestion counts
            // as new.
            if (existingPropertyValues == null)
                return true;
            // Suggestions that create a new value are treated as new without any comparison.
            if (suggestionLocal.CreatesNewValue)
                return true;
            // A suggestion with no PropertyValue is reported as not new, which drops it in
            // MapToPropertyValueSuggestions; a missing or null TypedValue instead throws
            // ArgumentException to the caller.
            if (suggestionLocal.Value == null)
                return false;
            if (suggestionLocal.Value.Value == null)
                throw new ArgumentException("Suggestion with missing value.");
            if (suggestionLocal.Value.Value.IsNull)
                throw new ArgumentException("Suggestion with value marked as null.");

            // Only existing values on properties listed in the declaration are compared, and only
            // when they are non-null and of a fitting data type. A suggested lookup matches an
            // existing single lookup, or any item of an existing multi-select lookup, with an
            // equal ObjID.
            if (suggestionLocal.Value.DataType == DataType.MFDatatypeLookup)
            {
                if (suggestionLocal.Value.Value.Lookup == null)
                    throw new ArgumentException("Suggestion with missing lookup value.");
                if (suggestionLocal.Value.Value.Lookup.ObjID == null)
                    throw new ArgumentException("Suggestion with missing lookup content.");

                foreach (var pv in existingPropertyValues)
                {
                    if (pv.Value != null &&
                        pv.Value.Value != null &&
                        !pv.Value.Value.IsNull &&
                        suggestionDec.Properties.Contains(pv.PropertyDef))
                    {
                        if (pv.Value.DataType == DataType.MFDatatypeLookup)
                        {
                            if (pv.Value.Value.Lookup != null && pv.Value.Value.Lookup.ObjID != null &&
                            ItemID.EqualityComparer.Equals(pv.Value.Value.Lookup.ObjID,
                                suggestionLocal.Value.Value.Lookup.ObjID))
                            {
                                return false;
                            }
                        }
                        else if (pv.Value.DataType == DataType.MFDatatypeMultiSelectLookup && pv.Value.Value.Lookups != null)
                        {
                            foreach (var lookup in pv.Value.Value.Lookups)
                            {
                                if (ItemID.EqualityComparer.Equals(lookup.ObjID, suggestionLocal.Value.Value.Lookup.ObjID))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            // Each scalar block compares only against existing values of the same data type;
            // suggested types with no block here, such as text or multi-select lookup, fall
            // through to return true.
            if (suggestionLocal.Value.DataType == DataType.MFDatatypeBoolean)
            {
                foreach (var pv in existingPropertyValues)
                {
                    if (pv.Value != null &&
                       pv.Value.Value != null &&
                       !pv.Value.Value.IsNull &&
                       suggestionDec.Properties.Contains(pv.PropertyDef) &&
                       pv.Value.DataType == DataType.MFDatatypeBoolean)
                    {
                        if (pv.Value.Value.Boolean != null && pv.Value.Value.Boolean.Equals(suggestionLocal.Value.Value.Boolean))
                        {
                            return false;
                        }
                    }
                }
            }
            if (suggestionLocal.Value.DataType == DataType.MFDatatypeFloating)
            {
                foreach (var pv in existingPropertyValues)
                {
                    if (pv.Value != null &&
                       pv.Value.Value != null &&
                       !pv.Value.Value.IsNull &&
                       suggestionDec.Properties.Contains(pv.PropertyDef) &&
                       pv.Value.DataType == DataType.MFDatatypeFloating)
                    {
                        if (pv.Value.Value.FloatingPoint != null && pv.Value.Value.FloatingPoint.Equals(suggestionLocal.Value.Value.FloatingPoint))
                        {
                            return false;
                        }
                    }
                }
            }
            if (suggestionLocal.Value.DataType == DataType.MFDatatypeInteger)
            {
                foreach (var pv in existingPropertyValues)
                {
                    if (pv.Value != null &&
                       pv.Value.Value != null &&
                       !pv.Value.Value.IsNull &&
                       suggestionDec.Properties.Contains(pv.PropertyDef) &&
                       pv.Value.DataType == DataType.MFDatatypeInteger)
                    {
                        if (pv.Value.Value.Integer != null && pv.Value.Value.Integer.Equals(suggestionLocal.Value.Value.Integer))
                        {
                            return false;
                        }
                    }
                }
            }
            if (suggestionLocal.Value.DataType == DataType.MFDatatypeDate)
            {
                foreach (var pv in existingPropertyValues)
                {
                    if (pv.Value != null &&
                       pv.Value.Value != null &&
                       !pv.Value.Value.IsNull &&
                       suggestionDec.Properties.Contains(pv.PropertyDef) &&
                       pv.Value.DataType == DataType.MFDatatypeDate)
                    {
                        // Dates compare only the calendar day, so two values on the same day with
                        // different clock times count as equal.
                        if (pv.Value.Value.DateTime != null && pv.Value.Value.DateTime.Value.Date.Equals(suggestionLocal.Value.Value.DateTime.Value.Date))
                        {
                            return false;
                        }
                    }
                }
            }
            if (suggestionLocal.Value.DataType == DataType.MFDatatypeTime)
            {
                foreach (var pv in existingPropertyValues)
                {
                    if (pv.Value != null &&
                       pv.Value.Value != null &&
                       !pv.Value.Value.IsNull &&
                       suggestionDec.Properties.Contains(pv.PropertyDef) &&
                       pv.Value.DataType == DataType.MFDatatypeTime)
                    {
                        // Times compare only TimeOfDay, so the date part stored with a time value
                        // is ignored.
                        if (pv.Value.Value.DateTime != null && pv.Value.Value.DateTime.Value.TimeOfDay.Equals(suggestionLocal.Value.Value.DateTime.Value.TimeOfDay))
                        {
                            return false;
                        }
                    }
                }
            }
            if (suggestionLocal.Value.DataType == DataType.MFDatatypeTimestamp)
            {
                foreach (var pv in existingPropertyValues)
                {
                    if (pv.Value != null &&
                       pv.Value.Value != null &&
                       !pv.Value.Value.IsNull &&
                       suggestionDec.Properties.Contains(pv.PropertyDef) &&
                       pv.Value.DataType == DataType.MFDatatypeTimestamp)
                    {
                        // Timestamps need full DateTime equality, date and time together.
                        if (pv.Value.Value.DateTime != null && pv.Value.Value.DateTime.Equals(suggestionLocal.Value.Value.DateTime))
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Checks that a suggested lookup object belongs to the owner object already set on the
        /// object being edited. It returns true whenever the check cannot be made: no existing
        /// values or ObjID, a value list with no owner type, no owner value list, no owner value
        /// set, or no latest version found.
        /// </summary>
        private bool IsValidMatch(PropertyValueCollection existingPropertyValueCollection, ObjID objId)
        {
            if (existingPropertyValueCollection == null || objId == null)
                return true;

            // The value list of the suggested object's type tells whether its items are owned by
            // items of another list.
            var instObjType = Host.ServerVaultDataAccess.Vault.ValueListOperations.GetValueList(objId.Type);
            if (instObjType == null || instObjType.HasOwnerType == false)
                return true;

            // A separate MFilesAPI.ObjID is built with the same type and ID because the object
            // operations call below takes that API type.
            var objid = new MFilesAPI.ObjID();
            objid.Type = objId.Type;
            objid.ID = objId.ID;

            var parentObjType = Host.ServerVaultDataAccess.Vault.ValueListOperations.GetValueList(instObjType.OwnerType);
            if (parentObjType == null)
                return true;

            // The owner value on the object is located through the owner list's default property
            // definition.
            var parentMapped = existingPropertyValueCollection.FirstOrDefault(x => x.PropertyDef == parentObjType.DefaultPropertyDef);
            // When no owner value is set on the object, any owned item is accepted.
            if (parentMapped == null || parentMapped.Value == null || parentMapped.Value.Value.IsNull || parentMapped.Value.Value.Lookup == null)
            {
                return true;
            }

            // Reads the suggested object's latest version and properties from the vault, one call
            // per lookup checked.
            var items = Host.ServerVaultDataAccess.Vault.ObjectOperations.GetLatestObjectVersionAndProperties(objid, true, false);
            if (items == null)
                return true;

            // The owner reference is read from the property named by
            // parentObjType.OwnerPropertyDef.
            var ownerProperty = items.Properties.SearchForPropertyEx(parentObjType.OwnerPropertyDef, true);
            if (ownerProperty != null && ownerProperty.Value != null)
            {
                var lookup = ownerProperty.Value.GetValueAsLookup();
                if (lookup == null)
                    return true;
                var parentLookupValue = parentMapped.Value.Value.Lookup;
                // Both the item ID and the object type must agree. Example: the owner set on the
                // object is type 101, ID 7; an item whose owner lookup is item 7 of type 101
                // passes, one owned by item 8 is dropped.
                return parentLookupValue.ObjID.ID == lookup.Item && parentLookupValue.ObjID.Type == lookup.ObjectType;
            }

            // Without an owner reference on the suggested object, the match is accepted only when
            // the owner property on the object shows an empty display value.
            return parentMapped.Value.GetDisplayValue() == "";
        }

        /// <summary>
        /// Generates possible property value assignments for a given metadata suggestion and set of matching propertyDefs. (e.g. a set of propertyDefs that the suggestion matches against)
        /// It will suggest 0+ values per PropertyDef it is given (most suggestions do not need more than one)
        /// </summary>
        /// <param name="suggestion"></param>
        /// <param name="declaration"></param>
        /// <param name="useFilters"> If true the suggestion will be run through the advanced setting filtering
        ///                             (can also exclude matching the suggestion, and initial confidence multiplier is only applied when this is true)</param>
        /// <returns></returns>
        private List<PropertyValueSuggestion> MapToPropertyValueSuggestionsForPropertyDefList(CallInformation callinfo, 
            MetadataSuggestion suggestion, MetadataSuggestionProcessedDeclaration declaration, bool useFilters, int objectType)
        {
            // Builds candidates for each property definition in the declaration with a fresh
            // MetadataSuggestionMapper, choosing the branch by the runtime type of the suggestion.
            // Candidates carry the suggestion's confidence, except filtered text matches, which
            // carry the confidence adjusted by FilterTypedValueResults. A property can receive
            // several candidates and the list is not deduplicated.
            List<PropertyValueSuggestion> generatedSuggestions = new List<PropertyValueSuggestion>();

            var propertyDefs = declaration.Properties;

            // Without filters the threshold is 0, so ShouldCreateNewItemBasedOnValue accepts any
            // suggestion with positive confidence.
            double minConfidenceForNewValues = useFilters ? declaration.AdvancedSettings.Target.MinConfidenceForNewValues : 0;

            foreach (int propertyDef in propertyDefs)
            {
                MetadataSuggestionMapper propertyDefMapper = new MetadataSuggestionMapper(callinfo, propertyDef, objectType, truncateTooLongTexts: false, Host.ApplicationHost, this.ProviderInstance.FullNameAndId);   //Setting this to false because:  If we come from IS we have enrolled that value to the propertyDef in the declaration.json, so the mapper will identify it as not needing ingestion. If we come from TIS it doesn't matter since we re-ingest anyway.

                if (propertyDefMapper.CanSuggestValue.Value == false)        // We can give feedback about any confidence issues in the declaration control validation.
                {
                    continue;
                }

                // Text path: exact term map lookups first, then text search against the property's
                // values when allowed, then optionally a brand new value.
                if (suggestion is TextValueMetadataSuggestion)        //TextValue (lookup and string)
                {
                    TextValueMetadataSuggestion namedValueSuggestion = (TextValueMetadataSuggestion)suggestion;

                    if (!string.IsNullOrWhiteSpace(namedValueSuggestion.DisplayValue))
                    {
                        bool foundValueOnTypeTermMap = false;

                        if (declaration.ValueTermMap != null)
                        {
                            List<TypedValue> mappedValues = null;
                            // The key is lower-cased with ToLower(), which uses the current
                            // culture, so term map keys only hit when stored lower-cased.
                            declaration.ValueTermMap.TryGetValue(namedValueSuggestion.DisplayValue.ToLower(), out mappedValues);

                            if (mappedValues != null)
                            {
                                foundValueOnTypeTermMap = true;      //flag set to true, so we are initially considered as handled and dont attempt other suggestion methods

                                foreach (TypedValue mappedValue in mappedValues)
                                {
                                    List<ObjID> matchingObjIds = new List<ObjID>();

                                    // Term map entries must be lookups; any other data type throws
                                    // ArgumentException and aborts the whole mapping call.
                                    if (mappedValue.DataType == DataType.MFDatatypeLookup)
                                    {
                                        matchingObjIds.Add(mappedValue.Value.Lookup.ObjID);
                                    }
                                    else if (mappedValue.DataType == DataType.MFDatatypeMultiSelectLookup)
                                    {
                                        matchingObjIds.AddRange(mappedValue.Value.Lookups.Select(lookup => lookup.ObjID).ToList());
                                    }
                                    else
                                    {
                                        throw new ArgumentException("Only lookup values accepted");
                                    }

                                    foreach (var objId in matchingObjIds)
                                    {
                                        // Each mapped ObjID is converted for this property; a null
                                        // result is skipped without error.
                                        TypedValue typedValue = propertyDefMapper.GetTypedValue(objId);

                                        if (typedValue != null)
                                        {
                                            generatedSuggestions.Add(new PropertyValueSuggestion(typedValue.GetDisplayValue(),
                                                new PropertyValue(propertyDef, typedValue), (float)namedValueSuggestion.Confidence, namedValueSuggestion.IsTrustedByDefault));
                                        }
                                    }
                                }


                            }
                        }

                        // Ingestion without a term map needs only its own setting; the matching
                        // fallback needs a term map with no entry for this value plus its setting;
                        // the ingestion fallback needs the matching fallback plus a further
                        // setting. Example: a term map exists, the value is absent, matching
                        // fallback is on and fallback ingestion is off, so text matching runs but
                        // no new value is proposed.
                        bool allowValueIngestion = (declaration.ValueTermMap == null && declaration.AdvancedSettings.Target.AllowNewValuesByTextBasedMatchingWithoutPremappedValues);
                        bool allowMatchingFallback = (declaration.ValueTermMap != null && !foundValueOnTypeTermMap && declaration.AdvancedSettings.Target.AllowTextBasedMatchingAsFallback);        //If we have no termmap we always allow matching   
                        bool allowIngestionFallback = allowMatchingFallback && declaration.AdvancedSettings.Target.AllowNewValuesByTextBasedMatchingAsFallback;

                        // A term map hit whose ObjIDs all convert to null still counts as found
                        // and blocks the fallback.
                        if (declaration.ValueTermMap == null || allowMatchingFallback)
                        {
                            string searchValue = namedValueSuggestion.DisplayValue;

                            //Client will attempt to shorten anyway, so we should do it here, so we are able to detect exact matches
                            if (searchValue.Length > 100)
                            {
                                // For lookup properties the text is cut to its first 100
                                // characters, e.g. a 150-character name is searched as its first
                                // 100; the cut text is also what a new-value candidate carries.
                                if (propertyDefMapper.PropertyDef.Datatype == DataType.MFDatatypeLookup || propertyDefMapper.PropertyDef.Datatype == DataType.MFDatatypeMultiSelectLookup)
                                {
                                    searchValue = searchValue.Substring(0, 100);
                                }
                            }

                            IEnumerable<TypedValue> matchingTVs = propertyDefMapper.GetTypedValues(searchValue);
                            bool exactMatchFound = false;
                            bool resultsFromMatching = false;

                            if (matchingTVs.Any()) {
                                if (useFilters)
                                {
                                    // exactMatchFound is only set on this filtered path; without
                                    // filters it stays false.
                                    var matchingTvResults = FilterTypedValueResults(matchingTVs, namedValueSuggestion, propertyDef, declaration, out exactMatchFound);

                                    // When more results pass than PartialMatchIgnoreThreshold,
                                    // only those whose display value equals the suggestion
                                    // case-insensitively survive. Example: threshold 3 and five
                                    // scored results leave only exact matches, possibly none.
                                    if (matchingTvResults.Count() > declaration.AdvancedSettings.Target.PartialMatchIgnoreThreshold)
                                    {
                                        matchingTvResults = matchingTvResults.Where(y => y.DisplayValue.Equals(namedValueSuggestion.DisplayValue, StringComparison.InvariantCultureIgnoreCase));
                                    }

                                    if (matchingTvResults.Any())
                                    {
                                        generatedSuggestions.AddRange(matchingTvResults);
                                        resultsFromMatching = true;
                                    }
                                }
                                else
                                { 
                                    // Unfiltered results are added with the original confidence
                                    // and no scoring.
                                    foreach (var matchingTV in matchingTVs)
                                    {
                                        generatedSuggestions.Add(new PropertyValueSuggestion(matchingTV.GetDisplayValue(),
                                            new PropertyValue(propertyDef, matchingTV), (float)namedValueSuggestion.Confidence, namedValueSuggestion.IsTrustedByDefault));
                                        resultsFromMatching = true;
                                    }
                                }
                            }

                            //If we match a string in the termmap we should not add another copy of that same string
                            //   We do not check for IgnoredValues here because the termMap already contains a pre-approved mapping of values
                            if ((allowValueIngestion || (allowIngestionFallback && !resultsFromMatching))
                                && !exactMatchFound
                                //We wanted to save TVs even if we can't create them, but we need to create a PropertyValue / PropertyValueSuggestion, and we cannot create if a lookup (possibly and suggestions too)
                                && propertyDefMapper.CanSuggestNewValue.Value
                                && ShouldCreateNewItemBasedOnValue(namedValueSuggestion, minConfidenceForNewValues))
                            {
                                // The candidate carries the searched text and CreatesNewValue, so
                                // IsNewMetadataForObject later accepts it without comparison. It
                                // needs ingestion allowed (directly, or as fallback when matching
                                // produced nothing), no exact match, a mapper that allows new
                                // values, and trust or confidence passing
                                // ShouldCreateNewItemBasedOnValue.
                                generatedSuggestions.Add(new PropertyValueSuggestion(propertyDef, searchValue, (float)namedValueSuggestion.Confidence, namedValueSuggestion.IsTrustedByDefault, createsNewValue: true));
                            }
                        }
                    }
                }
                else if (suggestion is VaultReferenceMetadataSuggestion)        //IDvalue (lookup only)
                {
                    // ID path: a vault reference is converted by the mapper for lookup,
                    // multi-select lookup, text and multi-line text properties; other property
                    // types get nothing.
                    VaultReferenceMetadataSuggestion idValueSuggestion = (VaultReferenceMetadataSuggestion)suggestion;
                    if (propertyDefMapper.PropertyDef.Datatype == DataType.MFDatatypeLookup || propertyDefMapper.PropertyDef.Datatype == DataType.MFDatatypeMultiSelectLookup || 
                        propertyDefMapper.PropertyDef.Datatype == DataType.MFDatatypeText || propertyDefMapper.PropertyDef.Datatype == DataType.MFDatatypeMultiLineText)
                    {
                        TypedValue typedValue = propertyDefMapper.GetTypedValue(idValueSuggestion.ObjId);
                        if (typedValue != null)
                        {
                            if (declaration.AdvancedSettings.Target.IgnoredValues.Any(ignored => ignored.Equals(typedValue.GetDisplayValue(), StringComparison.InvariantCultureIgnoreCase)))
                            {
                                // continue moves to the next property definition, so an ignored
                                // display value suppresses only this property's candidate.
                                continue;
                            }
                            generatedSuggestions.Add(new PropertyValueSuggestion(typedValue.GetDisplayValue(), new PropertyValue(propertyDef, typedValue), (float)idValueSuggestion.Confidence, idValueSuggestion.IsTrustedByDefault));
                        }
                    }
                }
                else if (suggestion is DateTimeValueMetadataSuggestion)       //DateTimeValue (datetime and text)
                {
                    DateTimeValueMetadataSuggestion namedValueSuggestion = (DateTimeValueMetadataSuggestion)suggestion;
                    if (propertyDefMapper.PropertyDef.Datatype == DataType.MFDatatypeDate || propertyDefMapper.PropertyDef.Datatype == DataType.MFDatatypeTimestamp)
                    {
                        // When the client does not support typed suggestions the method returns at
                        // once with what it has collected, so later property definitions in the
                        // declaration are not processed at all; every typed branch below does the
                        // same.
                        if (callinfo.ClientCapabilities.TypedMetadataSuggestionsSupported == false)
                        {
                            return generatedSuggestions;
                        }
                        // The property's own data type, date or timestamp, is used for the
                        // TypedValue, and typed candidates carry an empty display text.
                        PropertyValue propertyValue = new PropertyValue(propertyDef, new TypedValue(propertyDefMapper.PropertyDef.Datatype, namedValueSuggestion.DateTimeValue));
                        generatedSuggestions.Add(new PropertyValueSuggestion("", propertyValue, (float)namedValueSuggestion.Confidence,
                            namedValueSuggestion.IsTrustedByDefault));
                    }
                    else if (propertyDefMapper.PropertyDef.Datatype == DataType.MFDatatypeText || propertyDefMapper.PropertyDef.Datatype == DataType.MFDatatypeMultiLineText)
                    {
                        // DateTime.ToString() formats with the current culture of the host.
                        string output = namedValueSuggestion.DateTimeValue.ToString();
                        PropertyValue propertyValue = new PropertyValue(propertyDef, new TypedValue(propertyDefMapper.PropertyDef.Datatype, output));
                        generatedSuggestions.Add(new PropertyValueSuggestion(output, propertyValue, (float)namedValueSuggestion.Confidence,
                                    namedValueSuggestion.IsTrustedByDefault));
                    }

                }
                else if (suggestion is TimeValueMetadataSuggestion)      //TimeValue (time and text)
                {
                    TimeValueMetadataSuggestion namedValueSuggestion = (TimeValueMetadataSuggestion)suggestion;
                    // Hour, minute and second are cast to int, and out-of-range values make the
                    // DateTime constructor throw ArgumentOutOfRangeException; year 1, January 1
                    // only carries the time.
                    DateTime time = new DateTime(1, 1, 1, (int)namedValueSuggestion.Hour, (int)namedValueSuggestion.Minute, (int)namedValueSuggestion.Second);
                    if (propertyDefMapper.PropertyDef.Datatype == DataType.MFDatatypeTime)
                    {
                        if (callinfo.ClientCapabilities.TypedMetadataSuggestionsSupported == false)
                        {
                            return generatedSuggestions;
                        }
                        PropertyValue propertyValue = new PropertyValue(propertyDef, new TypedValue(DataType.MFDatatypeTime, time));
                        generatedSuggestions.Add(new PropertyValueSuggestion("", propertyValue, (float)namedValueSuggestion.Confidence,
                            namedValueSuggestion.IsTrustedByDefault));
                    }
                    else if (propertyDefMapper.PropertyDef.Datatype == DataType.MFDatatypeText || propertyDefMapper.PropertyDef.Datatype == DataType.MFDatatypeMultiLineText)
                    {
                        // ToShortTimeString follows the current culture, so the text differs
                        // between hosts with different settings.
                        string output = time.ToShortTimeString();
                        PropertyValue pv = new PropertyValue(propertyDef, new TypedValue(propertyDefMapper.PropertyDef.Datatype, output));
                        generatedSuggestions.Add(new PropertyValueSuggestion(output, pv, (float)namedValueSuggestion.Confidence,
                            namedValueSuggestion.IsTrustedByDefault));
                    }
                }
                else if (suggestion is DateValueMetadataSuggestion)      //DateValue (date and text)
                {
                    DateValueMetadataSuggestion namedValueSuggestion = (DateValueMetadataSuggestion)suggestion;
                    // An impossible date, such as month 13 or day 30 of February, makes the
                    // DateTime constructor throw ArgumentOutOfRangeException.
                    DateTime date = new DateTime((int)namedValueSuggestion.Year, (int)namedValueSuggestion.Month, (int)namedValueSuggestion.Day);
                    if (propertyDefMapper.PropertyDef.Datatype == DataType.MFDatatypeDate)
                    {
                        if (callinfo.ClientCapabilities.TypedMetadataSuggestionsSupported == false)
                        {
                            return generatedSuggestions;
                        }
                        PropertyValue propertyValue = new PropertyValue(propertyDef, new TypedValue(DataType.MFDatatypeDate, date));
                        generatedSuggestions.Add(new PropertyValueSuggestion("", propertyValue, (float)namedValueSuggestion.Confidence,
                            namedValueSuggestion.IsTrustedByDefault));
                    }
                    else if (propertyDefMapper.PropertyDef.Datatype == DataType.MFDatatypeText || propertyDefMapper.PropertyDef.Datatype == DataType.MFDatatypeMultiLineText)
                    {
                        // ToShortDateString follows the current culture.
                        string output = date.ToShortDateString();
                        PropertyValue pv = new PropertyValue(propertyDef, new TypedValue(propertyDefMapper.PropertyDef.Datatype, output));
                        generatedSuggestions.Add(new PropertyValueSuggestion(output, pv, (float)namedValueSuggestion.Confidence,
                            namedValueSuggestion.IsTrustedByDefault));
                    }
                }
                else if (suggestion is BooleanValueMetadataSuggestion)      //BooleanValue (bool and text)
                {
                    BooleanValueMetadataSuggestion namedValueSuggestion = (BooleanValueMetadataSuggestion)suggestion;
                    if (propertyDefMapper.PropertyDef.Datatype == DataType.MFDatatypeBoolean)
                    {
                        if (callinfo.ClientCapabilities.TypedMetadataSuggestionsSupported == false)
                        {
                            return generatedSuggestions;
                        }
                        PropertyValue propertyValue = new PropertyValue(propertyDef, new TypedValue(namedValueSuggestion.BooleanValue));
                        generatedSuggestions.Add(new PropertyValueSuggestion("", propertyValue, (float)namedValueSuggestion.Confidence,
                            namedValueSuggestion.IsTrustedByDefault));
                    }
                    else if (propertyDefMapper.PropertyDef.Datatype == DataType.MFDatatypeText || propertyDefMapper.PropertyDef.Datatype == DataType.MFDatatypeMultiLineText)
                    {
                        // bool.ToString yields "True" or "False".
                        string output = namedValueSuggestion.BooleanValue.ToString();
                        PropertyValue pv = new PropertyValue(propertyDef, new TypedValue(propertyDefMapper.PropertyDef.Datatype, output));
                        generatedSuggestions.Add(new PropertyValueSuggestion(output, pv, (float)namedValueSuggestion.Confidence,
                                    namedValueSuggestion.IsTrustedByDefault));
                    }
                }
                else if (suggestion is IntValueMetadataSuggestion)      //IntValue (integer and text)
                {
                    IntValueMetadataSuggestion namedValueSuggestion = (IntValueMetadataSuggestion)suggestion;
                    if (propertyDefMapper.PropertyDef.Datatype == DataType.MFDatatypeInteger)
                    {
                        if (callinfo.ClientCapabilities.TypedMetadataSuggestionsSupported == false)
                        {
                            return generatedSuggestions;
                        }
                        PropertyValue propertyValue = new PropertyValue(propertyDef, new TypedValue(namedValueSuggestion.IntegerValue));
                        generatedSuggestions.Add(new PropertyValueSuggestion("", propertyValue, (float)namedValueSuggestion.Confidence,
                            namedValueSuggestion.IsTrustedByDefault));
                    }
                    else if (propertyDefMapper.PropertyDef.Datatype == DataType.MFDatatypeText || propertyDefMapper.PropertyDef.Datatype == DataType.MFDatatypeMultiLineText)
                    {
                        // The integer is written with ToString, using the current culture.
                        string output = namedValueSuggestion.IntegerValue.ToString();
                        PropertyValue pv = new PropertyValue(propertyDef, new TypedValue(propertyDefMapper.PropertyDef.Datatype, output));
                        generatedSuggestions.Add(new PropertyValueSuggestion(output, pv, (float)namedValueSuggestion.Confidence,
                            namedValueSuggestion.IsTrustedByDefault));
                    }
                }
                else if (suggestion is DoubleValueMetadataSuggestion)      //DoubleValue (Double and text)
                {
                    DoubleValueMetadataSuggestion namedValueSuggestion = (DoubleValueMetadataSuggestion)suggestion;
                    if (propertyDefMapper.PropertyDef.Datatype == DataType.MFDatatypeFloating)
                    {
                        if (callinfo.ClientCapabilities.TypedMetadataSuggestionsSupported == false)
                        {
                            return generatedSuggestions;
                        }
                        PropertyValue propertyValue = new PropertyValue(propertyDef, new TypedValue(namedValueSuggestion.DoubleValue));
                        generatedSuggestions.Add(new PropertyValueSuggestion("", propertyValue, (float)namedValueSuggestion.Confidence,
                            namedValueSuggestion.IsTrustedByDefault));
                    }
                    else if (propertyDefMapper.PropertyDef.Datatype == DataType.MFDatatypeText || propertyDefMapper.PropertyDef.Datatype == DataType.MFDatatypeMultiLineText)
                    {
                        // Double.ToString follows the current culture, so the decimal separator
                        // can differ between hosts.
                        string output = namedValueSuggestion.DoubleValue.ToString();
                        PropertyValue pv = new PropertyValue(propertyDef, new TypedValue(propertyDefMapper.PropertyDef.Datatype, output));
                        generatedSuggestions.Add(new PropertyValueSuggestion(output, pv, (float)namedValueSuggestion.Confidence,
                            namedValueSuggestion.IsTrustedByDefault));
                    }
                }
            }

            // An empty list results when no property definition accepts the suggestion.
            return generatedSuggestions;
        }

        /// <summary>
        /// This will be called on each TV that is a result of matching a string
        /// The goal is to see how close the two strings actually are and penalize the confidence accordingly if we only have a partial match
        /// (this is because we should not return 5 TVs that could match each with identical confidences, AIs will not be able to dissern between one or the other anyway)
        /// </summary>
        /// <param name="tvs"></param>
        /// <param name="suggestion"></param>
        /// <param name="propertyDef"></param>
        /// <param name="declaration"></param>
        /// <returns></returns>
        private IEnumerable<PropertyValueSuggestion> FilterTypedValueResults(IEnumerable<TypedValue> tvs, TextValueMetadataSuggestion suggestion,
                                                                                int propertyDef, MetadataSuggestionProcessedDeclaration declaration, out bool exactMatchFound)
        {
            // Scores each typed value found by text search and keeps those whose adjusted
            // confidence is strictly above MinConfidence. Only lookup values are scored; all
            // others keep multiplier 1. exactMatchFound turns true as soon as one lookup is not
            // treated as a partial match.
            List<PropertyValueSuggestion> matches = new List<PropertyValueSuggestion>();
            exactMatchFound = false;

            foreach (var tv in tvs)
            {
                double confidenceMultiplier = 1;

                if (tv.DataType == DataType.MFDatatypeLookup || tv.DataType == DataType.MFDatatypeMultiSelectLookup)
                {
                    if (!string.IsNullOrEmpty(suggestion.DisplayValue))
                    {
                        // Both sides are lower-cased with the invariant culture for a
                        // case-insensitive comparison; Lookup.Name is read directly, so lookup
                        // values reaching here need a name.
                        var resultValue = tv.Value.Lookup.Name.ToLowerInvariant();
                        var suggestionValue = suggestion.DisplayValue.ToLowerInvariant();

                        // If it is exact then we don't want to penalise
                        if (resultValue.Contains(suggestionValue) && suggestionValue != resultValue)
                        {
                            // The suggestion must occur as a whole word; a hit inside a longer
                            // word sets the multiplier to 0. Example: "milne" inside "milner"
                            // fails, since \b does not match between "e" and "r".
                            Regex regex = new Regex("\\b" + Regex.Escape(suggestionValue) + "\\b");
                            if (!regex.Match(resultValue).Success)
                            {
                                confidenceMultiplier = 0;
                            }

                            if (confidenceMultiplier > 0)
                            {
                                // A match that does not start the name is multiplied by
                                // StartsWithPenalty.
                                if (!resultValue.StartsWith(suggestionValue))
                                {
                                    confidenceMultiplier *= declaration.AdvancedSettings.Target.StartsWithPenalty;
                                }


                                // Words come from SplitString, so hyphenated names count as
                                // several words.
                                IEnumerable<string> resultValueWords = SplitString(resultValue);

                                //Depreciated: This penalty is opinionated on what we know about what constitutes items that we are suggesting, that isnt necessarily true
                                if (declaration.AdvancedSettings.Target.PenaltyOnExtraCharacters)
                                {
                                    //Example input:  suggestion: "A."      resultValue: "A.A. Milne Ltd"
                                    //We penalize by character amount here, so more or less letters make set which is a better match to the query have larger confidence
                                    string closestMatch = resultValueWords.FirstOrDefault(str => str.Contains(suggestionValue));
                                    if (closestMatch != null)
                                    {
                                        // Example from the comment above: suggestion "a.", closest
                                        // word "a.a.", 4 - 2 = 2 extra characters, multiplier
                                        // e^(-0.643776), about 0.525; each extra character
                                        // multiplies by about 0.725.
                                        int charactersLeftAfterSuggestMatch = closestMatch.Length - suggestionValue.Length;
                                        double penalty = Math.Pow(Math.E, -0.321888 * charactersLeftAfterSuggestMatch);
                                        confidenceMultiplier *= penalty;
                                    }
                                }

                                //Extra word penalty, we always penalize for extra words in the options we find, since having the exact same amount of words usually indicates that they are at the correct specificity
                                //This is independent from the extra char penalty, since it is indirect character based penalizing, and there are advantages to having two smaller penalties over a larger one
                                //    by having a word penalty we effectively dont penalize someone who has a word that is i.e 1 letter longer than another, while still penalizing it if they have a whole extra word


                                //So what we here do is see how many words that result value had extra that our suggestion did not have

                                //Example input:  suggestion:  "A.A. Milne"       resultValue: "A.A. Milne [C] (Editor)"
                                int extraWords = resultValueWords.Count() - SplitString(suggestionValue).Count();
                                // Continuing "a." against "a.a. milne ltd": 3 result words minus 1
                                // suggestion word gives 2, so the multiplier is multiplied by
                                // ExtraWordPenalty squared.
                                confidenceMultiplier *= Math.Pow(declaration.AdvancedSettings.Target.ExtraWordPenalty, (double)extraWords);
                            }
                        }
                        else
                        {
                            // This branch runs both when the name equals the suggestion and when
                            // the name does not contain it at all; either way the multiplier stays
                            // 1 and exactMatchFound becomes true, which blocks new-value creation
                            // in the caller.
                            exactMatchFound = true;
                        }
                    }
                }

                // Example: confidence 0.8 with multiplier 0.5 gives 0.4, kept only if
                // MinConfidence is below 0.4; a multiplier of 0 drops the value whenever
                // MinConfidence is 0 or more.
                double adjustedConfidence = confidenceMultiplier * suggestion.Confidence;

                if (adjustedConfidence > declaration.AdvancedSettings.Target.MinConfidence)
                {
                    matches.Add(new PropertyValueSuggestion(tv.GetDisplayValue(),
                        new PropertyValue(propertyDef, tv), (float)adjustedConfidence, suggestion.IsTrustedByDefault));
                }

            }

            return matches;
        }

        /// <summary>
        /// Splits on whitespace first; String.Split() with no arguments keeps empty entries for
        /// repeated spaces, but the hyphen split removes empty pieces, so none reach the output.
        /// Example: "a.a.  milne-smith" gives "a.a.", "milne", "smith".
        /// </summary>
        private IEnumerable<string> SplitString(string str)
        {
            var arr = str.Split();
            List<string> output = new List<string>();

            foreach (string word in arr)
            {
                output.AddRange(word.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries));
            }
            return output;
        }

        /// <summary>
        /// A trusted suggestion may create a new value at any confidence; otherwise confidence must
        /// be strictly above the threshold, so 0.5 fails a threshold of 0.5.
        /// </summary>
        private bool ShouldCreateNewItemBasedOnValue(MetadataSuggestion value, double minConfidenceForNewValues)
        {
            return value.IsTrustedByDefault || value.Confidence > minConfidenceForNewValues;
        }
    }
}
