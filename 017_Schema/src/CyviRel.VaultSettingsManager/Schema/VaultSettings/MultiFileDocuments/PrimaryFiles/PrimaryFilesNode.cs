using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.MultiFileDocuments.PrimaryFiles.Filters;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.MultiFileDocuments.PrimaryFiles
{
	[DataContract]
	[JsonConfEditor(NameMember = "class")]
	public class PrimaryFilesNode
	{
		/// <summary>
		/// Document class with which this primary file definition is associated with.
		/// </summary>
		[DataMember(Name = "class", EmitDefaultValue = false, Order = 1)]
		[MFClass(Required = true)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			IsRequired = true,
			ResourceIdPrefix = "MultiFileDocuments_PrimaryFiles_Class"
		)]
		[JsonMapping(
			Conf.ServerJson,
			"$.MFServer.MultiFileDocuments.PrimaryFiles[*].Class"
		)]
		public MFIdentifier Class { get; set; }

		/// <summary>
		/// Collection of file name filters, that identify primary files, when the if the given document has
		/// multiple files. Order of rules matter: first filter to match will be the primary file. Each item may
		/// use wildcards.
		/// </summary>
		[DataMember(Name = "filters", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(
			Label = "$$$__Label",
			ChildName = "$$$__ChildLabel",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "MultiFileDocuments_PrimaryFiles_Filters"
		)]
		[Security(ChangeBy = SecurityAttribute.UserLevel.AdminPluginRead)]
		[JsonMapping(
			Conf.ServerJson,
			"$.MFServer.MultiFileDocuments.PrimaryFiles[*].Filters"
		)]
		public List<FiltersNode> Filters { get; private set; } = new List<FiltersNode>();

		[DataMember(Name = "arrayElementGuid", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(
			TypeEditor = "guid",
			Hidden = true,
			IsRequired = true,
			ClearOnCopy = true)]
		[JsonMapping(
			Conf.ServerJson,
			"$.MFServer.MultiFileDocuments.PrimaryFiles[*].ArrayElementGuid"
		)]
		[JsonValueMapper(typeof(ArrayElementGuidMapper), Conf.ServerJson)]
		public string ArrayElementGuid { get; set; } = Guid.NewGuid().ToString();
	}
}
