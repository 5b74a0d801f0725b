using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.ExternalSources.FileMonitor.DuplicationDetection
{
	/// <summary>
	/// JSON Node definition for Email Duplication Detection
	/// <para> Contains folowing sections:
	/// - Server Json:
	///		- MFServer/FileMonitor
	///	- Page: Vault/Setting/External Sources/File Monitor
	/// </para>
	/// </summary>
	[DataContract]
	public class DuplicationDetection
	{
		/// <summary>
		/// JSON Node definition for Enable Duplication Detection
		/// <para> Contains following mapping:
		/// - jSonKey: MFServer/FileMonitor/DuplicationDetectionEnable
		///</para>
		/// </summary>
		[DataMember(Name = "duplicationDetectionEnable", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(ExternalSources)}_{nameof(FileMonitor)}_" + nameof(DuplicationDetectionEnable), DefaultValue = false)]
		[JsonMapping("ServerJson", "$.MFServer.FileMonitor.DuplicationDetectionEnable")]
		public bool? DuplicationDetectionEnable
		{ get; set; }

		/// <summary>
		/// JSON Node definition for Paths for File Duplication Detection
		/// <para> Contains following mapping:
		/// - jSonKey: MFServer/FileMonitor/DuplicationDetectionFileSourceSet
		///</para>
		/// </summary>
		[DataMember(Name = "duplicationDetectionFileSourceSet", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(ExternalSources)}_{nameof(FileMonitor)}_" + nameof(DuplicationDetectionFileSourceSet))]
		[JsonMapping("ServerJson", "$.MFServer.FileMonitor.DuplicationDetectionFileSourceSet")]
		public string DuplicationDetectionFileSourceSet
		{ get; set; }
	}
}
