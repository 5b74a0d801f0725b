/*
 * Models one search facet source as a data-contract node. The facet type decides which other
 * members apply. Each member carries editor metadata and a JsonMapping into $.facetSources[*] of
 * the mapping named FacetJson. Editor visibility comes from ShowWhen and HideWhen expressions that
 * test sibling keys by their serialized names. Each nested IConditionalRequirement states its rule
 * twice: once as a client-side JsPath string and once as IsRequired over the C# object.
 * FacetRangeTypeMapper translates the one range type whose JSON spelling differs from its C# name,
 * so renaming a DataMember name or enum member changes the strings those expressions compare
 * against.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.Validation;
using MFilesAPI;
using Newtonsoft.Json.Linq;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Faceting
{
    [DataContract]
    [MFiles.VAF.Configuration.JsonConfEditor
        (
            Commentable = true
        )]
    public class FacetNode
    {
        /// <summary>
        /// Counts a key as present for any value except null or undefined. Truthy values pass the
        /// first test, and '', false, 0 and empty arrays are caught by the others. For example,
        /// alias set to '' makes the predicate true. The outer spaces and parentheses let it be
        /// spliced directly after "!" in the requirement JsPath strings.
        /// </summary>
        public const string
        JsPathPredParentHasAliasOrId = " ( ._children{.key == 'alias' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 )}  || ._children{.key == 'id' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 )} ) ";


        /// <summary>
        /// Undefined is 0, so an unset type is left out of the output. The JsPath and ShowWhen
        /// strings compare this value against enum member names such as 'PV'.
        /// </summary>
        [DataMember
            (
                Name = "type"
                , EmitDefaultValue = false
                , Order = 1
            )]
        [JsonConfEditor
            (
                Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                IsRequired = true,
                ResourceIdPrefix="Search_Facets_SourceType"
            )]
        [MFiles.VAF.Configuration.JsonMapping.JsonMapping
            (
                "FacetJson"
                , "$.facetSources[*].type"
            )]
        [JsonValueMapper(typeof(EnumNameToNameMapper), "FacetJson")]
        public FacetSourceType Type { get; set; }
        /// <summary>
        /// The member names, not the numbers, are what the editor expressions test, via nameof or
        /// string concatenation, both giving "PV" for PV. Undefined is hidden, so the editor never
        /// offers it.
        /// </summary>
        public enum FacetSourceType
        {
            [JsonConfEditor(Hidden = true)]
            Undefined = 0,
            [JsonConfEditor(
                Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Search_Facets_SourceType_ObjectType")]
            OT = 1,
            [JsonConfEditor(
                Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Search_Facets_SourceType_FileExtension")]
            FILETYPE = 2,
            [JsonConfEditor(
                Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Search_Facets_SourceType_ValueList")]
            VL = 4,
            [JsonConfEditor(
                Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Search_Facets_SourceType_PropertyDefinition")]
            PD = 5,
            [JsonConfEditor(
                Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Search_Facets_SourceType_PropertyValue")]
            PV = 6,
            [JsonConfEditor(
                Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Search_Facets_SourceType_ValueListOT")]
            VLOT = 7,
        }



        /// <summary>
        /// Shown only when the node already holds an ordinal key with a value. As a plain int, an
        /// ordinal of 0 is omitted on output.
        /// </summary>
        [DataMember
        (
            Name = "ordinal"
            , EmitDefaultValue = false
            , Order = 3
        )]
        [JsonConfEditor
            (
                Label = "$$$__Label",
                ShowWhen = 
                    @".parent{ ._children {.key == 'ordinal' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) } }",
        ResourceIdPrefix = "Search_Facets_Ordinal"
            )]
        [MFiles.VAF.Configuration.JsonMapping.JsonMapping
            (
                "FacetJson"
                , "$.facetSources[*].ordinal"
            )]
        public int Ordinal { get; set; }



        /// <summary>
        /// Id and Alias are what every type-specific requirement checks: a value in either one
        /// makes the property definition, object type or value list optional. Being nullable, Id =
        /// 0 is still written.
        /// </summary>
        [DataMember
        (
            Name = "id"
            , EmitDefaultValue = false
            , Order = 3
        )]
        [JsonConfEditor
            (
                Label = "$$$__Label",
                ShowWhen = @".parent{ ._children {.key == 'id' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) } }", ResourceIdPrefix = "Search_Facets_Id"
            )]
        [MFiles.VAF.Configuration.JsonMapping.JsonMapping
            (
                "FacetJson"
                , "$.facetSources[*].id"
            )]
        public int? Id { get; set; }




        /// <summary>
        /// IsRequired treats a null or empty Alias as absent. The JsPath side treats any present
        /// alias key, including '', as given, so the two can disagree for an empty alias.
        /// </summary>
        [DataMember
            (
                Name = "alias"
                , EmitDefaultValue = false
                , Order = 3
            )]
        [JsonConfEditor
            (
                Label = "$$$__Label",
                ShowWhen = @".parent{ ._children {.key == 'alias' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) } }",
                ResourceIdPrefix = "Search_Facets_Alias"
        )]
        [MFiles.VAF.Configuration.JsonMapping.JsonMapping
            (
                "FacetJson"
                , "$.facetSources[*].alias"
            )]
        public string Alias { get; set; }





        /// <summary>
        /// The picker is limited to the listed scalar, date and lookup data types.
        /// RequirePropertyDefPv decides when a value is needed.
        /// </summary>
        [DataMember
       (
           Name = "propertyDefPV"
           , EmitDefaultValue = false
            , Order = 2
       )]
        [MFPropertyDef
            (
                AllowEmpty = true
                , Datatypes = new MFDataType[]
                {
                    MFDataType.MFDatatypeBoolean
                    , MFDataType.MFDatatypeDate
                    , MFDataType.MFDatatypeTime
                    , MFDataType.MFDatatypeTimestamp
                    , MFDataType.MFDatatypeFloating
                    , MFDataType.MFDatatypeLookup
                    , MFDataType.MFDatatypeMultiSelectLookup
                    , MFDataType.MFDatatypeInteger
                    , MFDataType.MFDatatypeInteger64
                    , MFDataType.MFDatatypeText
                    , MFDataType.MFDatatypeMultiLineText
                    , MFDataType.MFDatatypeFILETIME
                }
            )]
        [MFiles.VAF.Configuration.JsonMapping.JsonMapping
            (
                "FacetJson"
                , "$.facetSources[*].propertyDefPV"
            )]
        [JsonConfEditor
            (
                Label = "$$$__Label",
                ResourceIdPrefix = "Search_Facets_PropertyDefPV"
            )]
        [RequireWhen(true, typeof(RequirePropertyDefPv))]
        public MFIdentifier PropertyDefPv { get; set; }
        /// <summary>
        /// IsRequired returns true only for a FacetNode with Type PV, no alias and no Id. Examples:
        /// PV with Alias "" and Id null gives true; PV with Id 5 gives false; any PD facet gives
        /// false; a non-FacetNode conf gives false.
        /// </summary>
        public class RequirePropertyDefPv
            : IConditionalRequirement
        {
            public string Description => "Property definition of Numeric, date or timestamp type is required for the facet";
            /// <summary>
            /// Concatenating FacetSourceType.PV calls ToString, so the path reads .parent{
            /// ._children{.key == 'type' &amp;&amp; .value == 'PV' } &amp;&amp; ! ( alias-or-id )
            /// }. This must stay in step with IsRequired below.
            /// </summary>
            public string JsPath => @".parent{ ._children{.key == 'type' && .value == '" + FacetSourceType.PV + @"' } && !" + FacetNode.JsPathPredParentHasAliasOrId + @" }";
            public bool IsRequired(object conf)
            {
                FacetNode item = conf as FacetNode;
                if (item != null)
                {
                    if (item.Type == FacetSourceType.PV
                        && string.IsNullOrEmpty(item.Alias)
                        )
                    {
                        // Reached only when the type matches and the alias is empty, so the Id
                        // alone decides.
                        return !item.Id.HasValue;
                    }
                }
                return false;
            }
        }



        /// <summary>
        /// Only lookup and multi-select lookup properties can be chosen here. RequirePropertyDefPd
        /// makes it mandatory for PD facets.
        /// </summary>
        [DataMember
            (
                Name = "propertyDefPD"
                , EmitDefaultValue = false
                , Order = 3
            )]
        [MFPropertyDef
            (
                AllowEmpty = true
                , Datatypes = new MFDataType[]
                {
                    MFDataType.MFDatatypeLookup
                    , MFDataType.MFDatatypeMultiSelectLookup
                }
            )]
        [JsonConfEditor
            (
                Label = "$$$__Label",
                ResourceIdPrefix = "Search_Facets_PropertyDefPD"
            )]
        [MFiles.VAF.Configuration.JsonMapping.JsonMapping
            (
                "FacetJson"
                , "$.facetSources[*].propertyDefPD"
            )]
        [MFiles.VAF.Configuration.Validation.RequireWhen(true, typeof(RequirePropertyDefPd))]
        public MFIdentifier PropertyDefPd { get; set; }
        /// <summary>
        /// Same rule shape as RequirePropertyDefPv, keyed on PD. JsPath and IsRequired must be
        /// edited together.
        /// </summary>
        public class RequirePropertyDefPd
            : IConditionalRequirement
        {
            public string Description => "Property definition having lookup type is required for the facet";
            public string JsPath => @".parent{ ._children{.key == 'type' && .value == '" + FacetSourceType.PD + @"' } && !" + FacetNode.JsPathPredParentHasAliasOrId + @" }";
            public bool IsRequired(object conf)
            {
                FacetNode item = conf as FacetNode;
                if (item != null)
                {
                    if (item.Type == FacetSourceType.PD
                        && string.IsNullOrEmpty(item.Alias)
                        )
                    {
                        return !item.Id.HasValue;
                    }
                }
                return false;
            }
        }





        /// <summary>
        /// Serialized and tested in the editor as objectType, not under the property name.
        /// RequireObjectType makes it mandatory only for VLOT facets.
        /// </summary>
        [DataMember
           (
               Name = "objectType"
               , EmitDefaultValue = false
                , Order = 3
           )]
        [MFObjType(AllowEmpty = true)]
        [JsonConfEditor
            (
                Label = "$$$__Label",
                ResourceIdPrefix = "Search_Facets_ObjectType"
            )]
        [MFiles.VAF.Configuration.JsonMapping.JsonMapping
            (
                "FacetJson"
                , "$.facetSources[*].objectType"
            )]
        [RequireWhen(true, typeof(RequireObjectType))]
        public MFIdentifier ObjectTypeLookup { get; set; }
        /// <summary>
        /// True only for a VLOT facet with neither alias nor Id. A VLOT facet with Alias "x" needs
        /// no object type.
        /// </summary>
        public class RequireObjectType
            : IConditionalRequirement
        {
            public string Description => "Object type or its alias required for the facet";
            public string JsPath => @".parent{ ._children{.key == 'type' && .value == '" + FacetSourceType.VLOT + @"' } && !" + FacetNode.JsPathPredParentHasAliasOrId + @" }";
            public bool IsRequired(object conf)
            {
                FacetNode item = conf as FacetNode;
                if (item != null)
                {
                    if (item.Type == FacetSourceType.VLOT
                        && string.IsNullOrEmpty(item.Alias)
                        )
                    {
                        return !item.Id.HasValue;
                    }
                }
                return false;
            }
        }





        /// <summary>
        /// Mandatory only for VL facets without alias or Id, through RequireValueList.
        /// </summary>
        [DataMember
            (
                Name = "valueList"
                , EmitDefaultValue = false
                , Order = 4
            )]
        [MFValueList(AllowEmpty = true)]
        [JsonConfEditor
            (
                Label = "$$$__Label",
                ResourceIdPrefix = "Search_Facets_ValueList"
            )]
        [MFiles.VAF.Configuration.JsonMapping.JsonMapping
            (
                "FacetJson"
                , "$.facetSources[*].valueList"
            )]
        [RequireWhen(true, typeof(RequireValueList))]
        public MFIdentifier ValueList { get; set; }
        public class RequireValueList
            : IConditionalRequirement
        {
            public string Description => "Value list is required for the facet";
            public string JsPath => @".parent{ ._children{.key == 'type' && .value == '" + FacetSourceType.VL + @"' } && !" + FacetNode.JsPathPredParentHasAliasOrId + @" }";
            public bool IsRequired(object conf)
            {
                FacetNode item = conf as FacetNode;
                if (item != null)
                {
                    if (item.Type == FacetSourceType.VL
                        && string.IsNullOrEmpty(item.Alias)
                        )
                    {
                        return !item.Id.HasValue;
                    }
                }
                return false;
            }
        }




        /// <summary>
        /// ShowWhen needs both a PV type and an existing transformation key. none is 0, so it is
        /// omitted on output, and it is hidden in the picker, leaving range and year to choose.
        /// </summary>
        [DataMember
            (
                Name = "transformation"
                , EmitDefaultValue = false
                , Order = 10
            )]
        [JsonConfEditor
            (
                Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Search_Facets_Transformation",
        ShowWhen = 
                    @".parent{ ._children{.key == 'type' && .value == '" + nameof(FacetNode.FacetSourceType.PV) + @"' } && ._children {.key == 'transformation' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) } }",
                DefaultValue = FacetTransformation.none
            )]
        [JsonValueMapper(typeof(EnumNameToNameMapper), "FacetJson")]
        [MFiles.VAF.Configuration.JsonMapping.JsonMapping
            (
                "FacetJson"
                , "$.facetSources[*].transformation"
            )]
        public FacetTransformation Transformation { get; set; }
        /// <summary>
        /// The lowercase names range and year are the literal strings that the RangeType and
        /// RangeValues expressions compare against.
        /// </summary>
        public enum FacetTransformation
        {
            [JsonConfEditor(Hidden = true)]
            none,
            [JsonConfEditor
                (
                    Label = "$$$__Label",
                HelpText= "$$$__HelpText",
                    ResourceIdPrefix = "Search_Facets_Transformation_Range"
                )]
            range,
            [JsonConfEditor
                (
                    Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                    ResourceIdPrefix = "Search_Facets_Transformation_Year"
                )]
            year,
        }




        /// <summary>
        /// Shown once transformation is range or year. Because numeric is 0, an explicit numeric is
        /// dropped on output. FacetRangeTypeMapper handles the predefined_date_past spelling.
        /// </summary>
        [DataMember
            (
                Name = "rangeType"
                , EmitDefaultValue = false
                , Order = 11
            )]
        [JsonConfEditor
            (
                Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Search_Facets_RangeType",
                DefaultValue = FacetRangeType.numeric,
           ShowWhen = 
                    @".parent._children{ .key == 'transformation' && ( .value == '" + nameof(FacetTransformation.range)
                    + "' || .value == '" + nameof(FacetTransformation.year) + "' ) }"  )]
        [RequireWhen(false, typeof(RequireRangeType))]
        [JsonValueMapper(typeof(FacetRangeTypeMapper), "FacetJson")]
        [MFiles.VAF.Configuration.JsonMapping.JsonMapping
            (
                "FacetJson"
                , "$.facetSources[*].rangeType"
            )]
        public FacetRangeType RangeType { get; set; }
        /// <summary>
        /// Required only for PV with range, not for year, even though the field is shown for year
        /// as well. Example: PV plus year gives false.
        /// </summary>
        public class RequireRangeType
            : IConditionalRequirement
        {
            public string Description => "Range type is required for numeric range facets";
            public string JsPath => @".parent{ ._children{.key == 'type' && .value == '"
                + FacetSourceType.PV + @"' }  &&  ._children{ .key == 'transformation' && .value == '"
                + FacetTransformation.range + @"' } }";
            public bool IsRequired(object conf)
            {
                FacetNode item = conf as FacetNode;
                if (item != null)
                {
                    return item.Type == FacetSourceType.PV
                    && item.Transformation == FacetTransformation.range;
                }
                return false;
            }
        }
        /// <summary>
        /// predefined_date_past is the C# spelling, and FacetRangeTypeMapper swaps it with the
        /// colon form on mapping.
        /// </summary>
        public enum FacetRangeType
        {
            [JsonConfEditor(
                Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Search_Facets_RangeType_Numeric")]
            numeric,
            [JsonConfEditor(
                Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Search_Facets_RangeType_PredefinedDatePast")]
            predefined_date_past
        }
        /// <summary>
        /// CanMap accepts any enum-typed member. CreateMapping installs this object as the
        /// converter, and Invert returns the same object, because the conversion swaps each
        /// spelling for the other.
        /// </summary>
        public class FacetRangeTypeMapper
            : MFiles.VAF.Configuration.JsonMapping.IJsonValueMapper, MFiles.VAF.Configuration.JsonMapping.IJsonValueConverter
        {
            public bool CanMap(MFiles.VAF.Configuration.JsonMapping.DataMemberInfo dm, MFiles.VAF.Configuration.JsonMapping.JsonMappingAttribute mapAttr)
            {
                if (dm.UnderlyingType.IsEnum)
                    return true;

                return false;
            }
            public MFiles.VAF.Configuration.JsonMapping.JsonValueMapping CreateMapping(MFiles.VAF.Configuration.JsonMapping.DataMemberInfo dm, MFiles.VAF.Configuration.JsonMapping.JsonMappingAttribute mapAttr, MFiles.VAF.Configuration.JsonMapping.JsonValueMapping mapping)
            {
                mapping.Converter = this;
                return mapping;
            }
            /// <summary>
            /// Non-string tokens leave targetValue untouched. Any string is rewritten, even when no
            /// swap applies.
            /// </summary>
            public void ConvertValue(Newtonsoft.Json.Linq.JToken sourceValue, Newtonsoft.Json.Linq.JToken targetValue)
            {
                if (sourceValue.Type == Newtonsoft.Json.Linq.JTokenType.String)
                {
                    // available value is 'predefined:date:past' ('predefined_date_past' in avs)
                    var oldValue = sourceValue.Value<string>();
                    // Only space characters are removed before comparing. Example: "predefined :
                    // date : past" becomes "predefined:date:past", then "predefined_date_past".
                    // "numeric" passes through unchanged.
                    var newValue = oldValue.Replace(" ", "");
                    if (newValue .Equals("predefined:date:past"))
                    {
                        newValue = "predefined_date_past";
                    }
                    else if (newValue.Equals("predefined_date_past"))
                    {
                        newValue = "predefined:date:past";
                    }
                    // Writes the converted string into the target token in place of its current
                    // value.
                    new MFiles.VAF.Configuration.JsonMapping.JObjectHelper().ReplaceValue(targetValue, new Newtonsoft.Json.Linq.JValue(newValue));
                }
            }
            /// <summary>
            /// Applying the converter twice gives back the space-free input, e.g.
            /// predefined_date_past to predefined:date:past and back, so one instance serves both
            /// directions.
            /// </summary>
            public MFiles.VAF.Configuration.JsonMapping.IJsonValueConverter Invert()
            {
                return this;
            }
            public FacetRangeTypeMapper()
            {
            }
        }

        /// <summary>
        /// The names are what sortField stores. count is 0, so it is dropped on output.
        /// </summary>
        public enum FacetSortField
        {
            [JsonConfEditor(
                Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Search_Facets_SortField_Count")]
            count,
            [JsonConfEditor(
                Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Search_Facets_SortField_Name")]
            name,
            [JsonConfEditor(
                Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Search_Facets_SortField_Value")]
            value,
            [JsonConfEditor(
                Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Search_Facets_SortField_Ordinal")]
            ordinal
        }




        /// <summary>
        /// Hidden if any one of four tests holds: type not PV, transformation neither year nor
        /// range, rangeType predefined_date_past, or no transformation key. Example: PV with year
        /// and numeric is shown, yet RequireRangeValues returns false for it.
        /// </summary>
        [DataMember
            (
                Name = "rangeValues"
                , EmitDefaultValue = false
                , Order = 12
            )]
        [JsonConfEditor
            (
                Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Search_Facets_RangeValues",
        HideWhen = 
                    @".parent{ ._children{.key == 'type' && .value != '" + nameof(FacetNode.FacetSourceType.PV) + @"' } ||" +
                    @"   ._children{.key == 'transformation' && ( .value != '" + nameof(FacetTransformation.year) + "' && .value != '" + nameof(FacetTransformation.range) + @"' ) } ||" +
                    @"  ._children{.key == 'rangeType' && .value == '" + nameof(FacetRangeType.predefined_date_past) + @"'  } ||" +
                    @"  ( !._children{.key == 'transformation' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) } ) }"
            )]
        [MFiles.VAF.Configuration.JsonMapping.JsonMapping
            (
                "FacetJson"
                , "$.facetSources[*].rangeValues"
            )]
        [RequireWhen(false, typeof(RequireRangeValues))]
        public string RangeValues { get; set; }
        /// <summary>
        /// All three must hold: PV type, range transformation and numeric range type. Year or
        /// predefined_date_past makes it optional.
        /// </summary>
        public class RequireRangeValues
            : IConditionalRequirement
        {
            public string Description => "Range type is required for numeric range facets";
            public string JsPath => @".parent{ ._children{.key == 'type' && .value == '"
                + FacetSourceType.PV + @"' } &&" +
                    @"   ._children{.key == 'transformation' && .value == '" + FacetTransformation.range + @"' } &&" +
                    @"  ._children{.key == 'rangeType' && .value == '" + FacetRangeType.numeric +@"'  } }" ; 
            public bool IsRequired(object conf)
            {
                FacetNode item = conf as FacetNode;
                if (item != null)
                {
                    return item.Type == FacetSourceType.PV
                        && item.Transformation == FacetTransformation.range
                        && item.RangeType == FacetRangeType.numeric;
                }
                return false;
            }
        }

        /// <summary>
        /// The editor default is true, while a stored false equals the bool default and is
        /// therefore left out of the output.
        /// </summary>
        [DataMember
            (
                Name = "showMore"
                , EmitDefaultValue = false
                , Order = 99
            )]
        [JsonConfEditor
            (

                Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                DefaultValue = true,
                ResourceIdPrefix = "Search_Facets_ShowMore"
            )]
        [MFiles.VAF.Configuration.JsonMapping.JsonMapping
            (
                "FacetJson"
                , "$.facetSources[*].showModre"
            )]
        public bool ShowMore { get; set; }



        /// <summary>
        /// Shown only when a sortField key is already present. count is 0 and is omitted when
        /// written.
        /// </summary>
        [DataMember
        (
            Name = "sortField"
            , EmitDefaultValue = false
            , Order = 99
        )]
        [JsonConfEditor
            (

                Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Search_Facets_SortField",
                ShowWhen =
                    @".parent._children {.key == 'sortField' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }",
                DefaultValue = FacetSortField.count
            )]
        [MFiles.VAF.Configuration.JsonMapping.JsonMapping
            (
                "FacetJson"
                , "$.facetSources[*].sortField"
            )]
        [JsonValueMapper(typeof(EnumNameToNameMapper), "FacetJson")]
        public FacetSortField SortField { get; set; }






        /// <summary>
        /// The editor default is desc, while asc is 0 and is dropped on output.
        /// </summary>
        [DataMember
            (
                Name = "sortMode"
                , EmitDefaultValue = false
                , Order = 99
            )]
        [JsonConfEditor
            (

                Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                DefaultValue = FacetSortMode.desc,
                ShowWhen =
                    @".parent._children {.key == 'sortMode' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }",
                ResourceIdPrefix = "Search_Facets_SortMode"
            )]
        [MFiles.VAF.Configuration.JsonMapping.JsonMapping
            (
                "FacetJson"
                , "$.facetSources[*].sortMore"
            )]
        [JsonValueMapper(typeof(EnumNameToNameMapper), "FacetJson")]
        public FacetSortMode SortMode { get; set; }



        /// <summary>
        /// Explicit values fix asc at 0 and desc at 1.
        /// </summary>
        public enum FacetSortMode
        {
            [JsonConfEditor(
                Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Search_Facets_SortMode_Asc")]
            asc = 0,
            [JsonConfEditor(
                Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ResourceIdPrefix = "Search_Facets_SortMode_Desc")]
            desc = 1,
        }





        /// <summary>
        /// EmitDefaultValue true means false is still written. It maps into the same nested exclude
        /// object as ExcludeValueIDs. Shown for VL or PD facets.
        /// </summary>
        [DataMember
            (
                Name = "excludePseudoIDs"
                , EmitDefaultValue = true
                , Order = 99
            )]
        [JsonConfEditor
            (
                Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ShowWhen =
                    @".parent{ ._children{.key == 'type' && .value == '" + nameof(FacetSourceType.VL) + @"' } || ._children{.key == 'type' && .value == '" + nameof(FacetSourceType.PD) + @"' } }" ,
                DefaultValue = true,
                ResourceIdPrefix = "Search_Facets_ExcludePseudoIDs"
            )]
        [MFiles.VAF.Configuration.JsonMapping.JsonMapping
            (
                "FacetJson"
                , "$.facetSources[*].exclude.pseudoIDs"
            )]
        public bool ExcludePseudoIDs { get; set; }





        /// <summary>
        /// ShowWhen combines a presence test on excludeValueIDs, a VL type test and a PD type test.
        /// Renaming the DataMember name breaks the presence test. Values map to exclude.ids.
        /// </summary>
        [DataMember
            (
                Name = "excludeValueIDs"
                , EmitDefaultValue = false
                , Order = 99
            )]
        [JsonConfEditor
            (
                Label = "$$$__Label",
                HelpText = "$$$__HelpText",
                ShowWhen = 
                @".parent{ ._children {.key == 'excludeValueIDs' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) } && ._children{.key == 'type' && .value == '" + nameof(FacetSourceType.VL) + @"' }  || " +
                @"._children{.key == 'type' && .value == '" + nameof(FacetSourceType.PD)+@"' } }",
                ResourceIdPrefix = "Search_Facets_ExcludeValueIDs"
            )]
        [MFiles.VAF.Configuration.JsonMapping.JsonMapping
            (
                "FacetJson"
                , "$.facetSources[*].exclude.ids"
            )]
        public List<int> ExcludeValueIDs { get;  }




    }


}
