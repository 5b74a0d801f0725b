/*
 * Holds objects that outlive a marshaling step and frees them later. marshal_context disposes each
 * IDisposable entry in its cleanup list. UnmanagedStringHolder copies a managed string into an
 * HGlobal block, hands its address to the caller and frees the block on disposal.
 * UnmanagedPointerHolder passes its pointer to a Module1 routine. Two further opaque structs
 * forward copy, destroy and assign calls to Module1.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace msclr
{
	namespace interop
	{
		internal class context_node_base
		{
			public context_node_base()
			{
			}
			
			public static bool _Needs_Context = true;
		}

		internal class marshal_context : System.IDisposable
		{
			public marshal_context()
			{
			}
			
			/// <summary>
			/// Dispose walks this list from head to tail and skips entries that are not
			/// IDisposable. The list is not cleared, so a second Dispose reaches the same entries
			/// again.
			/// </summary>
			internal readonly System.Collections.Generic.LinkedList<object> _clean_up_list = new System.Collections.Generic.LinkedList<object>();
			
			private void destructor()
			{
				System.IDisposable local0;
				System.Collections.Generic.LinkedList<object>.Enumerator local1 = this._clean_up_list.GetEnumerator();
				// The if around the do-while makes an empty list a no-op.
				if (local1.MoveNext())
				{
					do
					{
						local0 = local1.Current as System.IDisposable;
						if (local0 != null)
						{
							local0.Dispose();
						}
					}
					while (local1.MoveNext());
				}
			}
			
			protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool A_0)
			{
				if (A_0)
				{
					this.destructor();
				}
			}
			
			public void Dispose()
			{
				this.Dispose(true);
				System.GC.SuppressFinalize(this);
			}
		}

		internal class UnmanagedPointerHolder : msclr.interop.context_node_base, System.IDisposable
		{
			private unsafe void finalizer()
			{
				Module1.fyp((void*)this._ptr);
			}
			
			private unsafe void destructor()
			{
				Module1.fyp((void*)this._ptr);
			}
			
			[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
			protected virtual unsafe void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool A_0)
			{
				// Both branches pass _ptr to Module1.fyp, one directly and one through destructor.
				if (A_0)
				{
					Module1.fyp((void*)this._ptr);
				}
				else
				{
					this.destructor();
				}
			}
			
			public void Dispose()
			{
				this.Dispose(true);
				System.GC.SuppressFinalize(this);
			}
			
			private unsafe byte* _ptr;
		}

		internal class UnmanagedStringHolder : msclr.interop.context_node_base, System.IDisposable
		{
			public unsafe UnmanagedStringHolder(char** _to_object, System.String _from_object)
			{
				// StringToHGlobalUni returns a null-terminated UTF-16 copy, or IntPtr.Zero for a
				// null string, which is why destructor checks for zero.
				System.IntPtr p = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(_from_object);
				// The block's address is stored as a 64-bit value into the char* slot the caller
				// passed, so the caller uses memory this object still owns.
				this._ip = p;
				*((long*)_to_object) = ((long)this._ip.ToPointer());
			}
			
			private void finalizer()
			{
				this.destructor();
			}
			
			private void destructor()
			{
				if (this._ip != System.IntPtr.Zero)
				{
					System.Runtime.InteropServices.Marshal.FreeHGlobal(this._ip);
				}
			}
			
			[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
			protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool A_0)
			{
				// Both branches free the same block, whether or not Dispose was called explicitly.
				if (A_0)
				{
					this.destructor();
				}
				else
				{
					this.destructor();
				}
			}
			
			public void Dispose()
			{
				this.Dispose(true);
				System.GC.SuppressFinalize(this);
			}
			
			private System.IntPtr _ip;
		}
	}
}

/// <summary>
/// This 8-byte opaque struct passes its copy and destroy pointers straight to Module1 routines.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct NativeHandle8
{
	private long _dummy;
	
	[SpecialName]
	public static unsafe void CopyFrom(NativeHandle8* A_0, NativeHandle8* A_1)
	{
		Module1.dtm(A_0, A_1);
	}
	
	[SpecialName]
	public static unsafe void Destroy(NativeHandle8* A_0)
	{
		Module1.dtl(A_0);
	}
}

namespace std
{
	/// <summary>
	/// StdNativeRef has no fields or layout attribute, and Assign hands both pointers unchanged to
	/// Module1.fym.
	/// </summary>
	[NativeCppClass]
	internal struct StdNativeRef
	{
		[SpecialName]
		public static unsafe void Assign(std.StdNativeRef* A_0, std.StdNativeRef* A_1)
		{
			Module1.fym(A_0, A_1);
		}
	}
}
