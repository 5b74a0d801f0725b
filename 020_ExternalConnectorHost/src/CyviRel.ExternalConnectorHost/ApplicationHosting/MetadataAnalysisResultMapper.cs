using CyviRel.Extensibility.Applications;
using CyviRel.Extensibility.IntelligenceServices;
using MFilesAPI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CyviRel.ExternalConnectorHost
{
    using Common = CyviRel.Common.Types;

    /// <summary>
    /// Default <see cref="IMetadataAnalysisResultMapper"/> based in mappings and <see cref="IServerVaultDataAccess"/>.
    /// </summary>
    public class MetadataAnalysisResultMapper : MarshalByRefObject, IMetadataAnalysisResultMapper
    {
        /// <summary>
        /// <see cref="IMetadataAnalysisValueMappings"/> containing the mappings.
        /// </summary>
        public IMetadataAnalysisValueMappings ValueMappings { get; private set; }

        
        /// <summary>
        /// Default <see cref="IMetadataAnalysisResultMapper"/> based in mappings and <see cref="IServerVaultDataAccess"/>.
        /// </summary>
        /// <param name="valueMappings"><see cref="IMetadataAnalysisValueMappings"/> containing the mappings.</param>
        /// <param name="serverVaultDataAccess"><see cref="IServerVaultDataAccess"/> used to resolve vault data.</param>
        public MetadataAnalysisResultMapper(IMetadataAnalysisValueMappings valueMappings, IServerVaultDataAccess serverVaultDataAccess)
        {
            this.ValueMappings = valueMappings;
            this.ServerVaultDataAccess = serverVaultDataAccess;
        }

        /// <summary>
        /// Instance of <see cref="IServerVaultDataAccess"/> used by this instance.
        /// </summary>
        public IServerVaultDataAccess ServerVaultDataAccess { get; private set; }

        /// <summary>
        /// Resolve potential <see cref="PropertyValues"/> for provided <see cref="MetadataSuggestion"/> based on the mappings.
        /// </summary>
        /// <param name="operationContext">The operation <see cref="IOperationContext"/>.</param>
        /// <param name="metadataSuggestions"><see cref="MetadataSuggestion"/>s to be resolved for.</param>
        public MFilesAPI.PropertyValues ResolvePropertyValues(IOperationContext operationContext, IEnumerable<MetadataSuggestion> metadataSuggestions)
        {
            MFilesAPI.PropertyValues propertyValues = new MFilesAPI.PropertyValuesClass();
            foreach (var suggestion in metadataSuggestions)
            {
                var mappedSuggestions = new List<MetadataSuggestionDeclaration>(this.ValueMappings.MetadataSuggestionMappings).FindAll(x => x.Term == suggestion.Type);
                if (mappedSuggestions.Count == 0)
                     continue;
                foreach (var mappingDeclarationForSuggestion in mappedSuggestions)
                {
                    var propertyValue = this.ResolvePropertyValueForTheMappedMetadataSuggestion(operationContext, mappingDeclarationForSuggestion, suggestion);
                    if (propertyValue is null)
                    {
                        continue;
                    }
                    propertyValues.Add(propertyValues.Count, propertyValue);
                }
            }
            return propertyValues;
        }

        /// <summary>
        /// Resolve MFilesAPI.<see cref="MFilesAPI.PropertyValue"/> from <param name="suggestion"/> and its provided <param name="declaration"/>.
        /// </summary>
        /// <param name="operationContext">The operation <see cref="IOperationContext"/>.</param>
        /// <param name="declaration">Mapping suggestion for <param name="suggestion"/>.</param>
        /// <param name="suggestion">Suggestion to mapped to <param name="declaration"/>.</param>
        public MFilesAPI.PropertyValue ResolvePropertyValueForTheMappedMetadataSuggestion(IOperationContext operationContext, MetadataSuggestionDeclaration declaration, MetadataSuggestion suggestion)
        {
            CyviRel.Common.Types.PropertyValue? propertyValue = this.ConstructMappedPropertyValueForSuggestion(operationContext, declaration, suggestion);
            if (propertyValue is null)
                return null;

            return this.ServerVaultDataAccess.ConvertPropertyValueFromCommonToApi(propertyValue);
        }

        /// <summary>
        /// Construct a common property value from <param name="suggestion"/> and its provided <param name="declaration"/>.
        /// </summary>
        /// <param name="operationContext">The operation <see cref="IOperationContext"/>.</param>
        /// <param name="declaration">Mapping suggestion for <param name="suggestion"/>.</param>
        /// <param name="suggestion">Suggestion to mapped to <param name="declaration"/>.</param>
        private Common.PropertyValue? ConstructMappedPropertyValueForSuggestion(IOperationContext operationContext, MetadataSuggestionDeclaration declaration, MetadataSuggestion suggestion)
        {
            if (declaration.PropertyDefId is null)
                return null;

            if (declaration.TypeId is not null)
                return null;

            try
            {
                var propertyDefinitionInfo = ServerVaultDataAccess.GetPropertyDefinitionInfo((int)declaration.PropertyDefId);

                //Time suggestion maps to the Time data type.
                if (suggestion is TimeValueMetadataSuggestion && propertyDefinitionInfo.Datatype == Common.DataType.Time)
                {
                    TimeValueMetadataSuggestion timeValueMetadataSuggestion = (TimeValueMetadataSuggestion)suggestion;
                    DateTime time = new DateTime(1, 1, 1, (int)timeValueMetadataSuggestion.Hour, (int)timeValueMetadataSuggestion.Minute, (int)timeValueMetadataSuggestion.Second);
                    return new Common.PropertyValue((int)declaration.PropertyDefId, new Common.TypedValue(Common.DataType.Time, time));
                }

                //Date suggestion maps to the Date data type.
                if (suggestion is DateValueMetadataSuggestion && propertyDefinitionInfo.Datatype == Common.DataType.Date)
                {
                    DateValueMetadataSuggestion timeValueMetadataSuggestion = (DateValueMetadataSuggestion)suggestion;
                    DateTime time = new DateTime((int)timeValueMetadataSuggestion.Year, (int)timeValueMetadataSuggestion.Month, (int)timeValueMetadataSuggestion.Day);
                    return new Common.PropertyValue((int)declaration.PropertyDefId, new Common.TypedValue(Common.DataType.Date, time));
                }

                //M-Files Boolean equals Boolean data type.
                if (suggestion is BooleanValueMetadataSuggestion && propertyDefinitionInfo.Datatype == Common.DataType.Boolean)
                {
                    BooleanValueMetadataSuggestion booleanValueMetadataSuggestion = suggestion as BooleanValueMetadataSuggestion;
                    return new Common.PropertyValue((int)declaration.PropertyDefId, new Common.TypedValue(booleanValueMetadataSuggestion.BooleanValue));
                }

                //Integer suggestion maps to the Integer data type.
                if (suggestion is IntValueMetadataSuggestion && propertyDefinitionInfo.Datatype == Common.DataType.Integer)
                {
                    IntValueMetadataSuggestion intValueMetadataSuggestion = suggestion as IntValueMetadataSuggestion;
                    return new Common.PropertyValue((int)declaration.PropertyDefId, new Common.TypedValue(intValueMetadataSuggestion.IntegerValue));
                }

                //M-Files DoubleValue equals FloatingPoint data type.
                if (suggestion is DoubleValueMetadataSuggestion && propertyDefinitionInfo.Datatype == Common.DataType.FloatingPoint)
                {
                    DoubleValueMetadataSuggestion doubleValueMetadataSuggestion = suggestion as DoubleValueMetadataSuggestion;
                    return new Common.PropertyValue((int)declaration.PropertyDefId, new Common.TypedValue(doubleValueMetadataSuggestion.DoubleValue));
                }

                //Vault reference suggestion maps to Lookup or MultiSelectLookup data types, which requires a lookup to a valuelist item by its ObjId.
                if (suggestion is VaultReferenceMetadataSuggestion && (propertyDefinitionInfo.Datatype == Common.DataType.MultiSelectLookup || propertyDefinitionInfo.Datatype == Common.DataType.Lookup))
                {
                    var vaultReferenceMetadataSuggestion = suggestion as VaultReferenceMetadataSuggestion;
                    var matchingValuelistItem = this.ServerVaultDataAccess.GetValueListItem((operationContext as ApplicationHosting.InternalOperationContext).CallInfo, vaultReferenceMetadataSuggestion.ObjId.Type, (int)declaration.PropertyDefId, vaultReferenceMetadataSuggestion.ObjId.ID);
                    if (matchingValuelistItem == null)
                    {
                        return null;
                    }

                    var value = new Common.TypedValue(propertyDefinitionInfo.Datatype, new Common.Lookup(matchingValuelistItem, Common.ObjVerVersion.Latest()));
                    return new Common.PropertyValue((int)declaration.PropertyDefId, value);
                }

                if (suggestion is TextValueMetadataSuggestion)
                {
                    TextValueMetadataSuggestion textValueMetadataSuggestion = suggestion as TextValueMetadataSuggestion;

                    if (textValueMetadataSuggestion.DisplayValue == null)
                    {
                        return null;
                    }
                    if ((propertyDefinitionInfo.Datatype == Common.DataType.Text || propertyDefinitionInfo.Datatype == Common.DataType.MultiLineText))
                    {
                        return new Common.PropertyValue((int)declaration.PropertyDefId, new Common.TypedValue(propertyDefinitionInfo.Datatype, textValueMetadataSuggestion.DisplayValue));
                    }
                }

            }
            catch
            { }

            return null;
        }
    }
}
