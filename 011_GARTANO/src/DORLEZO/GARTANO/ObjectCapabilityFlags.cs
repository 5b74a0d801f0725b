using MFilesAPI;

namespace GARTANO
{
	/// <summary>
	/// The capabilities of an object version that the WOPI host checks in ObjectVersion.ObjectCapabilityFlags.
	/// </summary>
	internal static class ObjectCapabilityFlags
	{
		public const MFObjectCapabilityFlag Edit = MFObjectCapabilityFlag.MFObjectCapabilityFlagEdit;
		public const MFObjectCapabilityFlag ModifyNonCheckoutProperties = MFObjectCapabilityFlag.MFObjectCapabilityFlagModifyNonCheckoutProperties;
	}
}
