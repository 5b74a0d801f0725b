/*
 * Lists the object types for which property prefilling is enabled, mapped to
 * Common.DocumentPropertiesUI.PrefillingEnabledObjectTypeIDs in the registry JSON.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.MetadataCard.PropertyPrefilling
{
	[DataContract]
	public class PropertyPrefillingNode
	{
		/// <summary>
		/// Unlike the property definition lists of automatic filling, this list declares no
		/// JsonValueMapper for its MFIdentifier entries.
		/// </summary>
		[DataMember(Name = "prefillingEnabledObjectTypeIDs", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_MetadataCard_PropertyPrefilling_PrefillingEnabledObjectTypeIDs")]
		[MFObjType(AllowEmpty = true)]
		[JsonMapping("RegistryJson", "$.Common.DocumentPropertiesUI.PrefillingEnabledObjectTypeIDs")]
		public List<MFIdentifier> PrefillingEnabledObjectTypeIDs { get; private set; } = new List<MFIdentifier>();
	}
}
