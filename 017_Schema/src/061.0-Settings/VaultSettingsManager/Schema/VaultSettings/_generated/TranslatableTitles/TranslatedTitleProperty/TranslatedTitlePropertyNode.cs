namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.TranslatableTitles.TranslatedTitleProperty
{
	using System;
	using MFiles.VAF.Configuration.JsonEditor;
	using System.Runtime.Serialization;
	using MFilesAPI;
	
	
	[DataContract()]
	[CyviRel.VAF.Configuration.JsonConfEditorAttribute(NameMember = "languageCode")]
	public class TranslatedTitlePropertyNode
	{
		
		[DataMember(Name = "languageCode", EmitDefaultValue = false, Order = 99)]
		[CyviRel.VAF.Configuration.JsonConfEditorAttribute(Label = "$$$__Label", ResourceIdPrefix = "TranslatableTitles_TranslatedTitleProperties_LanguageCode")]
		[CyviRel.VAF.Configuration.JsonMapping.JsonMapping("ServerJson", "$.MFServer.TranslatableTitles.TranslatedTitleProperties[*].languageCode")]
		public string LanguageCode
		{
			get;
			set;
		}
		
		[DataMember(Name = "propertyDef", EmitDefaultValue = false, Order = 99)]
		[CyviRel.VAF.Configuration.JsonConfEditorAttribute(Label = "$$$__Label", ResourceIdPrefix = "TranslatableTitles_TranslatedTitleProperties_Title_property")]
		[CyviRel.VAF.Configuration.MFPropertyDef( AllowEmpty = false, Datatypes = new MFilesAPI.MFDataType[] { MFilesAPI.MFDataType.MFDatatypeText })]
		[CyviRel.VAF.Configuration.JsonMapping.JsonMapping("ServerJson", "$.MFServer.TranslatableTitles.TranslatedTitleProperties[*].propertyDef")]
		public CyviRel.VAF.Configuration.MFIdentifier PropertyDef
		{
			get;
			set;
		}
		
		[DataMember(Name = "arrayElementGuid", EmitDefaultValue = false, Order = 99)]
		[CyviRel.VAF.Configuration.JsonConfEditorAttribute( TypeEditor = "guid", Hidden = true, IsRequired = true, ClearOnCopy = true)]
		[CyviRel.VAF.Configuration.JsonValueMapper(typeof(CyviRel.VaultSettingsManager.Schema.ArrayElementGuidMapper), "ServerJson")]
		[CyviRel.VAF.Configuration.JsonMapping.JsonMapping("ServerJson", "$.MFServer.TranslatableTitles.TranslatedTitleProperties[*].ArrayElementGuid")]
		public string ArrayElementGuid { get; set; } = Guid.NewGuid().ToString();
	}
}
