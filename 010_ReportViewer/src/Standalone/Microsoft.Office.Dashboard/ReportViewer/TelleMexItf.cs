/*
 * Holds fixed version numbers and COM identifier strings, and declares the COM contract between a
 * host and an embedded report view. IMFManagedReport.Initialize receives a parent window handle,
 * bounds, a layout hint, timeouts, a retry count and an IMFSSRSDataSource. The same interface then
 * takes resize, content-URL and context-change notifications. The data source answers parameter,
 * credential, localized-string and display-setting queries, and receives ready, error and refresh
 * calls. The enums and sequential structs fix the binary shapes these calls marshal, so the order
 * of their members is part of the contract.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
namespace CyviRel.Common.Definitions {
    /// <summary>
    /// Every value is a C# const, which the compiler copies into each assembly that references it.
    /// Callers therefore see a change only after they are rebuilt.
    /// </summary>
    public class VersionInfo {
        public const int M_MAJOR_VERSION = 20;
        public const int M_MINOR_VERSION = 5;
        public const int M_BUILD_NUMBER = 9099;
        public const int M_PATCH_NUMBER = 4;
        /// <summary>
        /// The numeric parts and the composed strings are separate literals, and nothing derives
        /// one from the other. For example, 20, 5, 9099 and 4 are written out again by hand as
        /// "20.5.9099.4" and "20_5_9099_4", so a version change must update all six values
        /// together.
        /// </summary>
        public const String M_VERSION_STRING = "20.5.9099.4";
        public const String M_VERSION_STRING_WITH_UNDERSCORES = "20_5_9099_4";
        public const String M_VERSION_INFO_COMMENTS = "";
        public const String M_VERSION_INFO_COMPANY_NAME = "M-Files Corporation";
        public const String M_VERSION_INFO_LEGAL_COPYRIGHT = "Copyright M-Files Corporation";
        public const String M_VERSION_INFO_LEGAL_TRADEMARKS = "M-Files is a registered trademark of M-Files Corporation.";
        public const String M_VERSION_INFO_PRIVATE_BUILD = "";
        public const String M_VERSION_INFO_PRODUCT_NAME = "M-Files";
        public const String M_VERSION_INFO_SPECIAL_BUILD = "";
    }

    /// <summary>
    /// Holds GUID strings without braces for COM interfaces, classes and type libraries. The Guid
    /// attributes on IMFManagedReport and IMFSSRSDataSource below repeat
    /// UUID_STRING_IMFManagedReport and UUID_STRING_IMFSSRSParamDataSource as literals instead of
    /// referring to these constants. Changing either value therefore means changing the matching
    /// attribute as well.
    /// </summary>
    public class ComGuids
    {
        // UUIDs
        public const String UUID_STRING_MFIdentityNET = "353B8D9E-B6C8-573E-BF73-471546EFDBF6";
		public const String UUID_STRING_IMFManagedReport = "5F0758B7-1611-5942-8A25-623E8BDA047E";
		public const String UUID_STRING_IMFSSRSParamDataSource = "14EBC9F5-6BCB-58BA-A308-6185BF9CFD32";
		public const String UUID_STRING_MFManagedReport_TypeLib = "3580E2A6-F81B-5681-A46C-9A3DB4F4043B";
		public const String CLSID_STRING_MFReportViewer_SSRS = "90AD20DB-CE64-5A55-9CFC-41B684A6E190";
		public const String UUID_STRING_MFPDFConverter_TypeLib = "15FAD086-8599-5318-B041-A81F4EEA64E4";
		public const String UUID_STRING_IMFPDFConverter = "274A11D4-4A0F-5A03-95A1-6D0081D1474D";
		public const String UUID_STRING_IMFMSGConverter = "C0B65902-05DF-5C47-A090-DED4095DA777";
		public const String CLSID_STRING_MFPDFConverter = "22371986-1412-5F0B-965D-23CB0963DD60";
		public const String UUID_STRING_MFPDFConverter_PDFPermissions = "7804C79C-3224-5135-99ED-90CC9AAADCF4";
		public const String UUID_STRING_MFPDFConverter_PDFOptions = "C0725A7D-B5EA-5024-9217-D7A0FDECBA02";
		public const String UUID_STRING_MFVaultSettingsManager_TypeLib = "3867819C-6B1F-5359-8670-7FB1AEFAEB35";
		public const String UUID_STRING_IMFVaultSettingsManager = "3D0CD499-0D3E-5371-9D63-765A12909484";
		public const String CLSID_STRING_MFVaultSettingsManager = "7231E37F-2101-5542-90C1-3DFE8E3DF129";
		public const String UUID_STRING_IMFReplicationTransport = "4BEA259E-BE04-540E-8225-A21D46F2CADE";
		public const String CLSID_STRING_MFReplicationTransport = "0BAC5669-7A84-5F3C-BA08-38FB4BE68B71";
		public const String UUID_STRING_IMFReplicationPackageList = "50CA53DB-E128-5722-ACDC-E0CF1E1C3A49";
		public const String CLSID_STRING_MFReplicationPackageList = "E544D571-3C9B-5199-B3CC-995E7D3F292D";
		public const String UUID_STRING_MFReplicationTransport_ReplicationPackageInfo = "ABBBBC04-9049-5C4F-9A61-DA10538EB3F6";
		public const String UUID_STRING_IMFSharedLocations = "C93799D6-95E7-5B83-81F2-D4C4FECE1500";
		public const String UUID_STRING_MFSharedLocations_TypeLib = "FB55AC06-6E0C-599E-A654-34457F67FBBB";
		public const String CLSID_STRING_MFSharedLocations = "1D11E7B8-EB2C-5A1E-9C22-4A05BF65443A";
		public const String UUID_STRING_MFAutoCADAddInMgd_TypeLib = "29175FA9-1C66-55D4-805A-00ACD4014819";
		public const String UUID_STRING_MFExchangeEmailArchive_TypeLib = "449ED021-CA1B-5856-8D31-CB0AB44FEF7F";
		public const String UUID_STRING_IMFClientAuthentication = "3DCF6858-08B2-53E7-B8CF-1F442E8F3472";
		public const String UUID_STRING_IMFServerAuthentication = "9FBA6A8A-34DF-50EC-90EC-FD2D6316AC48";
		public const String UUID_STRING_IMFAuthenticationPluginBridge = "64AA8920-4B73-5928-9534-A2E79041785F";
		public const String CLSID_STRING_MFAuthenticationPluginBridge = "3C5EBD8D-0772-5097-B2CE-D88357721950";
		public const String UUID_STRING_MFAuthenticationProvidersCore_TypeLib = "3DC90E1B-4E0F-541F-9AA3-A48C57736923";
		public const String UUID_STRING_IMFStringDictionary = "6168ABCF-F41F-51D6-B760-B30B353F6913";
		public const String CLSID_STRING_MFStringDictionary = "CB249161-3AB0-53C5-BA9A-D922066D23FE";
		public const String UUID_STRING_IMFStringList = "EE8BEC14-9E02-5DA6-B6CA-595ED99FCCC3";
		public const String CLSID_STRING_MFStringList = "A8AF1FD8-8B08-513E-AA2A-CA39B516A56F";
		public const String UUID_STRING_MFAuthenticationProviders_TypeLib = "5B01BB90-83A8-585A-942F-C8D89FC909F4";
		public const String UUID_STRING_MFAuthenticationProvidersOAuth_TypeLib = "C8F37FFC-7A4A-5BC4-85D2-2552743E6896";
		public const String UUID_STRING_MFAuthenticationPluginBridge_TypeLib = "09329D84-9E31-5EC5-B25D-00181295F951";
		public const String UUID_STRING_MFAuthenticationProvidersLDAP_TypeLib = "DC0F9661-3E31-51BE-AF4E-5F69510C3E77";
		public const String UUID_STRING_IMFSamlLoginHelper = "1F717E4D-7BE4-5DAC-94D8-92786200ED31";
		public const String CLSID_STRING_MFSamlLoginHelper = "36E30589-8DF4-519F-93FC-C94029743807";
		public const String UUID_STRING_MFSamlLoginHelper_TypeLib = "6E643C54-DDB6-591A-9493-3E9B5DC77361";
		public const String UUID_STRING_MFReplicationTransport_TypeLib = "A0735113-FCB0-5276-9810-E9068817ACF5";
		public const String UUID_STRING_MFSynchronizationProviders_TypeLib = "A4526F3D-D8EA-5525-83FB-586355BD7F06";
		public const String UUID_STRING_MFSynchronizationPluginBridge_TypeLib = "12BA4352-E586-58D1-B079-245BAF0D897F";
		public const String CLSID_STRING_MFSynchronizationPluginBridge = "25EA14BD-0AAE-5962-AD49-E886FA8D573E";
		public const String UUID_STRING_IMFSynchronizationPluginBridge = "CA732066-C8C5-5FB8-A92D-F687BCC3AD21";
		public const String UUID_STRING_MFSynchronizationProvidersAzureAD_TypeLib = "0EFE3AF6-71BA-5D2A-B1E2-9818F1EE223B";
		public const String UUID_STRING_MFSynchronizationProvidersLDAP_TypeLib = "C2F47E24-0EA5-54D9-81B9-3A5FA294C837";
		public const String UUID_STRING_IMFSynchronization = "488313D4-1692-5D6B-939E-09AECADA7B42";
		public const String UUID_STRING_IMFSynchronizationStringList = "FDD47C3F-D453-536D-B281-DBE44A3F135B";
		public const String CLSID_STRING_MFSynchronizationStringList = "AB6DDE39-C3A4-5C2C-ACF4-07D0AE7D92DD";
		public const String UUID_STRING_IMFSynchronizationStringDictionary = "72E0ED10-2A1E-5255-A3C5-7EA2D8056B35";
		public const String CLSID_STRING_MFSynchronizationStringDictionary = "66E89F82-5F67-5984-97FB-4A3168DCE807";
		public const String UUID_STRING_MFSynchronization_ExternalGroupImportMode = "41DC88DB-37AA-5904-A5A4-43AA1E28A05C";
		public const String UUID_STRING_MFClientLib_TypeLib = "1124CDF4-4DBB-5355-94C4-88AEB41B1729";

		public const String UUID_STRING_FileExtractor_MFFileInformationExtractor_TypeLib = "C3AB2B13-BBA4-5506-8EB7-1A10CA1DE6F7";

		public const String UUID_STRING_FileExtractor_FieldType = "B0A3E8D7-AD0D-5841-AA32-089834EBA47F";

		public const String UUID_STRING_FileExtractor_EmailImportance = "B5CBCD9F-B115-50AF-ADFB-69207F019965";

		public const String UUID_STRING_FileExtractor_EmailSensitivity = "7FA3B95C-C50F-55FC-B1C0-64D9F18242CF";

		public const String UUID_STRING_FileExtractor_FileType = "D9648BAC-1A57-5DAF-A47B-7F53540F1649";

		public const String CLSID_STRING_FileExtractor_FileInformation = "0EC2CD29-013E-5C89-A446-9BBE774BBB27";

		public const String IID_STRING_FileExtractor_IMFFileInformation = "553113BA-8954-5103-ADBA-7631DE43284B";

		public const String CLSID_STRING_FileExtractor_FileInformationExtractor = "ECE5D9C1-007A-52E7-97BD-14DA4F63703D";

		public const String IID_STRING_FileExtractor_IMFFileInformationExtractor = "9A9A2DA3-9D30-55E8-932C-52457E712725";


		public const String UUID_STRING_FileMetadataSync_TypeLib = "EF8646DD-B201-58B3-A88B-CB98D2D8D56E";

		public const String IID_STRING_FileMetadataSync_IFileMetadataUpdater = "9551FDBA-1A20-5A16-9037-EE31622E405D";

		public const String CLSID_STRING_FileMetadataSync_FileMetadataUpdater = "9366B121-3C54-53D7-A597-A4C4987D1783";


		public const String UUID_STRING_MFAnalytics_TypeLib = "E4B6388E-FF25-5FBB-89B2-F4006F3AE7CE";

		public const String UUID_STRING_MFAnalytics_TelemetryChannelMode = "024EBEF2-DBF9-50FA-8A48-932485791B0B";

		public const String UUID_STRING_MFAnalytics_Module = "A0EE4BB6-5349-5A88-93EF-CB2837B771A2";

		public const String IID_STRING_MFAnalytics_IAnalytics = "1D5B6D0E-50EC-58FA-9932-807EAACC45AF";

		public const String CLSID_STRING_MFAnalytics_Analytics = "EA2AF148-9AE5-555D-9802-E57C4ECF2612";


		public const String UUID_STRING_MFExternalMailSources_TypeLib = "4A07F5CE-3181-5A3A-8942-0EC2762126A2";

		public const String UUID_STRING_IExternalMailSourceAuthJson = "EBFAEC85-CAFB-5B93-A0ED-DF4DD4EE6FAF";

		public const String UUID_STRING_IExternalMailSourceAuthFactoryJson = "9D103C6D-FA55-5AE9-A0B3-CA5AF746ADD5";

		public const String UUID_STRING_IExternalMailSourceJson = "450C71BF-F137-5464-A7A2-EF97834E5736";

		public const String UUID_STRING_IExternalMailSource = "8B5D66DA-5934-5ECE-81BF-9B31F8B99EC7";

		public const String UUID_STRING_IExternalMailSourceFactoryJson = "126F571B-A7AF-5686-BE7A-D266E0D4AD79";

		public const String UUID_STRING_IExternalMailSourceFactory = "DB71AC29-DA78-512B-B40D-1C200B219024";


		public const String CLSID_STRING_ExternalMailSourceAuthFactory = "2D570EFE-E1B9-5A56-9503-9536C73B6059";

		public const String CLSID_STRING_ExternalMailSourceAuthBasic = "9579BDFF-D1B1-57ED-919D-9EF583A821DA";

		public const String CLSID_STRING_ExternalMailSourceAuthGoogle = "A7896AFD-B43C-56FC-B856-9D1A0ED2FCC6";

		public const String CLSID_STRING_ExternalMailSourceAuthMicrosoft = "7E75018A-64BF-5F06-B14C-EE12B6EA3AB7";


		public const String CLSID_STRING_ExternalMailSourceFactory = "F8E98F05-D296-5861-A89D-6064394CA55B";

		public const String CLSID_STRING_ExternalMailSourceGoogleMail = "D64197EC-7D66-52AF-8154-DF1CA54E39B1";

		public const String CLSID_STRING_ExternalMailSourceImap4 = "F5C64784-D4F7-5095-8F3E-99A6A8FCA046";

		public const String CLSID_STRING_ExternalMailSourceOffice365Online = "B6443940-F3A0-5A1E-8CBC-864CD6745F27";

    }
    
}
namespace CyviRel.Client.TelleMexItf {
#region IMFManagedReport
/// <summary>
/// With InterfaceIsIUnknown, the declaration order of the members is the vtable slot order that
/// native callers use. Reordering, removing or inserting members shifts every later slot.
/// </summary>
[Guid("5F0758B7-1611-5942-8A25-623E8BDA047E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)] public interface IMFManagedReport {
	/// <summary>
	/// The four position and size values are the same ones NotifyResize takes later. Both timeouts
	/// are given in milliseconds, and timeoutRetryCount travels with them as a plain int.
	/// </summary>
	void Initialize(
		[In]IntPtr/*System.IntPtr*/ parentWindowHwnd,
		[In]int posX,
		[In]int posY,
		[In]int width,
		[In]int height,
		[In]IMFSSRSDataSource paramDataSource,
		[In]CyviRel.Client.TelleMexItf.ReportLayoutHint layoutHint,
		[In]int networkTimeoutMs,
		[In]int renderingTimeoutMs
	,
		[In]int timeoutRetryCount);

	void Uninitialize();
	void NotifyResize(int posX, int posY, int width, int height);
	void SetSSRSContent(string url);
	void NotifyContextChange();
}
#endregion

#region IMFSSRSDataSource
[Guid("14EBC9F5-6BCB-58BA-A308-6185BF9CFD32"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)] public interface IMFSSRSDataSource {
	/// <summary>
	/// SizeParamIndex=0 makes the marshaler take the length of the input array from
	/// parameterInfoCount. SizeParamIndex=2 sizes the returned array from parameterValueCount. For
	/// example, parameterInfoCount 3 marshals three SSRSParameterInfo entries, and a reply with
	/// parameterValueCount 3 hands back three SSRSParameterValue entries.
	/// </summary>
	void GetParameterValues(
		[In]int parameterInfoCount,
		[In][MarshalAs(UnmanagedType.LPArray, SizeParamIndex=0)]CyviRel.Client.TelleMexItf.SSRSParameterInfo[] parameterInfos,
		[Out]out int parameterValueCount,
		[Out][MarshalAs(UnmanagedType.LPArray, SizeParamIndex=2)]out CyviRel.Client.TelleMexItf.SSRSParameterValue[] parameterValues);
	/// <summary>
	/// Runs the same query, but the reply comes back in SSRSParameterValueFixedArray, which always
	/// marshals exactly 64 entries by value. This means parameterValueCount is the only count in
	/// the reply, and no more than 64 values can be carried.
	/// </summary>
	void GetParameterValues35(int parameterInfoCount, [In][MarshalAs(UnmanagedType.LPArray, SizeParamIndex=0)]CyviRel.Client.TelleMexItf.SSRSParameterInfo[] parameterInfos, out int parameterValueCount, out CyviRel.Client.TelleMexItf.SSRSParameterValueFixedArray parameterValues);
	/// <summary>
	/// Returns a string selected by the integer resID; a string return on a COM interface marshals
	/// as a BSTR by default.
	/// </summary>
	string GetLocalizedString(
		[In]int resID);

	/// <summary>
	/// All four results are out parameters that the data source fills; each string comes back as a
	/// BSTR and the flag as a bool.
	/// </summary>
	void GetReportAccessAccountDetails(out string username, out string domain, out string password, out bool useFormsAuthentication);
	/// <summary>
	/// Returns the three display settings plus the defaults flag. SetDisplayProperties takes the
	/// same three settings without defaults, so values read here can be written back unchanged.
	/// </summary>
	void GetDisplayProperties(out bool defaults, out CyviRel.Client.TelleMexItf.SSRSZoomMode zoomMode, out int zoomPercent, out bool paramsVisible);
	void SetDisplayProperties(CyviRel.Client.TelleMexItf.SSRSZoomMode zoomMode, int zoomPercent, bool paramsVisible);
	void NotifyReportReady();
	void NotifyError(string error);
	void NotifyErrorHR(int error);
	/// <summary>
	/// Reports through refreshStartedOrOngoing whether a refresh is running for the given url.
	/// QueryRefreshState takes the same url and reports isFinished, so a refresh can be started
	/// here and then polled by URL.
	/// </summary>
	void TriggerDatasetRefreshBasedOnURL(string url, out bool refreshStartedOrOngoing);
	void QueryRefreshState(string url, out bool isFinished);
}
#endregion

#region Enums
/// <summary>
/// Members take the implicit values 0, 1 and 2 and cross COM as those integers; for example,
/// Floating arrives as 2. Inserting or reordering a member changes what native code receives.
/// </summary>
[ComVisible(true)] public enum ReportLayoutHint {
	Portrait,
	Landcsape,
	Floating,
}
#endregion

#region Enums
/// <summary>
/// Values run in declaration order from Boolean = 0 to String = 4, and only the integer crosses
/// COM.
/// </summary>
[ComVisible(true)] public enum SSRSParamType {
	Boolean,
	DateTime,
	Float,
	Integer,
	String,
}
#endregion

#region Structures
/// <summary>
/// Sequential layout keeps the fields in their declared order for native code. By default the bool
/// field marshals as a 4-byte Win32 BOOL, not a single byte.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode), ComVisible(true)] public struct SSRSParameterInfo {
	public string parameterName;
	public CyviRel.Client.TelleMexItf.SSRSParamType parametertype;
	/// <summary>
	/// This flag travels beside the name and type of each parameter, while the matching
	/// SSRSParameterValue carries its strings in an array.
	/// </summary>
	public bool canReceiveMultipleValues;
}
#endregion

#region Structures
/// <summary>
/// Every value is carried as text whatever its SSRSParamType, and valueSet is a flag kept separate
/// from the string array.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode), ComVisible(true)] public struct SSRSParameterValue {
	public bool valueSet;
	/// <summary>
	/// Marshals as a SAFEARRAY of BSTR, which carries its own length, so one entry can hold any
	/// number of strings.
	/// </summary>
	[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)]public string[] valueStrings;
}
#endregion

#region Structures
[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode), ComVisible(true)] public struct SSRSParameterValueFixedArray {
	/// <summary>
	/// SizeConst=64 makes the struct hold exactly 64 inline SSRSParameterValue entries, and this
	/// sets the 64-value ceiling of GetParameterValues35.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst=64)]public CyviRel.Client.TelleMexItf.SSRSParameterValue[/*64*/] values;
}
#endregion

#region Enums
/// <summary>
/// The explicit int base matches the default underlying type, so FullPage is 0, PageWidth is 1 and
/// Percent is 2. The display-property calls pass zoomPercent alongside this mode.
/// </summary>
[ComVisible(true)] public enum SSRSZoomMode :int {
	FullPage,
	PageWidth,
	Percent,
}
#endregion
}
