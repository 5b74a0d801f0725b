/*
 * Holds the resolved form of one metadata suggestion declaration: the property definition ids it
 * may fill, its wrapped advanced settings, and a map from lower-cased instance terms to the typed
 * values they stand for. The owning declaration sets AdvancedSettings and then calls
 * PopulateProperties and PopulateValueTermMappings, which read the vault's property definitions
 * and its value conversion.
 */
using System;
using System.Collections.Generic;
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.Common.Types;
using CyviRel.Extensibility.Applications;
using CyviRel.Extensibility.IntelligenceServices;
using CyviRel.Extensibility.Terminologies;

namespace CyviRel.ExternalConnectorHost.IntelligenceServiceHosting
{
    public class MetadataSuggestionProcessedDeclaration
    {
        public List<int> Properties { get; internal set; } = new List<int>();

        public MetadataSuggestionProcessedDeclaration()
        {

        }

        public RemoteRef<MetadataSuggestionAdvancedDeclaration> AdvancedSettings { get; internal set; }
        public Dictionary<string, List<TypedValue>> ValueTermMap { get; internal set; }

        public void PopulateProperties(IServerVaultDataAccess serverVaultDataAccess, MetadataSuggestionDeclaration suggestion)
        {
            // Properties is replaced, so calling this again discards earlier results rather than
            // appending.
            Properties = new List<int>();
            if (suggestion.Mode == TermMode.Value && suggestion.TypeId != null)
            {
                // Every property definition in the vault is scanned, so one value list can yield
                // several ids, e.g. two non-automatic, non-owner properties on the same list give
                // two entries.
                foreach (var pd in serverVaultDataAccess.PropertyDefs.Values)
                {
                    // Property is based on the desired value list,
                    // is not the owner reference property and
                    // has no automatic value.
                    if (pd.IsBasedOnValueList
                        && pd.ValueList == suggestion.TypeId.GetValueOrDefault()
                        && suggestion.TypeId != null
                        && !pd.IsOwnerPropertyDef
                        && pd.AutomaticPropertyValueType == AutomaticPropertyValueType.AutomaticPropertyValueType_None)
                        Properties.Add(pd.ID);
                }
            }
            else if (suggestion.Mode == TermMode.PropertyValue && suggestion.PropertyDefId != null)
            {
                PropertyDef pd = null;
                // An unknown property definition id leaves Properties empty rather than throwing.
                serverVaultDataAccess.PropertyDefs.TryGetValue(suggestion.PropertyDefId.Value, out pd);
                if (pd != null)
                {
                    // Do not add 'dynamic' property defs to property set.
                    if (pd.AutomaticPropertyValueType == AutomaticPropertyValueType.AutomaticPropertyValueType_None)
                        Properties.Add(suggestion.PropertyDefId.Value);
                }
            }
        }

        public void PopulateValueTermMappings(IServerVaultDataAccess serverVaultDataAccess, MetadataSuggestionDeclaration suggestion)
        {
            if (suggestion.InstanceTerms != null)
            {
                foreach (var valTerm in suggestion.InstanceTerms)
                {
                    // ValueTermMap stays null when InstanceTerms is null or empty, so readers must
                    // allow for a null map.
                    if (ValueTermMap == null)
                        this.ValueTermMap = new Dictionary<string, List<TypedValue>>();

                    string term = valTerm.Term;
                    List<TypedValue> values;
                    // Terms are keyed in lower case, so "Invoice" and "invoice" share one list of
                    // values.
                    if (!ValueTermMap.TryGetValue(term.ToLower(), out values))
                    {
                        values = new List<TypedValue>();
                        ValueTermMap[term.ToLower()] = values;
                    }

                    var val = serverVaultDataAccess.ConvertTypedValueFromApiToCommon(valTerm.GetValue(serverVaultDataAccess.Vault));
                    // Values that convert to null or to an uninitialized type are dropped, but the
                    // term's entry is still created, possibly with an empty list.
                    if (val != null)
                    {
                        if (val.DataType != DataType.Uninitialized)
                            values.Add(val);
                    }
                }
            }
        }

    }
}
