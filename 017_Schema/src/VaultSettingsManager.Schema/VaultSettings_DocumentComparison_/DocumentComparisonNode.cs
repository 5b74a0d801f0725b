using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.DocumentComparison
{
	/// <summary>
	/// JSON Node definition for Document Comparison
	/// <para> Contains folowing sections:
	/// - Page: Vault/Setting/Document Comparison 
	/// </para>
	/// </summary>
	[DataContract]
	public class DocumentComparisonNode
	{
		/// <summary>
		/// JSON Node definition for Enable document comparison
		/// <para> Contains following mapping:
		/// - jSonKey: MFClient/DocumentComparison/Enabled
		///</para>
		/// </summary>
		[DataMember(Name = "enabled", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(DocumentComparison)}_" + nameof(Enabled), DefaultValue = false)]
		[JsonMapping("ClientJson", "$.MFClient.DocumentComparison.Enabled")]
		public bool? Enabled
		{ get; set; }

		/// <summary>
		/// JSON Node definition for URI for compare engine
		/// <para> Contains following mapping:
		/// - jSonKey: MFClient/DocumentComparison/CompareServerUri
		///</para>
		/// </summary>
		[DataMember(Name = "compareServerUri", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(DocumentComparison)}_" + nameof(CompareServerUri), DefaultValue = "")]
		[JsonMapping("ClientJson", "$.MFClient.DocumentComparison.CompareServerUri")]
		public string CompareServerUri
		{ get; set; }

		/// <summary>
		/// JSON Node definition for API key of compare server
		/// <para> Contains following mapping:
		/// - jSonKey: MFClient/DocumentComparison/CompareServerApiKey
		///</para>
		/// </summary>
		[DataMember(Name = "compareServerApiKey", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(DocumentComparison)}_" + nameof(CompareServerApiKey), DefaultValue = "")]
		[JsonMapping("ClientJson", "$.MFClient.DocumentComparison.CompareServerApiKey")]
		[Security(ChangeBy = SecurityAttribute.UserLevel.Administrator, IsPassword = true)]
		public string CompareServerApiKey
		{ get; set; }
	}
}
