/*
 * Describes one entry of the index list for an editor-driven JSON configuration, and maps each
 * value to a path under $.Indices[*] of the "IndexJson" document. Each property carries a
 * DataMember name for serialization and a JsonConfEditor attribute for the editor, and most
 * ShowWhen or HideWhen expressions are built by joining the string constants declared at the top.
 * The nested IConditionalRequirement classes each pair a JsPath expression, evaluated in the
 * editor, with an IsRequired method that evaluates an IndexingNode instance in C#. RequireWhen
 * attributes on IndexedData and SmartSearchOptions point at two of these classes. ArrayElementGuid
 * gets a fresh GUID for each new instance, and ClearOnCopy stops a copied entry from keeping its
 * source's value.
 */
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Indexing
{
    using CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Indexing.AdditionalOptions;
    using CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Indexing.IdolOptions;
    using CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Indexing.SmartSearchOptions;

    using Newtonsoft.Json;

    using System;
    using System.Runtime.Serialization;

    using MFiles.VAF.Configuration.Validation;
    using MFiles.VAF.Configuration;
    using MFiles.VAF.Configuration.JsonMapping;

    /// <summary>
    ///     Defines an index node.
    /// </summary>
    [DataContract]
    [JsonConfEditor(NameMember = "name")]
    public class IndexingNode
    {
        /// <summary>
        /// Matches when the externalRepository child is falsy or the empty string. ShowWhen
        /// expressions combine it so that settings for building an index appear only on nodes
        /// without an external repository, and NotExtRepoIndex.JsPath spells out the same test.
        /// </summary>
        public const string JsPathPredNotExternalRepository = "._children{.key == 'externalRepository' && ( !.value || .value == '') }";

        /// <summary>
        /// Matches when the externalRepository child holds anything other than the empty string.
        /// Several HideWhen expressions use it to hide options on nodes that point at an external
        /// repository.
        /// </summary>
        public const string JsPathPredExternalRepository = "._children{.key == 'externalRepository' && .value != '' }";

        /// <summary>
        /// Wrapping the predicate in .parent{...} moves the test from the property being edited to
        /// the node that holds it, so one field can react to a sibling's value. ExternalRepository
        /// uses it as its own ShowWhen, while also being marked Hidden.
        /// </summary>
        public const string JsPathExternalRepository = ".parent{" + JsPathPredExternalRepository + "}";

        /// <summary>
        /// Accepts either the name string or the listed number for serviceType, so the test holds
        /// whichever form the stored value takes. The Analyzer property uses it to show only for
        /// this service type, and ServiceTypeIsAzure uses it in its JsPath.
        /// </summary>
        public const string JsPathPredAzureSearch = "._children{.key == 'serviceType' && ( .value == 'AzureSearch' || .value == 3 ) }";

        /// <summary>
        /// Same two-form match as the Azure predicate, here for 'Idol' or 2. IdolOptions combines
        /// it with the no-external-repository and Combined predicates, so all three must hold
        /// before those options appear.
        /// </summary>
        public const string JsPathPredIdol = "._children{.key == 'serviceType' && ( .value == 'Idol' || .value == 2 ) }";

        /// <summary>
        /// Parent-wrapped form of the Azure predicate, ready to use directly as a ShowWhen or
        /// HideWhen value without further composition.
        /// </summary>
        public const string JsPathAzureSearch = ".parent{" + JsPathPredAzureSearch + "}";

        /// <summary>
        /// Two-form match for 'SmartSearch' or 4. It feeds ServiceTypeIsSmartSearch.JsPath, which
        /// decides in the editor when SmartSearchOptions becomes required.
        /// </summary>
        public const string JsPathPredSmartSearch = "._children{.key == 'serviceType' && ( .value == 'SmartSearch' || .value == 4 ) }";

        /// <summary>
        /// Parent-wrapped form of the SmartSearch predicate, built the same way as
        /// JsPathExternalRepository.
        /// </summary>
        public const string JsPathSmartSearch = ".parent{" + JsPathPredSmartSearch + "}";

        /// <summary>
        /// The strict === false comparison means only an explicit false counts as disabled. A node
        /// whose 'enabled' child is missing or undefined does not match, so EnabledForSearching and
        /// EnabledForIndexing stay visible for it.
        /// </summary>
        public const string JsPathPredDisabled = "._children{.key == 'enabled' && .value === false }";

        /// <summary>
        /// Loose string comparison against 'Combined' on indexedData. ServiceType is shown only
        /// when this holds, and it is also a condition for IdolOptions, AdditionalOptions and both
        /// service-type requirements.
        /// </summary>
        public const string JsPathPredCombinedData = "._children{.key == 'indexedData' && .value == 'Combined' }";

        /// <summary>
        /// Matches when the name child equals none of the three fixed names. Each name is tested
        /// with both ^= and $= against itself, and the whole disjunction is negated, so a name that
        /// matches any one of them excludes the node. Path's ShowWhen combines this with the
        /// negated Combined predicate.
        /// </summary>
        public const string JsPathPredUserDefinedIndex = "._children{.key == 'name' && ( " +
                                                         "!(.value ^= 'M_DF8E37B7-D3CD-47bf-9464-FDF2DFF36DA3' && .value $= 'M_DF8E37B7-D3CD-47bf-9464-FDF2DFF36DA3'" +
                                                         " || .value ^= 'F_61061386-E847-4cd5-9E0B-C08D391755AD' && .value $= 'F_61061386-E847-4cd5-9E0B-C08D391755AD'" +
                                                         " || .value ^= 'C_B91D75EF-A924-4583-A7BA-2A8F3C5614C3' && .value $= 'C_B91D75EF-A924-4583-A7BA-2A8F3C5614C3')" +
                                                         " ) }";

        /// <summary>
        ///     The name.
        /// </summary>
        [DataMember(Name = "name", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Indexing_Name",
                IsRequired = true,
                Options = @"{""assertUnique"": ""$..indexes[*]{.name == '$value' }""}")]
        [JsonMapping("IndexJson", "$.Indices[*].Name")]
        public string Name { get; set; }

        /// <summary>
        ///     The file system path.
        /// </summary>
        [DataMember(Name = "path", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Indexing_Path",
                DefaultValue = "",
                ShowWhen = ".parent{ ._children {.key == 'path' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) } || (" + JsPathPredUserDefinedIndex + " && !" + JsPathPredCombinedData + ") }")]
        [JsonMapping("IndexJson", "$.Indices[*].Path")]
        public string Path { get; set; }

        /// <summary>
        ///     If this index is used for external repository, path to this repository.
        /// </summary>
        [DataMember(Name = "externalRepository", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Indexing_ExternalRepository",
                DefaultValue = "",
                Hidden = true,
                ShowWhen = JsPathExternalRepository)]
        [JsonMapping("IndexJson", "$.Indices[*].ExternalRepository")]
        public string ExternalRepository { get; set; }

        /// <summary>
        ///     Indexed data.
        /// </summary>
        [DataMember(Name = "indexedData", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Indexing_IndexedData",
                DefaultValue = IndexedDataType.Undefined,
                ShowWhen = ".parent{ " + JsPathPredNotExternalRepository + " }")]
        [RequireWhen(true, typeof(RequireIndexedDataType))]
        [JsonMapping("IndexJson", "$.Indices[*].IndexedData")]
        public IndexedDataType IndexedData { get; set; }

        /// <summary>
        ///     The service type.
        /// </summary>
        [DataMember(Name = "serviceType", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Indexing_ServiceType",
                DefaultValue = SearchEngine.DtSearch,
                ShowWhen = ".parent{ " + JsPathPredCombinedData + " }")]
        [JsonMapping("IndexJson", "$.Indices[*].ServiceType")]
        [JsonValueMapper(typeof(EnumNameToNameMapper), "IndexJson")]
        public SearchEngine ServiceType { get; set; }

        /// <summary>
        ///     Whether or not this index is enabled.
        /// </summary>
        [DataMember(Name = "enabled", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_Enabled", DefaultValue = true)]
        [JsonMapping("IndexJson", "$.Indices[*].Enabled")]
        public bool Enabled { get; set; }

        /// <summary>
        ///     The enabled for searching.
        /// </summary>
        [DataMember(Name = "enabledForSearching", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Indexing_EnabledForSearching",
                DefaultValue = true,
                HideWhen = ".parent{" + JsPathPredExternalRepository + " || " + JsPathPredDisabled + "}")]
        [JsonMapping("IndexJson", "$.Indices[*].EnabledForSearching")]
        public bool EnabledForSearching { get; set; }

        /// <summary>
        ///     The enabled for indexing.
        /// </summary>
        [DataMember(Name = "enabledForIndexing", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Indexing_EnabledForIndexing",
                DefaultValue = true,
                HideWhen = ".parent{" + JsPathPredExternalRepository + " || " + JsPathPredDisabled + "}")]
        [JsonMapping("IndexJson", "$.Indices[*].EnabledForIndexing")]
        public bool EnabledForIndexing { get; set; }

        /// <summary>
        ///     The priority class.
        /// </summary>
        [DataMember(Name = "priorityClass", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Indexing_PriorityClass",
                DefaultValue = PriorityClass.None,
                ShowWhen = ".parent{ " + JsPathPredNotExternalRepository + " && ._children{.key == 'priorityClass' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) } }")]
        [JsonMapping("IndexJson", "$.Indices[*].PriorityClass")]
        public PriorityClass PriorityClass { get; set; }

        /// <summary>
        ///     The idol options.
        /// </summary>
        [DataMember(Name = "idolOptions", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Indexing_IdolOptions",
                ShowWhen = ".parent{ " + JsPathPredNotExternalRepository + " && " + JsPathPredIdol + " && " + JsPathPredCombinedData + " }")]
        public IdolOptionsNode IdolOptions { get; set; }

        /// <summary>
        ///     The smart search options.
        /// </summary>
        [DataMember(Name = "smartSearchOptions", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_SmartSearchOptions")]
        [RequireWhen(true, typeof(ServiceTypeIsSmartSearch))]
        public SmartSearchOptionsNode SmartSearchOptions { get; set; }

        /// <summary>
        ///     The analyzer.
        /// </summary>
        [DataMember(Name = "analyzer", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Indexing_Analyzer",
                ShowWhen = ".parent{ " + JsPathPredNotExternalRepository + " && " + JsPathPredAzureSearch + "}")]
        [JsonMapping("IndexJson", "$.Indices[*].Analyzer")]
        public string Analyzer { get; set; }

        /// <summary>
        ///     The additional options.
        /// </summary>
        [DataMember(Name = "additionalOptions", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Indexing_AdditionalOptions",
                ShowWhen = ".parent{ " + JsPathPredNotExternalRepository + " && " + JsPathPredCombinedData + "}")]
        public AdditionalOptionsNode AdditionalOptions { get; set; }

        /// <summary>
        ///     Whether or not committing this index is allowed while M-Files Server is shut down.
        /// </summary>
        [DataMember(Name = "commitAllowedOnShutdown", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Indexing_CommitAllowedOnShutdown",
                DefaultValue = false,
                ShowWhen = ".parent{ " + JsPathPredNotExternalRepository + " && ._children{ .key == 'commitAllowedOnShutdown' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) } }")]
        [JsonMapping("IndexJson", "$.Indices[*].CommitAllowedOnShutdown")]
        public bool CommitAllowedOnShutdown { get; set; }

        /// <summary>
        ///     Whether or not this index is handled by M-Files' indexing service.
        /// </summary>
        [DataMember(Name = "managedIndex", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Indexing_ManagedIndex",
                DefaultValue = true,
                ShowWhen = ".parent{ " + JsPathPredNotExternalRepository + " && ._children{.key == 'managedIndex' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) } }")]
        [JsonMapping("IndexJson", "$.Indices[*].ManagedIndex")]
        public bool ManagedIndex { get; set; }

        /// <summary>
        ///     The can use language analyzer.
        /// </summary>
        [DataMember(Name = "canUseLanguageAnalyzer", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Indexing_CanUseLanguageAnalyzer",
                DefaultValue = true,
                HideWhen = ".parent{" + JsPathPredExternalRepository + " || " + JsPathPredCombinedData + " }")]
        [JsonMapping("IndexJson", "$.Indices[*].CanUseLanguageAnalyzer")]
        public bool CanUseLanguageAnalyzer { get; set; }

        /// <summary>
        ///     The indexing delay limit in seconds for launched indexing.
        /// </summary>
        [DataMember(Name = "indexingDelayLimitInSecondsForLaunchedIndexing", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Indexing_IndexingDelayLimitInSecondsForLaunchedIndexing",
                ShowWhen = ".parent{ " + JsPathPredNotExternalRepository + " && ._children{.key == 'indexingDelayLimitInSecondsForLaunchedIndexing' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) } }")]
        [JsonMapping("IndexJson", "$.Indices[*].IndexingDelayLimitInSecondsForLaunchedIndexing")]
        public int? IndexingDelayLimitInSecondsForLaunchedIndexing { get; set; }

        /// <summary>
        ///     The indexing delay in seconds for launched indexing.
        /// </summary>
        [DataMember(Name = "indexingDelayInSecondsForLaunchedIndexing", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Indexing_IndexingDelayInSecondsForLaunchedIndexing",
                ShowWhen = ".parent{ " + JsPathPredNotExternalRepository + " && ._children{.key == 'indexingDelayInSecondsForLaunchedIndexing' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) } }")]
        [JsonMapping("IndexJson", "$.Indices[*].IndexingDelayInSecondsForLaunchedIndexing")]
        public int? IndexingDelayInSecondsForLaunchedIndexing { get; set; }

        /// <summary>
        ///     The data retrieval chunk size.
        /// </summary>
        [DataMember(Name = "dataRetrievalChunkSize", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Indexing_DataRetrievalChunkSize",
                ShowWhen = ".parent{ " + JsPathPredNotExternalRepository + " && ._children{.key == 'dataRetrievalChunkSize' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) } }")]
        [JsonMapping("IndexJson", "$.Indices[*].DataRetrievalChunkSize")]
        public int? DataRetrievalChunkSize { get; set; }

        /// <summary>
        ///     The index job batch size.
        /// </summary>
        [DataMember(Name = "indexJobBatchSize", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Indexing_IndexJobBatchSize",
                ShowWhen = ".parent{ " + JsPathPredNotExternalRepository + " && ._children{.key == 'indexJobBatchSize' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) } }")]
        [JsonMapping("IndexJson", "$.Indices[*].IndexJobBatchSize")]
        public int? IndexJobBatchSize { get; set; }

        /// <summary>
        ///     Special read-only property, with which we can track the node types that are in use.
        /// </summary>
        [DataMember(Name = "arrayElementGuid", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(TypeEditor = "guid", Hidden = true, IsRequired = true, ClearOnCopy = true)]
        [JsonMapping("IndexJson", "$.Indices[*].ArrayElementGuid")]
        [JsonValueMapper(typeof(ArrayElementGuidMapper), "IndexJson")]
        public string ArrayElementGuid { get; set; } = Guid.NewGuid().ToString();

        /// <summary>
        ///     Checks whether service type is set to smart search.
        /// </summary>
        public class ServiceTypeIsSmartSearch : IConditionalRequirement
        {
            /// <summary>
            /// Readable statement of the condition, paired with JsPath for the editor and
            /// IsRequired for C# evaluation.
            /// </summary>
            public string Description => "\"Service Type\" is \"Smart Search\"";

            /// <summary>
            /// Joins three predicates inside one .parent{...}: service type SmartSearch, Combined
            /// indexed data and no external repository. IsRequired checks the same three conditions
            /// on the object.
            /// </summary>
            public string JsPath => ".parent{" + JsPathPredSmartSearch +
                                    " && " + JsPathPredCombinedData +
                                    " && " + JsPathPredNotExternalRepository +
                                    " }";

            /// <summary>
            /// Called with the object that holds the requirement. The type pattern returns false
            /// for null or for any other type, so the requirement then does not apply.
            /// </summary>
            public bool IsRequired(object conf)
            {
                // Example: ServiceType SmartSearch, IndexedData Combined and ExternalRepository
                // null or "" returns true, so SmartSearchOptions is required. A non-empty
                // ExternalRepository, or any other service type or indexed-data value, returns
                // false.
                return conf is IndexingNode node && node.ServiceType == SearchEngine.SmartSearch &&
                       node.IndexedData == IndexedDataType.Combined && string.IsNullOrEmpty(node.ExternalRepository);
            }
        }

        /// <summary>
        ///     Checks whether service type is set to azure.
        /// </summary>
        public class ServiceTypeIsAzure : IConditionalRequirement
        {
            /// <summary>
            /// Readable statement of the condition that this requirement's JsPath and IsRequired
            /// express.
            /// </summary>
            public string Description => "\"Service Type\" is \"Azure Search\"";

            /// <summary>
            /// In the editor this requires both the Azure service type and Combined indexed data,
            /// joined inside a single parent expression.
            /// </summary>
            public string JsPath => ".parent{" + JsPathPredAzureSearch + " && " + JsPathPredCombinedData + "}";

            /// <summary>
            /// Returns false when conf is null or is not an IndexingNode.
            /// </summary>
            public bool IsRequired(object conf)
            {
                // Checks only ServiceType against AzureSearch. IndexedData and ExternalRepository
                // play no part in this C# result.
                return conf is IndexingNode node && node.ServiceType == SearchEngine.AzureSearch;
            }
        }

        /// <summary>
        ///     Checks whether the index is user defined.
        /// </summary>
        public class UserDefinedIndex : IConditionalRequirement
        {
            /// <summary>
            /// Readable statement of the condition tested by JsPath and IsRequired below.
            /// </summary>
            public string Description => "user defined index";

            /// <summary>
            /// The predicate already begins with "._children", so this concatenation yields
            /// ".parent._children{...}" with no extra braces around it, unlike the other JsPath
            /// values.
            /// </summary>
            public string JsPath => ".parent" + JsPathPredUserDefinedIndex;

            /// <summary>
            /// Returns false for a null conf, for a non-IndexingNode, or for a node whose Name is
            /// null.
            /// </summary>
            public bool IsRequired(object conf)
            {
                // Lower-cases both sides before comparing, so case does not matter. A name that
                // differs from one of the three listed names only in letter case still counts as
                // equal and gives false. Any other non-null name, including an empty string, gives
                // true.
                return conf is IndexingNode node && node.Name != null &&
                       node.Name.ToLower() != "M_DF8E37B7-D3CD-47bf-9464-FDF2DFF36DA3".ToLower() &&
                       node.Name.ToLower() != "F_61061386-E847-4cd5-9E0B-C08D391755AD".ToLower() &&
                       node.Name.ToLower() != "C_B91D75EF-A924-4583-A7BA-2A8F3C5614C3".ToLower();
            }
        }

        /// <summary>
        ///     Checks whether the indexed data type is required.
        /// </summary>
        public class RequireIndexedDataType : IConditionalRequirement
        {
            /// <summary>
            /// Readable statement used together with JsPath and IsRequired. RequireWhen on
            /// IndexedData names this class.
            /// </summary>
            public string Description => "require indexed data type";

            /// <summary>
            /// Joins the no-external-repository and user-defined-name predicates inside one parent
            /// expression for the editor.
            /// </summary>
            public string JsPath => ".parent.{ " + JsPathPredNotExternalRepository + " && " + JsPathPredUserDefinedIndex + " }";

            /// <summary>
            /// Returns false when conf is null or is not an IndexingNode.
            /// </summary>
            public bool IsRequired(object conf)
            {
                // Requires IndexedData whenever ExternalRepository is null or empty. The node's
                // Name is not consulted here.
                return conf is IndexingNode node && string.IsNullOrEmpty(node.ExternalRepository);
            }
        }

        /// <summary>
        ///     Checks whether service type that the settings are for creating indexes.
        /// </summary>
        public class NotExtRepoIndex : IConditionalRequirement
        {
            /// <summary>
            /// Readable statement of the condition checked by JsPath and IsRequired.
            /// </summary>
            public string Description => "creating index settings";

            /// <summary>
            /// Written out in full rather than built from JsPathPredNotExternalRepository, but it
            /// tests the same falsy-or-empty value on the externalRepository child.
            /// </summary>
            public string JsPath => ".parent._children{.key == 'externalRepository' && ( !.value || .value == '' )}";

            /// <summary>
            /// Returns false for a null conf or for a non-IndexingNode object.
            /// </summary>
            public bool IsRequired(object conf)
            {
                // Same C# test as RequireIndexedDataType: true only while ExternalRepository is
                // null or "".
                return conf is IndexingNode node && string.IsNullOrEmpty(node.ExternalRepository);
            }
        }
    }
}
