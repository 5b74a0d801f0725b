using System.Linq;
using MFiles.VAF.Configuration;
using System.Runtime.Serialization;

namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting
{
	/// <summary>
	/// General timeout settings. Loosely based on RemoteCallTimeout enum.
	/// </summary>
	[DataContract]
	public class TimeoutSettings
	{
		#region Timeouts

		/// <summary>
		/// Timeout for calls to methods that should return quickly.
		/// </summary>
		[DataMember]
		[JsonConfIntegerEditor(Label = "$$TimeoutSettings_Quick__Label", HelpText = "$$TimeoutSettings_Quick__HelpText", Min = -1, DefaultValue=15)]
		public int Quick { get; set; } = 15;

		/// <summary>
		/// Default timeout for calls: used when the applicable method is not flagged for quick or extended mode.
		/// </summary>
		[DataMember]
		[JsonConfIntegerEditor(Label = "$$TimeoutSettings_Default__Label", HelpText = "$$TimeoutSettings_Default__HelpText", Min = -1, DefaultValue = 60)]
		public int Default { get; set; } = 60;

		/// <summary>
		/// Timeout for calls to methods that may take an extended period of time to complete.
		/// </summary>
		[DataMember]
		[JsonConfIntegerEditor(Label = "$$TimeoutSettings_Extended__Label", HelpText = "$$TimeoutSettings_Extended__HelpText", Min = -1, DefaultValue = 600)]
		public int Extended { get; set; } = 600;

		#endregion

		#region Method timeouts

		/// <summary>
		/// Gets or sets the method-specifice timeouts.
		/// </summary>
		/// <remarks>
		/// Default setting: method specific timeouts for exceptionally long-running calls known in advance.
		/// 
		/// END USER NOTE: It is expected that the main settings are the &quot;Quick&quot;, &quot;Default&quot; and &quot;Extended&quot; timeouts which determine
		/// how the service connection copes with methods implemented with default, quick and extended timeouts.
		/// 
		/// Method specific timeouts here allows tagging individual methods to have some timeout
		/// which overrides the otherwise applicable method type specific timeout.
		/// </remarks>
		[DataMember]
		[JsonConfEditor(Label = "$$TimeoutSettings_MethodTimeouts__Label", HelpText = "$$TimeoutSettings_MethodTimeouts__HelpText", ChildName = "$$TimeoutSettings_MethodTimeout__Label")]
		public MethodTimeout[] MethodTimeouts { get; set; }
		
		/// <summary>
		/// Method-specific timeout.
		/// </summary>
		[DataContract]
		[JsonConfEditor(NameMember = "name")]
		public class MethodTimeout
		{
			/// <summary>
			/// Name of the remote method.
			/// </summary>
			[DataMember]
			[JsonConfEditor(IsRequired = true, Label = "$$TimeoutSettings_MethodName__Label", HelpText = "$$TimeoutSettings_MethodName__HelpText")]
			public string Name { get; set; }

			/// <summary>
			/// Timeout for the method.
			/// </summary>
			[DataMember]
			[JsonConfIntegerEditor(IsRequired = true, Label = "$$TimeoutSettings_MethodTimeoutValue__Label", HelpText = "$$TimeoutSettings_MethodTimeoutValue__HelpText", Min = -1)]
			public int? Timeout  { get; set; }

			/// <summary>
			/// Clone.
			/// </summary>
			/// <returns>Clone of this record.</returns>
			public MethodTimeout Clone()
				=> new MethodTimeout()
				{
					Name = Name,
					Timeout = Timeout,
				};
			[DataMember(Name = "arrayElementGuid", EmitDefaultValue = false, Order = 99)]
			[JsonConfEditor(TypeEditor = "guid", Hidden = true, IsRequired = true, ClearOnCopy = true)]
			public string ArrayElementGuid { get; set; } = System.Guid.NewGuid().ToString();
		}

		#endregion

		#region Constructing

		public TimeoutSettings Clone()
		{
			return new TimeoutSettings
			{
				Quick = this.Quick,
				Default = this.Default,
				Extended = this.Extended,
				MethodTimeouts = this.MethodTimeouts?.Select(mt => mt.Clone()).ToArray()
			};
		}

		#endregion
	}
}
