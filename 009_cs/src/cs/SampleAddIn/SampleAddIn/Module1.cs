using System.Runtime.InteropServices;

// The native functions of the SampleAddIn C++/CLI DLL that the managed pieces call; the native half is not in the repo.
internal partial class Module1
{
	[DllImport("SampleAddIn.dll")]
	internal static extern unsafe void gaq(M_INLINE.CComVariant2* A_0, M_INLINE.CComVariant2* A_1);

	[DllImport("SampleAddIn.dll")]
	internal static extern unsafe void gao(M_INLINE.CComVariant2* A_0);

	[DllImport("SampleAddIn.dll")]
	internal static extern unsafe void fyp(void* A_0);

	[DllImport("SampleAddIn.dll")]
	internal static extern unsafe void dtm(NativeHandle8* A_0, NativeHandle8* A_1);

	[DllImport("SampleAddIn.dll")]
	internal static extern unsafe void dtl(NativeHandle8* A_0);

	[DllImport("SampleAddIn.dll")]
	internal static extern unsafe void fym(std.StdNativeRef* A_0, std.StdNativeRef* A_1);
}
