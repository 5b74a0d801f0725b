/*
 * Defines the enums that configure GroundLink tracing, and the status flags of a connection. Trace
 * categories and status values are bit flags meant to be combined. Composite status members
 * include the bits of the states they imply, so a mask test for the implied state also succeeds.
 */
using MFiles.VAF.Configuration;
using Newtonsoft.Json;
using System;

namespace CyviRel.ExternalConnectorHost.GroundLink
{
	[Flags]
	[JsonConverter( typeof( JsonConfFlagConverter ) )]
	public enum GroundLinkTraceCategory
	{
		/// <summary>
		/// Zero value, hidden from the editor; it means no trace category is selected.
		/// </summary>
		[JsonConfEditor( Hidden = true )]
		Default = 0,

		[JsonConfEditor( Label = "$$GroundLink_TraceCategory_RemoteCall__Label",
			HelpText = "$$GroundLink_TraceCategory_RemoteCall__HelpText",
			DefaultValue = false )]
		RemoteCall = 0b001,

		[JsonConfEditor( Label = "$$GroundLink_TraceCategory_Grpc__Label",
			HelpText = "$$GroundLink_TraceCategory_Grpc__HelpText",
			DefaultValue = false )]
		Grpc = 0b010,

		[JsonConfEditor( Label = "$$GroundLink_TraceCategory_MessageSize__Label",
				HelpText = "$$GroundLink_TraceCategory_MessageSize__HelpText",
				DefaultValue = false )]
		GrpcMessageSize = 0b100,
	}

	/// <summary>
	/// Not marked Flags, although each level is a distinct single bit.
	/// </summary>
	public enum GroundLinkTraceLevel
	{
		[JsonConfEditor( Label = "$$GroundLink_TraceLevel_Error__Label",
			HelpText = "$$GroundLink_TraceLevel_Error__HelpText" )]
		Error = 0b00010,

		[JsonConfEditor( Label = "$$GroundLink_TraceLevel_Warning__Label",
			HelpText = "$$GroundLink_TraceLevel_Warning__HelpText" )]
		Warning = 0b00100,

		[JsonConfEditor( Label = "$$GroundLink_TraceLevel_Info__Label",
			HelpText = "$$GroundLink_TraceLevel_Info__HelpText" )]
		Info = 0b01000,

		[JsonConfEditor( Label = "$$GroundLink_TraceLevel_Verbose__Label",
			HelpText = "$$GroundLink_TraceLevel_Verbose__HelpText" )]
		Verbose = 0b10000,
	}

	[Serializable]
	[Flags]
	public enum GroundLinkStatusFlags
	{
		None = 0,
		Created = 0b00001,
		Incompatible = 0b00010,
		/// <summary>
		/// Its value is 0b00110 (6), so testing (status &amp; Incompatible) == Incompatible is true
		/// for it.
		/// </summary>
		LicenseError = 0b00100 | Incompatible, //LicenseError implies being Incompatible.
		/// <summary>
		/// Its value is 0b01001 (9), so a Connected status also passes a Created mask test.
		/// </summary>
		Connected = 0b01000 | Created, // Connected implies being Created.
		StagedConfig = 0b10000, // Can occur in any status.
	}
}
