/*
 * Describes one element of the translated title property list: a language code, a text property
 * definition and a hidden element GUID. The editor names each element by its languageCode, and
 * each member maps into the same element of
 * $.MFServer.TranslatableTitles.TranslatedTitleProperties through a [*] path, so an element's
 * three values land together in one server array entry.
 */
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.TranslatableTitles.TranslatedTitleProperty
{
	using System;
	using MFiles.VAF.Configuration.JsonEditor;
	using System.Runtime.Serialization;
	using MFilesAPI;
	
	
	[DataContract()]
	[MFiles.VAF.Configuration.JsonConfEditorAttribute(NameMember = "languageCode")]
	public class TranslatedTitlePropertyNode
	{
		
		[DataMember(Name = "languageCode", EmitDefaultValue = false, Order = 99)]
		[MFiles.VAF.Configuration.JsonConfEditorAttribute(Label = "$$$__Label", ResourceIdPrefix = "TranslatableTitles_TranslatedTitleProperties_LanguageCode")]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("ServerJson", "$.MFServer.TranslatableTitles.TranslatedTitleProperties[*].languageCode")]
		public string LanguageCode
		{
			get;
			set;
		}
		
		/// <summary>
		/// AllowEmpty = false and a Datatypes list holding only MFDatatypeText restrict the choice
		/// to a text property definition.
		/// </summary>
		[DataMember(Name = "propertyDef", EmitDefaultValue = false, Order = 99)]
		[MFiles.VAF.Configuration.JsonConfEditorAttribute(Label = "$$$__Label", ResourceIdPrefix = "TranslatableTitles_TranslatedTitleProperties_Title_property")]
		[MFiles.VAF.Configuration.MFPropertyDef( AllowEmpty = false, Datatypes = new MFilesAPI.MFDataType[] { MFilesAPI.MFDataType.MFDatatypeText })]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("ServerJson", "$.MFServer.TranslatableTitles.TranslatedTitleProperties[*].propertyDef")]
		public MFiles.VAF.Configuration.MFIdentifier PropertyDef
		{
			get;
			set;
		}
		
		/// <summary>
		/// Every new instance gets a fresh GUID string in the default 36-character hyphenated form.
		/// The hidden guid editor marks it required and ClearOnCopy, and on the server side the
		/// value passes through ArrayElementGuidMapper as well as the [*] path.
		/// </summary>
		[DataMember(Name = "arrayElementGuid", EmitDefaultValue = false, Order = 99)]
		[MFiles.VAF.Configuration.JsonConfEditorAttribute( TypeEditor = "guid", Hidden = true, IsRequired = true, ClearOnCopy = true)]
		[CyviRel.VaultSettingsManager.JsonValueMapper(typeof(CyviRel.VaultSettingsManager.Schema.VaultSettings.ArrayElementGuidMapper), "ServerJson")]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("ServerJson", "$.MFServer.TranslatableTitles.TranslatedTitleProperties[*].ArrayElementGuid")]
		public string ArrayElementGuid { get; set; } = Guid.NewGuid().ToString();
	}
}
