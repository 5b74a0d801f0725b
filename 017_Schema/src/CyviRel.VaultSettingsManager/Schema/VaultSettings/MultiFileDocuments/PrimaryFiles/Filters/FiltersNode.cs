/*
 * Defines one file name filter inside a primary-file definition and maps it into the server JSON
 * at PrimaryFiles[*].Filters[*]. The filter is required and defaults to "*.*" in the editor. Its
 * mask accepts one or more letters, digits, whitespace, underscores, dots, hyphens, parentheses,
 * asterisks or question marks.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using CyviRel.VaultSettingsManager.Resources;
using System;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.MultiFileDocuments.PrimaryFiles.Filters
{
	/// <summary>
	/// The editor labels each filter entry by its filter text.
	/// </summary>
	[DataContract]
	[JsonConfEditor(NameMember = "filter")]
	public class FiltersNode
	{
		/// <summary>
		/// Specifies the filter file name. May contain wildcards. Order of rules matter: first filter to match 
		/// will be the primary file.
		/// </summary>
		[DataMember(Name = "filter", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "MultiFileDocuments_PrimaryFiles_Filters_Filter",
			IsRequired = true,
			RegExMask = @"^([a-zA-Z0-9\s_.\-\(\)\*\?])+$",
			DefaultValue = "*.*"
		)]
		[JsonMapping(
			Conf.ServerJson,
			"$.MFServer.MultiFileDocuments.PrimaryFiles[*].Filters[*].Filter"
		)]
		public string Filter { get; set; }

		/// <summary>
		/// Each new filter gets a fresh GUID. The member is hidden, required and cleared on copy,
		/// and it passes through ArrayElementGuidMapper when mapped to the server JSON.
		/// </summary>
		[DataMember(Name = "arrayElementGuid", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(
			TypeEditor = "guid",
			Hidden = true,
			IsRequired = true,
			ClearOnCopy = true)]
		[JsonMapping(
			Conf.ServerJson,
			"$.MFServer.MultiFileDocuments.PrimaryFiles[*].Filters[*].ArrayElementGuid")]
		[JsonValueMapper(typeof(ArrayElementGuidMapper), Conf.ServerJson)]
		public string ArrayElementGuid { get; set; } = Guid.NewGuid().ToString();
	}
}
