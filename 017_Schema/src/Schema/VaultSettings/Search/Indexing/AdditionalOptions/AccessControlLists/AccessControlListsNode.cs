/*
 * Describes the access-control-list settings of a search index as a data contract. The
 * configuration editor renders it, and it is also mapped into each element of the Indices array of
 * the IndexJson document. Each property carries three things: editor attributes, a DataMember key
 * that leaves null values out, and a JSONPath mapping. Visibility depends on a serviceType value
 * found higher in the editor tree. One property hides for Idol, one shows only for Idol, and three
 * show only for SmartSearch.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonEditor;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Indexing.AdditionalOptions.AccessControlLists
{
	/// <summary>
	/// Only the DataMember properties are serialized; the string constants are not, and serve as
	/// pieces of the editor's visibility expressions.
	/// </summary>
	[DataContract]
	public class AccessControlListsNode
	{
		/// <summary>
		/// Evaluated from the parent node, this climbs two more levels and matches the child keyed
		/// serviceType that holds 'SmartSearch' or the number 4, so both a stored text value and a
		/// stored numeric value count.
		/// </summary>
		public const string JsPathSmartSearchPredicateForParent = ".parent.parent._children{.key == 'serviceType' && ( .value == 'SmartSearch' || .value == 4 ) }";

		/// <summary>
		/// Same shape as the SmartSearch predicate, matching 'Idol' or 2.
		/// </summary>
		public const string JsPathIdolPredicateForParent = ".parent.parent._children{.key == 'serviceType' && ( .value == 'Idol' || .value == 2 ) }";

		public const string JsPathSmartSearch = ".parent.parent.parent._children{.key == 'serviceType' && ( .value == 'SmartSearch' || .value == 4 ) }";

		/// <summary>
		/// Hidden whenever the Idol test passes, so it shows for every other service type.
		/// DefaultValue 3 feeds the editor only; the property itself starts null.
		/// </summary>
		[
			JsonConfIntegerEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_MaxNumOfAclComponents",
				HideWhen = ".parent{ " + JsPathIdolPredicateForParent + " }",
				DefaultValue = 3,
				Min = 0
			),
			DataMember(Name = "maxNumOfAclComponents", EmitDefaultValue = false, Order = 99)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].MaxNumOfACLComponents")]
		public int? MaxNumOfAclComponents { get; set; }

		/// <summary>
		/// Shown only when both parts hold. First, the ignoreDeny entry must pass the value test:
		/// truthy, or '', false, 0 or zero length. Second, the service type must be Idol. The key
		/// in the test must equal the DataMember Name.
		/// </summary>
		[
			JsonConfEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_IgnoreDeny",
				DefaultValue = true,
				ShowWhen = ".parent{ ._children{.key == 'ignoreDeny' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) } && " + JsPathIdolPredicateForParent + " }"
			),
			DataMember(Name = "ignoreDeny", EmitDefaultValue = false, Order = 99)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].IgnoreDeny")]
		public bool? IgnoreDeny { get; set; }
		
		[
			JsonConfEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_FlattenAcls",
				ShowWhen = ".parent{ ._children{.key == 'flattenAcls' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) } && " + JsPathSmartSearchPredicateForParent + " }"
			),
			DataMember(Name = "flattenAcls", EmitDefaultValue = false, Order = 99)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].FlattenACLs")]
		public bool? FlattenAcls { get; set; }
		
		[
			JsonConfEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_UseFlattenedAclsInSearch",
				DefaultValue = false,
				ShowWhen = ".parent{ ._children{.key == 'useFlattenedAclsInSearch' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) } && " + JsPathSmartSearchPredicateForParent + " }"
			),
			DataMember(
				Name = "useFlattenedAclsInSearch",
				EmitDefaultValue = false,
				Order = 99
			)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].UseFlattenedACLsInSearch")]
		public bool? UseFlattenedAclsInSearch { get; set; }

		/// <summary>
		/// The list starts non-null, so EmitDefaultValue false does not drop it and an empty list
		/// is still written. Shown only for SmartSearch, under the same value test as its siblings.
		/// </summary>
		[
			MFUserGroup(AllowEmpty = true),
			JsonConfEditor(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Indexing_UserGroupsToKeep",
				ShowWhen = ".parent{ ._children{.key == 'userGroupsToKeep' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) } && " + JsPathSmartSearchPredicateForParent + " }"
			),
			DataMember(
				Name = "userGroupsToKeep",
				EmitDefaultValue = false,
				Order = 99
			)
		]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("IndexJson", "$.Indices[*].UserGroupsToKeep")]
		public List<MFIdentifier> UserGroupsToKeep { get; set; } = new List<MFIdentifier>();
	}
}
