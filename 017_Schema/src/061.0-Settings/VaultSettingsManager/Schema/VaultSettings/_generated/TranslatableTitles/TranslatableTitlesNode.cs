/*
 * Holds the translatable-title settings: a list of object types and a list of per-language title
 * property entries. Both lists have private setters and no initializer, so they stay null unless a
 * serializer or this class assigns them.
 */
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.TranslatableTitles
{
	using System.Collections.Generic;
	using MFiles.VAF.Configuration.JsonEditor;
	using System.Runtime.Serialization;
	using MFilesAPI;
	
	
	[DataContract()]
	public class TranslatableTitlesNode
	{
		
		/// <summary>
		/// The DataMember name "objectTypes", the property name and the server field
		/// TranslatedObjectTypes all differ; the mapping path alone decides the server field.
		/// </summary>
		[DataMember(Name = "objectTypes", EmitDefaultValue = false, Order = 99)]
		[MFiles.VAF.Configuration.JsonConfEditorAttribute(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "TranslatableTitles_TranslatedObjectTypes", ChildName="$$$__ChildLabel")]
		[MFiles.VAF.Configuration.MFObjType( AllowEmpty = true)]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping("ServerJson", "$.MFServer.TranslatableTitles.TranslatedObjectTypes")]
		public System.Collections.Generic.List<MFiles.VAF.Configuration.MFIdentifier> TranslatableObjectTypes { get; private set; }
		
		/// <summary>
		/// No JsonMapping on the list itself; each element's members map through their own [*]
		/// paths.
		/// </summary>
		[DataMember(Name = "translatedTitleProperties", EmitDefaultValue = false, Order = 99)]
		[MFiles.VAF.Configuration.JsonConfEditorAttribute(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "TranslatableTitles_TranslatedTitleProperties", ChildName="$$$__ChildLabel")]
		public System.Collections.Generic.List<CyviRel.VaultSettingsManager.Schema.VaultSettings.TranslatableTitles.TranslatedTitleProperty.TranslatedTitlePropertyNode> TranslatedTitleProperties { get; private set; }
	}
}
