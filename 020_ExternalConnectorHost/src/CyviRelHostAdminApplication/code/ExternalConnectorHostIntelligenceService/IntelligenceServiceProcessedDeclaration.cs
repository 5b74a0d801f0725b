/*
 * Turns an intelligence service declaration into lookup data grouped by term. Populate walks the
 * declared suggestions, skipping null entries, value-mode entries without a type id,
 * property-value-mode entries without a property definition id, and entries with an empty term.
 * Each remaining suggestion becomes a MetadataSuggestionProcessedDeclaration whose properties and
 * value-term mappings are resolved against the vault, then appended to the list for its term in
 * TypeTermMap. Timeout and the per-term suggestion limit are copied from the declaration after the
 * loop.
 */
using System.Collections.Generic;
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.Extensibility.Applications;
using CyviRel.Extensibility.IntelligenceServices;

namespace CyviRel.ExternalConnectorHost.IntelligenceServiceHosting
{
    public class IntelligenceServiceProcessedDeclaration
    {
        public Dictionary<string, List<MetadataSuggestionProcessedDeclaration>> TypeTermMap { get; internal set; } = new Dictionary<string, List<MetadataSuggestionProcessedDeclaration>>();
        /// <summary>
        /// Holds 10 until Populate overwrites it with the declared value.
        /// </summary>
        public uint MaxNumberOfSuggestionsPerTerm { get; internal set; } = 10;

        public uint TimeoutSeconds { get; internal set; }

        public void Populate(IServerVaultDataAccess serverVaultDataAccess, IntelligenceServiceDeclaration declaration)
        {
            foreach (var reg in declaration.Suggestions)
            {
                if (reg == null)
                    continue;
                if (reg.Mode == CyviRel.Extensibility.Terminologies.TermMode.Value)
                {
                    // We cannot apply to a non-specified value list.
                    if (reg.TypeId == null)
                        continue;
                }
                if (reg.Mode == CyviRel.Extensibility.Terminologies.TermMode.PropertyValue)
                {
                    // We cannot apply to a non-specified property.
                    if (reg.PropertyDefId == null)
                        continue;
                }

                string term = reg.Term;

                if (string.IsNullOrEmpty(term))
                    continue;

                MetadataSuggestionProcessedDeclaration proc = new MetadataSuggestionProcessedDeclaration();

                proc.AdvancedSettings = RemoteRef.Wrap(reg.AdvancedSettings);

                // If the wrapped advanced settings are null, the exception ends Populate with
                // earlier suggestions already in TypeTermMap and the timeout and limit not yet
                // copied.
                if (proc.AdvancedSettings == null)
                    throw new System.ApplicationException("Missing 'suggestion.AdvancedSettings'.");

                proc.PopulateProperties(serverVaultDataAccess, reg);

                proc.PopulateValueTermMappings(serverVaultDataAccess, reg);

                List<MetadataSuggestionProcessedDeclaration> items;
                // Several suggestions may share a term; they stay in declaration order in one
                // list, and term keys match case-sensitively.
                if (!TypeTermMap.TryGetValue(term, out items))
                {
                    items = new List<MetadataSuggestionProcessedDeclaration>();
                    TypeTermMap[term] = items;
                }
                items.Add(proc);
            }
            this.TimeoutSeconds = declaration.TimeoutInSeconds;
            this.MaxNumberOfSuggestionsPerTerm = declaration.MaxNumberOfSuggestionsPerTerm;
        }
    }
}
