/*
 * Describes one search cluster entry, made of a host, a port and a hidden element GUID, each
 * mapped into the matching item of $.Indices[*].SearchDAHs[*] in IndexJson. NameMember makes the
 * editor label each list item by its host.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using System;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Indexing.IdolOptions.SearchClusters
{
	[DataContract]
	[JsonConfEditor(NameMember = "searchClusterHost")]
	public class SearchClusterNode
	{
		[DataMember(Name = "searchClusterHost", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_SearchClusterHost", DefaultValue = "localhost")]
		[JsonMapping("IndexJson", "$.Indices[*].SearchDAHs[*].Host")]
		public string SearchClusterHost { get; set; }

		/// <summary>
		/// This is a non-nullable int with EmitDefaultValue = false, so a port of 0, which is also
		/// the editor default, is left out of the serialized output.
		/// </summary>
		[DataMember(Name = "searchClusterPort", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_SearchClusterPort", DefaultValue = 0)]
		[JsonMapping("IndexJson", "$.Indices[*].SearchDAHs[*].Port")]
		public int SearchClusterPort { get; set; }

		/// <summary>
		/// Each newly constructed node gets a fresh GUID string. ClearOnCopy asks the editor to
		/// clear it when an item is copied, and ArrayElementGuidMapper is attached as its value
		/// mapper for IndexJson.
		/// </summary>
		[DataMember(Name = "arrayElementGuid", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(TypeEditor = "guid", Hidden = true, IsRequired = true, ClearOnCopy = true)]
		[JsonMapping("IndexJson", "$.Indices[*].SearchDAHs[*].ArrayElementGuid")]
		[JsonValueMapper(typeof(ArrayElementGuidMapper), "IndexJson")]
		public string ArrayElementGuid { get; set; } = Guid.NewGuid().ToString();
	}
}
