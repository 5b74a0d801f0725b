/*
 * Describes one mail source entry. Its name, raw EML storage flag and element GUID each map to the
 * matching field of an element in the server JSON's MailSources array, so one node corresponds to
 * one array element.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using CyviRel.VaultSettingsManager.Resources;
using System;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.ExternalSources.MailSources
{
	/// <summary>
	/// NameMember points the editor at the "name" member, so each entry in the list is labelled by
	/// its Name value.
	/// </summary>
	[DataContract]
	[JsonConfEditor(NameMember = "name")]
	public class MailSourcesNode
	{
		[DataMember(Name = "name", EmitDefaultValue = false, Order = 1)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "ExternalSources_MailSources_Name"
		)]
		[JsonMapping(
			Conf.ServerJson,
			"$.MFServer.Options.MailSources[*].Name"
		)]
		public string Name { get; set; }

		/// <summary>
		/// Nullable so "not set" can be told apart from false. A null value is omitted from the
		/// serialized data, and the editor then shows its default of false.
		/// </summary>
		[DataMember(Name = "storeEmailInRawEmlFormat", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "ExternalSources_MailSources_StoreEmailInRawEmlFormat",
			DefaultValue = false
		)]
		[JsonMapping(
			Conf.ServerJson,
			"$.MFServer.Options.MailSources[*].StoreEmailInRawEmlFormat"
		)]
		public bool? StoreEmailInRawEmlFormat { get; set; }

		/// <summary>
		/// Each new instance gets a fresh GUID string. The member is hidden and required and marked
		/// ClearOnCopy, so a copied entry does not keep the source entry's value. For server JSON,
		/// its value goes through ArrayElementGuidMapper.
		/// </summary>
		[DataMember(Name = "arrayElementGuid", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(
			TypeEditor = "guid",
			Hidden = true,
			IsRequired = true,
			ClearOnCopy = true)]
		[JsonMapping(
			Conf.ServerJson,
			"$.MFServer.Options.MailSources[*].ArrayElementGuid"
		)]
		[JsonValueMapper(typeof(ArrayElementGuidMapper), Conf.ServerJson)]
		public string ArrayElementGuid { get; set; } = Guid.NewGuid().ToString();
	}
}
