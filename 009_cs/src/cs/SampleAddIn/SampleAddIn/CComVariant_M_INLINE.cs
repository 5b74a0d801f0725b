/*
 * Declares a 24-byte opaque struct whose copy and destroy operations pass their pointers unchanged
 * to routines in Module1, keeping none of its state in managed code.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace M_INLINE
{
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
	internal struct CComVariant2
	{
		private long _dummy;
		
		[SpecialName]
		public static unsafe void CopyFrom(M_INLINE.CComVariant2* A_0, M_INLINE.CComVariant2* A_1)
		{
			Module1.gaq(A_0, A_1);
		}
		
		[SpecialName]
		public static unsafe void Destroy(M_INLINE.CComVariant2* A_0)
		{
			Module1.gao(A_0);
		}
	}
}
