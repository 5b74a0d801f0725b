internal partial class Module1
{
	/// <summary>
	/// Set to 1 by the first DomainUnload call that passes the registration check, through
	/// Interlocked.Exchange, so only one DomainUnload call runs the exit callbacks while the flag
	/// stays 1; ResetExitHandlerRan clears it. FixedAddressValueType keeps this static at one
	/// address for the life of the domain, so unmanaged code may hold a pointer to it.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static int ExitHandlerRan;

	/// <summary>
	/// End marker of the per-domain exit list; _initatexit_app_domain sets it to the same encoded
	/// value as __onexitbegin_app_domain, so a freshly initialized list has begin equal to end and
	/// holds no entries.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Raw GCHandle value, or null when none is held; GetLockHandle turns a non-null value back
	/// into a GCHandle, and SetLockObject clears it before handing the new lock object to kez.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static unsafe void* ManagedStateHandle;

	/// <summary>
	/// Count of outstanding lock references: AddLockReference resets it to 0 whenever it has to
	/// create a new lock object and then adds one, and RemoveLockReference subtracts one and calls
	/// kfb when the count reaches exactly 0.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static int StateRefCount;

	/// <summary>
	/// Capacity of the per-domain exit list in entries; _initatexit_app_domain sets 32, which is
	/// its 256-byte block divided into 8-byte function-pointer slots.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static ulong __exit_list_size_app_domain;

	/// <summary>
	/// ResetExitProgress sets this back to the zero value of b.Progress.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static b.Progress ExitProgress;

	/// <summary>
	/// ResetInitProgress sets this back to the zero value of b.Progress.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static b.Progress InitProgress;

	/// <summary>
	/// Gate for DomainUnload: while this is 0 the unload handler returns at once, without running
	/// an exit callback or touching the shared count fog.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static int ExitHandlerRegistered;

	/// <summary>
	/// ResetNativeStarted sets this back to false.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static bool NativeStarted;

	/// <summary>
	/// ResetUnloadProgress sets this back to the zero value of b.Progress.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static b.Progress UnloadProgress;

	/// <summary>
	/// ResetReleaseProgress sets this back to the zero value of b.Progress.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static b.Progress ReleaseProgress;

	/// <summary>
	/// Start of the per-domain exit list: a 256-byte unmanaged block from Marshal.AllocHGlobal,
	/// stored in the form returned by EncodePointer, so it has to go through DecodePointer before
	/// it is dereferenced.
	/// </summary>
	[System.Runtime.CompilerServices.FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyVersion(CMVersion* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ContentPackage.CPackageFeature* ConstructPackageFeature(ContentPackage.CPackageFeature* A_0, ATL.cj* A_1, ATL.cj* A_2, uint A_3, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool A_4);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ContentPackage.CPackageFeature* ConstructPackageFeature(ContentPackage.CPackageFeature* A_0, ContentPackage.CPackageFeature* A_1);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyPackageFeature(ContentPackage.CPackageFeature* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyAtlValue(ATL.cm* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe boost.tuples.ct* ConstructTuple(boost.tuples.ct* A_0, int* A_1, ulong* A_2);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CMVersion* CopyVersion(CMVersion* A_0, CMVersion* A_1);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.cv* CopyStdValue(std.cv* A_0, std.cv* A_1);

	/// <summary>
	/// Win32 call that returns nonzero on success and 0 on failure, with the reason left in
	/// GetLastError; InitCriticalSection passes 0 for both the spin count and the flags.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int InitializeCriticalSectionEx(_RTL_CRITICAL_SECTION* A_0, uint A_1, uint A_2);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Block16Beta* ConstructBlock16Beta(Block16Beta* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyBlock16Beta(Block16Beta* A_0);

	/// <summary>
	/// Called by DeleteExternalDataSource before the optional release of the object's 48 bytes.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyExternalDataSource(CMF_ExternalOTDataSource* A_0);

	/// <summary>
	/// Runs before DeleteDataSourceInfo decides whether to release the 104 bytes behind the
	/// pointer.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyDataSourceInfo(CDataSourceInfo* A_0);

	/// <summary>
	/// Counterpart of ActivateActCtx: the cookie that activation wrote is the value to pass back
	/// here, and deactivations must happen in the reverse order of their activations.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern int DeactivateActCtx(uint A_0, ulong A_1);

	/// <summary>
	/// Makes the activation context active on the calling thread and writes a cookie through A_1;
	/// that cookie is what DeactivateActCtx needs later.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ActivateActCtx(void* A_0, ulong* A_1);

	/// <summary>
	/// Releases the resources of a critical section set up by InitializeCriticalSectionEx or
	/// InitializeCriticalSectionAndSpinCount; no thread may own or be waiting on it when this runs.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* A_0);

	/// <summary>
	/// Must be read straight after the failing Win32 call, before any other call can overwrite the
	/// thread's last-error value; InitCriticalSection, ThrowLastError and GetLastHResult each do so
	/// and then turn the code into an HRESULT.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern uint GetLastError();

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void FreeBlock(void* A_0, ulong A_1);

	/// <summary>
	/// Sized release used by the Delete* helpers here, which pass the object's byte size (8, 16,
	/// 40, 48, 72 or 104) along with the pointer.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* A_0, ulong A_1);

	/// <summary>
	/// Compares an ATL string with a wide C string; the sign of the result gives the order, which
	/// StringLessThan tests with &lt; 0 and StringNotEqual with != 0.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int CompareAtlString(ATL.cj* A_0, char* A_1);

	/// <summary>
	/// Frees whatever the destination (A_0) holds and then copies the source (A_1) into it deeply,
	/// so the two variants own separate data afterwards.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int VariantCopy(tagVARIANT* A_0, tagVARIANT* A_1);

	/// <summary>
	/// Releases what the variant owns and leaves it empty; ClearVariant returns its HRESULT,
	/// DestroyVariant drops it, and DetachVariant stops on a negative one.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int VariantClear(tagVARIANT* A_0);

	/// <summary>
	/// Converts A_1 into A_0 as type A_3, with A_2 holding the conversion flags; destination and
	/// source may be the same variant.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int VariantChangeType(tagVARIANT* A_0, tagVARIANT* A_1, ushort A_2, ushort A_3);

	/// <summary>
	/// Allocates a BSTR copy of a null-terminated string; a null input or an out-of-memory
	/// condition gives null, and the copy must be released with SysFreeString.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe char* SysAllocString(char* A_0);

	/// <summary>
	/// Frees a BSTR; a null argument is accepted and does nothing, which is why the BSTR helpers
	/// here call it without first checking for null.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void SysFreeString(char* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.cj* ConstructString(ATL.cj* A_0, ATL.IAtlStringMgr* A_1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.IAtlStringMgr* GetStringManager(ATL.cj* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ConcatenateString(ATL.cq* A_0, char* A_1, int A_2, char* A_3, int A_4);

	/// <summary>
	/// Returns the text buffer of an ATL.cq string; StringLessThan passes it to CompareAtlString as
	/// the right-hand operand.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe char* GetStringText(ATL.cq* A_0);

	/// <summary>
	/// Called by DeleteString before the 8-byte object itself may be released.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyString(ATL.cj* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetStringLength(ATL.cq* A_0);

	/// <summary>
	/// ThrowHResult calls this only for E_OUTOFMEMORY (0x8007000E).
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void AfxThrowMemoryException();

	/// <summary>
	/// ThrowHResult uses this for every HRESULT other than E_OUTOFMEMORY.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void AfxThrowOleException(int A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ParseText(char* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.cj* UpdateString(ATL.cj* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ReplaceInString(ATL.cj* A_0, int A_1, int A_2);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.cj* NormalizeString(ATL.cj* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.cj* AppendString(ATL.cj* A_0, ATL.cq* A_1);

	/// <summary>
	/// DestroyErrorQueue calls this on its argument reinterpreted as std.er*.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyErrorList(std.er* A_0);

	/// <summary>
	/// CopyManagedError copies a whole CManagedError with this, treating source and destination as
	/// Block16Alpha.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Block16Alpha* CopyBlock16Alpha(Block16Alpha* A_0, Block16Alpha* A_1);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Block24Gamma* CopyBlock24Gamma(Block24Gamma* A_0, Block24Gamma* A_1);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyBlock24Gamma(Block24Gamma* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CManagedError* ConstructManagedError(CManagedError* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CMF_PropertyValueArray* CopyPropertyValueArray(CMF_PropertyValueArray* A_0, CMF_PropertyValueArray* A_1);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyManagedError(CManagedError* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyPropertyValueArray(CMF_PropertyValueArray* A_0);

	/// <summary>
	/// C runtime zero-filling allocator: A_0 elements of A_1 bytes each, null on failure.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* calloc(ulong A_0, ulong A_1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* _recalloc(void* A_0, ulong A_1, ulong A_2);

	/// <summary>
	/// C runtime free; FreeCharBuffer, FreeWideBuffer and FreeByteBuffer release their malloc
	/// blocks with it.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void free(void* A_0);

	/// <summary>
	/// DetachVariant raises this when jnx returns a code other than 0, 12 or 80.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void AfxThrowInvalidArgException();

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int* _errno();

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void _invalid_parameter_noinfo();

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ReleaseComPtr(ATL.fb* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ClearBlock24Gamma(Block24Gamma* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static extern unsafe bool IsBlock24GammaEmpty(Block24Gamma* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.fa* GetBlock24GammaBegin(Block24Gamma* A_0, std.fa* A_1);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.fa* GetBlock24GammaEnd(Block24Gamma* A_0, std.fa* A_1);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void AppendErrorLine(Block24Gamma* A_0, CManagedError.CManagedException.CErrorLineData* A_1);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void AppendManagedException(Block16Alpha* A_0, CManagedError.CManagedException* A_1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.cj* ConcatenateStrings(ATL.cj* A_0, ATL.cj* A_1, char* A_2);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.cj* UpdateString(ATL.cj* A_0, char* A_1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.cj* ConstructString(ATL.cj* A_0, ATL.cj* A_1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.cj* ConstructString(ATL.cj* A_0, char* A_1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.cj* ConstructString(ATL.cj* A_0, byte* A_1);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.fa* SpliceBlock24Gamma(Block24Gamma* A_0, std.fa* A_1, std.ev A_2, std.fa A_3, std.fa A_4);

	/// <summary>
	/// With a source length of -1 the terminator is converted and counted too; with an output size
	/// of 0 the call only reports the byte count the output would need.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int WideCharToMultiByte(uint A_0, uint A_1, char* A_2, int A_3, byte* A_4, int A_5, byte* A_6, int* A_7);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.cj* TakeSubstring(ATL.cj* A_0, ATL.cj* A_1, int A_2);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.cj* CopyString(ATL.cj* A_0, char* A_1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.cj* AppendString(ATL.cj* A_0, char* A_1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static extern unsafe bool IsStringEmpty(ATL.cq* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int SetErrorInfo(uint A_0, IErrorInfo* A_1);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Block24Gamma* ConstructBlock24Gamma(Block24Gamma* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.cq* ConstructSimpleString(ATL.cq* A_0, ATL.IAtlStringMgr* A_1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.IAtlStringMgr* AfxGetStringManager();

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.cj* ConstructString(ATL.cj* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroySimpleString(ATL.cq* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.cj* CopyString(ATL.cj* A_0, ATL.cj* A_1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void EmptySimpleString(ATL.cq* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CMFExternalOTCOMNETBridgeDSModule* ConstructBridgeModule(CMFExternalOTCOMNETBridgeDSModule* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyBridgeModule(CMFExternalOTCOMNETBridgeDSModule* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CMFExternalOTCOMNETBridgeDSApp* ConstructBridgeApp(CMFExternalOTCOMNETBridgeDSApp* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyBridgeApp(CMFExternalOTCOMNETBridgeDSApp* A_0);

	/// <summary>
	/// DeleteKeyValuePair calls this before the optional release of 16 bytes.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyKeyValuePair(RegisterServerHelper.KeyValuePair* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyRegistryEntry(ATL.fl* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyRegistryMap(ATL.fm* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyFunctionEntry(fn* A_0);

	/// <summary>
	/// On success an interface pointer is written through A_4 and the caller owns that reference;
	/// on failure the HRESULT is negative.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int CoCreateInstance(_GUID* A_0, IUnknown* A_1, uint A_2, _GUID* A_3, void** A_4);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void AfxOleUnlockApp();

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe AFX_MAINTAIN_STATE2* ConstructMaintainState(AFX_MAINTAIN_STATE2* A_0, AFX_MODULE_STATE* A_1);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe AFX_MODULE_STATE* AfxGetStaticModuleState();

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyMaintainState(AFX_MAINTAIN_STATE2* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void AfxOleLockApp();

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe AFX_MODULE_STATE* AfxGetModuleState();

	/// <summary>
	/// A_2 is the buffer size in characters; the return value is the copied length without the
	/// terminator, and a result equal to A_2 means the path was cut off.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint GetModuleFileNameW(HINSTANCE__* A_0, char* A_1, uint A_2);

	/// <summary>
	/// FreeHeapBlock releases its stored pointer through this overload and then zeroes the slot.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void FreeBlock(void* A_0);

	/// <summary>
	/// Each successful load adds a reference to the module, which one FreeLibrary call must later
	/// drop.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe HINSTANCE__* LoadLibraryExW(char* A_0, void* A_1, uint A_2);

	/// <summary>
	/// A_3 of -1 means the source is null-terminated and the terminator is converted as well; A_5
	/// of 0 only asks for the number of wide characters needed.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int MultiByteToWideChar(uint A_0, uint A_1, byte* A_2, int A_3, char* A_4, int A_5);

	/// <summary>
	/// Returns the first occurrence of A_1 inside A_0, or null when it does not occur.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe char* wcsstr(char* A_0, char* A_1);

	/// <summary>
	/// Used by ReallocateArray only after its byte count has been shown to fit in 32 bits.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* CoTaskMemRealloc(void* A_0, ulong A_1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int RegDeleteValueW(HKEY__* A_0, char* A_1);

	/// <summary>
	/// Returns a Win32 error code directly (0 on success) rather than through GetLastError; a key
	/// written through A_7 must later be closed with RegCloseKey.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int RegCreateKeyExW(HKEY__* A_0, char* A_1, uint A_2, char* A_3, uint A_4, uint A_5, _SECURITY_ATTRIBUTES* A_6, HKEY__** A_7, uint* A_8);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int VarUI4FromStr(char* A_0, uint A_1, uint A_2, uint* A_3);

	/// <summary>
	/// Returns null when the block cannot be allocated; the Allocate*Buffer helpers check for that
	/// and raise E_OUTOFMEMORY through ThrowHResult.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* malloc(ulong A_0);

	/// <summary>
	/// A_5 is a byte count; for string value types it has to include the terminating null
	/// character.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int RegSetValueExW(HKEY__* A_0, char* A_1, uint A_2, uint A_3, byte* A_4, uint A_5);

	/// <summary>
	/// A_1 is the destination capacity in characters including the terminator; the result is an
	/// errno value, 0 on success.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int wcsncpy_s(char* A_0, ulong A_1, char* A_2, ulong A_3);

	/// <summary>
	/// Returns 0 on success and writes the opened key through A_4; that key must be closed with
	/// RegCloseKey.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int RegOpenKeyExW(HKEY__* A_0, char* A_1, uint A_2, uint A_3, HKEY__** A_4);

	/// <summary>
	/// A_3 is an in-out character count for the name buffer; an index past the last subkey gives
	/// ERROR_NO_MORE_ITEMS (259).
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int RegEnumKeyExW(HKEY__* A_0, uint A_1, char* A_2, uint* A_3, uint* A_4, char* A_5, uint* A_6, _FILETIME* A_7);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int RegQueryInfoKeyW(HKEY__* A_0, char* A_1, uint* A_2, uint* A_3, uint* A_4, uint* A_5, uint* A_6, uint* A_7, uint* A_8, uint* A_9, uint* A_10, _FILETIME* A_11);

	/// <summary>
	/// Closes a key from RegOpenKeyExW or RegCreateKeyExW; each opened key needs exactly one close.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int RegCloseKey(HKEY__* A_0);

	/// <summary>
	/// Adds no reference to the module, so the handle it returns must not be passed to FreeLibrary.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe HINSTANCE__* GetModuleHandleW(char* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int RegDeleteKeyW(HKEY__* A_0, char* A_1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe char* CharNextW(char* A_0);

	/// <summary>
	/// Drops one reference added by LoadLibraryW or LoadLibraryExW; the module is unloaded when the
	/// last one goes.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int FreeLibrary(HINSTANCE__* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* AllocateBlock(ulong A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CComObjectRootBase* ConstructObjectRoot(ATL.CComObjectRootBase* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyObjectRoot(ATL.CComObjectRootBase* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyAtlList(ATL.cl* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void RaiseException(uint A_0, uint A_1, uint A_2, ulong* A_3);

	/// <summary>
	/// Must be called by the thread that owns the section, once for each EnterCriticalSection it
	/// made.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void LeaveCriticalSection(_RTL_CRITICAL_SECTION* A_0);

	/// <summary>
	/// Blocks until the calling thread owns the section; a thread that already owns it may enter
	/// again, and each entry needs its own LeaveCriticalSection.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void EnterCriticalSection(_RTL_CRITICAL_SECTION* A_0);

	/// <summary>
	/// Case-insensitive comparison of two null-terminated wide strings; 0 means equal.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int lstrcmpiW(char* A_0, char* A_1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DeleteException(CException* A_0);

	/// <summary>
	/// Used by AllocateArray with a byte count already checked to fit in 32 bits; a block from it
	/// belongs to the COM task allocator and is released with CoTaskMemFree.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* CoTaskMemAlloc(ulong A_0);

	/// <summary>
	/// Releases a block from CoTaskMemAlloc or CoTaskMemRealloc; a null pointer is ignored.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void CoTaskMemFree(void* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __CxxUnregisterExceptionObject(void* A_0, int A_1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxQueryExceptionSize();

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxDetectRethrow(void* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxRegisterExceptionObject(void* A_0, void* A_1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxExceptionFilter(void* A_0, void* A_1, int A_2, void* A_3);

	/// <summary>
	/// DestroySingleLock calls this and ignores its result.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int UnlockSingleLock(CSingleLock* A_0);

	/// <summary>
	/// Name and type may both be small integer ids cast to char*, the Win32 integer-resource form;
	/// FindStringResourceImage passes a string-table block number and type 6, RT_STRING.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe HRSRC__* FindResourceW(HINSTANCE__* A_0, char* A_1, char* A_2);

	/// <summary>
	/// Step between FindResourceW and LockResource: it turns the resource handle into a handle that
	/// LockResource maps to data.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* LoadResource(HINSTANCE__* A_0, HRSRC__* A_1);

	/// <summary>
	/// Byte size of the resource found by FindResourceW, 0 on failure.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint SizeofResource(HINSTANCE__* A_0, HRSRC__* A_1);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CAtlComModule* ConstructAtlComModule(ATL.CAtlComModule* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyAtlComModule(ATL.CAtlComModule* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyVariant2(M_INLINE.CComVariant2* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe boost.none_t* ConstructNone(boost.none_t* A_0, boost.none_t.init_tag A_1);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe M_INLINE.CComVariant2* CopyVariant2(M_INLINE.CComVariant2* A_0, M_INLINE.CComVariant2* A_1);

	/// <summary>
	/// DeleteJsonValue runs this before the optional release of 16 bytes.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyJsonValue(rapidjson.gx* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe rapidjson.gx* ConstructJsonValue(rapidjson.gx* A_0, rapidjson.Type A_1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe HINSTANCE__* LoadLibraryW(char* A_0);

	/// <summary>
	/// Length in bytes, not characters, without the terminator; CopyBstr uses it so that the copy
	/// keeps the exact byte length.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint SysStringByteLen(char* A_0);

	/// <summary>
	/// Allocates a BSTR holding exactly the given number of bytes taken from the source, so
	/// embedded null characters survive; CopyBstr relies on that.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe char* SysAllocStringByteLen(byte* A_0, uint A_1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int QueryActCtxW(uint A_0, void* A_1, void* A_2, uint A_3, void* A_4, ulong A_5, ulong* A_6);

	/// <summary>
	/// IsolationAwareFindActCtxSectionStringW forwards all five arguments here unchanged.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int FindActCtxSectionStringW(uint A_0, _GUID* A_1, uint A_2, char* A_3, tagACTCTX_SECTION_KEYED_DATA* A_4);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void OutputDebugStringA(byte* A_0);

	/// <summary>
	/// The flags in A_0 decide whether a module reference is added; when one is, it has to be
	/// dropped with FreeLibrary.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetModuleHandleExW(uint A_0, char* A_1, HINSTANCE__** A_2);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void SetLastError(uint A_0);

	/// <summary>
	/// Copies A_2 bytes and stays correct when source and destination overlap; it returns the
	/// destination.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* memmove(void* A_0, void* A_1, ulong A_2);

	/// <summary>
	/// Returns INVALID_HANDLE_VALUE on failure rather than null; a handle from it is released with
	/// ReleaseActCtx.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* CreateActCtxW(tagACTCTXW* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe MErrorHelper.CErrorHelperFunctionPointers* GetErrorHelperFunctionPointers();

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe MErrorHelper.CErrorHelperFunctionPointers* ConstructErrorHelperFunctionPointers(MErrorHelper.CErrorHelperFunctionPointers* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CMErrorHelper* GetErrorHelperModule();

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CMErrorHelper* ConstructErrorHelper(CMErrorHelper* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyErrorHelper(CMErrorHelper* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ErrorHelper_new_handler_obj* ConstructNewHandler(ErrorHelper_new_handler_obj* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyNewHandler(ErrorHelper_new_handler_obj* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CMFCCOMDLLAppImpl* GetComDllApp();

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyAtlHolder(ATL.jo* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static extern unsafe bool IsErrorSourceValid(cp* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe cp* ConstructErrorSource(cp* A_0, int A_1);

	/// <summary>
	/// DestroyStdContainerWrapper calls this on its std.ha* argument reinterpreted as std.gz*.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyStdContainer(std.gz* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int CreateDialog(CDialog* A_0, char* A_1, CWnd* A_2);

	/// <summary>
	/// Ends the whole process and never returns to the caller.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void ExitProcess(uint A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe _EXCEPTION_POINTERS* GetExceptionPointers(CSEH_ExceptionBase* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyContextActivator(CContextActivator* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CDLLActCtx* GetDllActivationContext(CMErrorHelper* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CContextActivator* ConstructContextActivator(CContextActivator* A_0, CDLLActCtx* A_1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* DecodeHandle(void* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* EncodeHandle(void* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CSingleLock* ConstructSingleLock(CSingleLock* A_0, CSyncObject* A_1, int A_2);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CSyncObject* ConstructSyncObject(CSyncObject* A_0, char* A_1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroySyncObject(CSyncObject* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int InitializeCriticalSectionAndSpinCount(_RTL_CRITICAL_SECTION* A_0, uint A_1);

	/// <summary>
	/// OnCreate returns its result truncated to int.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe long DefaultHandler(CWnd* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyEdit(CEdit* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int MessageBoxW(HWND__* A_0, char* A_1, char* A_2, uint A_3);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ReportError(int A_0, byte* A_1, int A_2, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool A_3, cp* A_4, int* A_5);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyTranslatorCaller(Cset_se_translator_caller* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Cset_se_translator_caller* ConstructTranslatorCaller(Cset_se_translator_caller* A_0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool A_1);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyErrorSource(cp* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe cp* InitializeErrorSource(cp* A_0, int A_1);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe IGetMotiveErrorInfo* GetErrorInfoInterface(cp* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetTextExtentPoint32W(HDC__* A_0, char* A_1, int A_2, tagSIZE* A_3);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetClientRect(HWND__* A_0, tagRECT* A_1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int OpenClipboard(HWND__* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int IsWindowVisible(HWND__* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetWindowRect(HWND__* A_0, tagRECT* A_1);

	/// <summary>
	/// Pairs with GetDC: every DC obtained for a window is handed back here with the same window
	/// handle.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ReleaseDC(HWND__* A_0, HDC__* A_1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CGdiObject* GdiObjectFromHandle(void* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe long SendMessageW(HWND__* A_0, uint A_1, ulong A_2, long A_3);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CDC* DcFromHandle(HDC__* A_0);

	/// <summary>
	/// The device context it returns must be given back through ReleaseDC.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe HDC__* GetDC(HWND__* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyStatic(CStatic* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CWnd* ConstructWindow(CWnd* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyWindowObject(CWnd* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyButton(CButton* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int EnableWindow(HWND__* A_0, int A_1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ShowScrollBar(HWND__* A_0, int A_1, int A_2);

	/// <summary>
	/// Compares two BSTRs under a locale id and flags; the result is a VARCMP value, where 1 means
	/// equal, which BstrEquals tests for.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int VarBstrCmp(char* A_0, char* A_1, uint A_2, uint A_3);

	/// <summary>
	/// wcsrchr forwards to this; it gives the last occurrence of a character in a null-terminated
	/// wide string.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe char* FindLastChar(char* A_0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] char A_1);

	/// <summary>
	/// wcschr forwards to this for the first occurrence.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe char* FindChar(char* A_0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] char A_1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint FormatMessageW(uint A_0, void* A_1, uint A_2, uint A_3, char* A_4, uint A_5, byte** A_6);

	/// <summary>
	/// Writes a newly allocated BSTR holding A_0 followed by A_1 through A_2; the caller owns it
	/// and frees it with SysFreeString.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int VarBstrCat(char* A_0, char* A_1, char** A_2);

	/// <summary>
	/// Character count of a BSTR, read from its length prefix; a null BSTR gives 0.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint SysStringLen(char* A_0);

	/// <summary>
	/// Returns a pointer to the data behind a handle from LoadResource.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* LockResource(void* A_0);

	/// <summary>
	/// A_1 is a character count; with a null source a string of that length is allocated but its
	/// contents are left unset.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe char* SysAllocStringLen(char* A_0, uint A_1);

	/// <summary>
	/// A_5 is in-out: the buffer size in bytes on entry and the bytes written or needed on return.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int RegQueryValueExW(HKEY__* A_0, char* A_1, uint* A_2, uint* A_3, byte* A_4, uint* A_5);

	/// <summary>
	/// IsolationAwareReleaseActCtx forwards its handle here.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ReleaseActCtx(void* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void SetColumnMappingName(CMF_ObjectTypeColumnMapping* A_0, char* A_1);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetColumnMappingId(CMF_ObjectTypeColumnMapping* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ushort GetColumnMappingType(CMF_ObjectTypeColumnMapping* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetColumnMappingIndex(CMF_ObjectTypeColumnMapping* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static extern unsafe bool IsColumnMappingKey(CMF_ObjectTypeColumnMapping* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static extern unsafe bool IsColumnMappingSet(CMF_ObjectTypeColumnMapping* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyColumnMappingList(ck* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CMF_TypedValue* GetTypedValue(CMF_PropertyValue* A_0);

	/// <summary>
	/// MapPropertyValuesToColumns uses this value as the key into its dictionary of column values.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetPropertyDef(CMF_PropertyValue* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static extern unsafe bool IsPropertyValueEmpty(CMF_PropertyValue* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static extern unsafe bool HasPropertyValue(CMF_PropertyValue* A_0);

	/// <summary>
	/// MapPropertyValuesToColumns calls this again before each further pass rather than caching it.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint GetPropertyValueCount(CMF_PropertyValueArray* A_0);

	/// <summary>
	/// MapPropertyValuesToColumns asks for indexes from 0 to GetPropertyValueCount minus 1.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CMF_PropertyValue* GetPropertyValueAt(CMF_PropertyValueArray* A_0, uint A_1);

	/// <summary>
	/// Returns the wide character buffer of a CMF_String; ToManagedString copies it into a managed
	/// string.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe char* GetStringValue(CMF_String* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ReserveBlock24Alpha(Block24Alpha* A_0, ulong A_1);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void AppendBstr(Block24Alpha* A_0, ATL.CComBSTR* A_1);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ulong GetBlock24AlphaSize(Block24Alpha* A_0);

	/// <summary>
	/// DestroyBstrList calls this on the list reinterpreted as Block24Alpha.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyBlock24Alpha(Block24Alpha* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CComBSTR* GetBstrListData(jz* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe jz* ConstructBstrList(jz* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CMF_ObjectTypeColumnMapping* GetColumnMappingData(Block24Beta* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ulong GetColumnMappingCount(Block24Beta* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void AppendColumnMapping(Block24Beta* A_0, CMF_ObjectTypeColumnMapping* A_1);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CMF_ObjectTypeColumnMapping* GetColumnMapping(ck* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ck* ConstructColumnMappingList(ck* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetTypedValueAsVariant(CMF_TypedValue* A_0, CMComVariant* A_1);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyComVariant(CMComVariant* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CMComVariant* ConstructComVariant(CMComVariant* A_0);

	/// <summary>
	/// Sets the variant's type to VT_EMPTY without freeing anything, so it is meant for storage
	/// that holds no data yet.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void VariantInit(tagVARIANT* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int FormatInt64(long A_0, byte* A_1, int A_2);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CMF_ObjectTypeColumnMapping* ConstructColumnMapping(CMF_ObjectTypeColumnMapping* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyColumnMapping(CMF_ObjectTypeColumnMapping* A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.cj* GetAppSetting(CMFExternalOTCOMNETBridgeDSApp* A_0, ATL.cj* A_1);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CMFExternalOTCOMNETBridgeDSApp* GetApp();

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern int AfxIsModuleDll();

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int InternalDllMain(HINSTANCE__* A_0, uint A_1, void* A_2);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe HINSTANCE__* AfxGetInstanceHandleHelper();

	/// <summary>
	/// ConstructPostRawDllMain calls this with reason 1 (DLL_PROCESS_ATTACH) and
	/// DestroyPostRawDllMain with reason 0 (DLL_PROCESS_DETACH), both with null instance and
	/// reserved pointers.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int RawDllMain(HINSTANCE__* A_0, uint A_1, void* A_2);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* _getFiberPtrId();

	/// <summary>
	/// DomainExitCallback calls this only when foi is set, and then marks native startup as
	/// uninitialized.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void _cexit();

	/// <summary>
	/// Suspends the calling thread for A_0 milliseconds.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void Sleep(uint A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void abort();

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void __security_init_cookie();

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* A_0);

	[System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void terminate();

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static extern bool _Init_thread_wait(uint A_0);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_notify();

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_unlock();

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_lock();

	/// <summary>
	/// KERNEL32 DecodePointer reverses EncodePointer within the same process; the exit-list
	/// pointers stored by _initatexit_m and _initatexit_app_domain need it before use.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[System.Security.SecurityCritical]
	[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* DecodePointer(void* _Ptr);

	/// <summary>
	/// KERNEL32 EncodePointer scrambles a pointer with a per-process value; the exit-list pointers
	/// are kept only in this form.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[System.Security.SecurityCritical]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
	public static extern unsafe void* EncodePointer(void* _Ptr);

	/// <summary>
	/// Destroys the object in place and releases its 104 bytes only when bit 0 of A_0 is set: with
	/// A_0 = 1 both happen, and with A_0 = 0 the storage stays with the caller. The original
	/// address is returned in both cases and must not be dereferenced after a release.
	/// </summary>
	internal static unsafe void* DeleteDataSourceInfo(CDataSourceInfo* p, uint A_0)
	{
		DestroyDataSourceInfo(p);
		if ((A_0 & 1u) != 0)
		{
			delete(p, 104uL);
		}
		return p;
	}

	/// <summary>
	/// Same two-step pattern with a 48-byte object: DestroyExternalDataSource always runs, the
	/// release only when A_0 &amp; 1 is nonzero; A_0 = 3 releases, A_0 = 2 does not.
	/// </summary>
	internal static unsafe void* DeleteExternalDataSource(CMF_ExternalOTDataSource* p, uint A_0)
	{
		DestroyExternalDataSource(p);
		if ((A_0 & 1u) != 0)
		{
			delete(p, 48uL);
		}
		return p;
	}

	/// <summary>
	/// Returns 0 when the critical section is set up and an HRESULT built from GetLastError when it
	/// is not, so callers test the number instead of catching an exception; p is used directly as
	/// the _RTL_CRITICAL_SECTION, so that structure must sit at its start.
	/// </summary>
	internal static unsafe int InitCriticalSection(ATL.CComCriticalSection* p)
	{
		int s = 0;
		if (InitializeCriticalSectionEx((_RTL_CRITICAL_SECTION*)p, 0u, 0u) == 0)
		{
			uint t = GetLastError();
			// Codes that are 0 or already have the top bit set pass through unchanged; any other
			// code keeps its low 16 bits under the 0x80070000 prefix, so error 8 becomes
			// 0x80070008.
			s = (int)(((int)t <= 0) ? t : ((t & 0xFFFFu) | 0x80070000u));
		}
		return s;
	}

	/// <summary>
	/// Reads the first 8 bytes of the holder as the interface pointer it keeps; no reference is
	/// added, so the caller must not release what it gets back.
	/// </summary>
	internal static unsafe IErrorInfo* GetErrorInfoPointer(ATL.dm* p)
	{
		return (IErrorInfo*)*(long*)p;
	}

	/// <summary>
	/// Returns the address of the holder's pointer slot for use as an out-parameter; anything
	/// already stored there is overwritten without being released.
	/// </summary>
	internal static unsafe IErrorInfo** GetErrorInfoAddress(ATL.dm* p)
	{
		return (IErrorInfo**)p;
	}

	/// <summary>
	/// Zeroes the pointer slot so the holder starts empty, and returns p for chaining like the
	/// other construct helpers.
	/// </summary>
	internal static unsafe ATL.dn* InitializeErrorInfoHolder(ATL.dn* p)
	{
		*(long*)p = 0L;
		return p;
	}

	/// <summary>
	/// Does nothing; the memory it is given stays owned by whoever supplied it.
	/// </summary>
	internal static unsafe void delete(void* A_0, void* A_1)
	{
	}

	/// <summary>
	/// Reads the BSTR pointer kept in the first 8 bytes; ownership stays with the wrapper, so the
	/// caller must not free the result.
	/// </summary>
	internal static unsafe char* GetBstr(ATL.CComBSTR* p)
	{
		return (char*)*(long*)p;
	}

	/// <summary>
	/// Runs DestroyString and then releases the 8-byte object itself only when bit 0 of A_0 is set;
	/// the address comes back either way.
	/// </summary>
	internal static unsafe void* DeleteString(ATL.cj* p, uint A_0)
	{
		DestroyString(p);
		if ((A_0 & 1u) != 0)
		{
			delete(p, 8uL);
		}
		return p;
	}

	/// <summary>
	/// Performs no work and reports 0.
	/// </summary>
	internal static int _AfxInitManaged()
	{
		return 0;
	}

	/// <summary>
	/// Returns its argument unchanged; only the static type seen by the caller changes.
	/// </summary>
	internal static unsafe IUnknown* AsUnknown(IUnknown* p)
	{
		return p;
	}

	/// <summary>
	/// Empty body; the critical section is left exactly as it was.
	/// </summary>
	internal static unsafe void TermCriticalSection(ATL.CComCriticalSection* p)
	{
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool StringLessThan(ATL.cj* str1, ATL.cj* str2)
	{
		return CompareAtlString(str1, GetStringText((ATL.cq*)str2)) < 0;
	}

	/// <summary>
	/// Sets the BSTR slot to null, the empty state the other BSTR helpers here expect; DestroyBstr
	/// or EmptyBstr on it then frees nothing.
	/// </summary>
	internal static unsafe ATL.CComBSTR* ConstructBstr(ATL.CComBSTR* p)
	{
		*(long*)p = 0L;
		return p;
	}

	/// <summary>
	/// Returns VariantClear's HRESULT; a negative value means the variant was not cleared.
	/// </summary>
	internal static unsafe int ClearVariant(ATL.CComVariant* p)
	{
		return VariantClear((tagVARIANT*)p);
	}

	/// <summary>
	/// Same clearing as ClearVariant, but the HRESULT is dropped, so the caller never sees a
	/// failure.
	/// </summary>
	internal static unsafe void DestroyVariant(ATL.CComVariant* p)
	{
		VariantClear((tagVARIANT*)p);
	}

	/// <summary>
	/// Takes the BSTR from src without copying it and nulls src's slot, so exactly one wrapper owns
	/// the string and destroying src afterwards frees nothing. p's earlier content is not freed, so
	/// p must be storage holding no string.
	/// </summary>
	internal static unsafe ATL.CComBSTR* MoveConstructBstr(ATL.CComBSTR* p, ATL.CComBSTR* src)
	{
		*(long*)p = *(long*)src;
		*(long*)src = 0L;
		return p;
	}

	/// <summary>
	/// Frees the held BSTR but leaves the pointer in the slot, so the wrapper must not be used
	/// again; EmptyBstr also nulls the slot.
	/// </summary>
	internal static unsafe void DestroyBstr(ATL.CComBSTR* p)
	{
		SysFreeString(*(char**)p);
	}

	/// <summary>
	/// Turns an HRESULT into an MFC exception: E_OUTOFMEMORY (0x8007000E) goes to
	/// AfxThrowMemoryException, and every other value, success codes included, goes to
	/// AfxThrowOleException.
	/// </summary>
	internal static void ThrowHResult(int hr)
	{
		if (hr == -2147024882)
		{
			AfxThrowMemoryException();
		}
		AfxThrowOleException(hr);
	}

	/// <summary>
	/// Copies the whole error object by treating both pointers as Block16Alpha, then returns the
	/// destination for chaining.
	/// </summary>
	internal static unsafe CManagedError* CopyManagedError(CManagedError* p, CManagedError* A_0)
	{
		CopyBlock16Alpha((Block16Alpha*)p, (Block16Alpha*)A_0);
		return p;
	}

	/// <summary>
	/// Reinterprets the queue as std.er* and destroys it through DestroyErrorList.
	/// </summary>
	internal static unsafe void DestroyErrorQueue(std.eq* p)
	{
		DestroyErrorList((std.er*)p);
	}

	/// <summary>
	/// Runs guy on the exception object and releases its 72 bytes only when bit 0 of A_0 is set;
	/// the address is returned either way.
	/// </summary>
	internal static unsafe void* DeleteManagedException(CManagedError.CManagedException* p, uint A_0)
	{
		guy(p);
		if ((A_0 & 1u) != 0)
		{
			delete(p, 72uL);
		}
		return p;
	}

	/// <summary>
	/// Runs guw on the line record and releases its 40 bytes only when bit 0 of A_0 is set; A_0 = 0
	/// leaves the storage with the caller.
	/// </summary>
	internal static unsafe void* DeleteErrorLineData(CManagedError.CManagedException.CErrorLineData* p, uint A_0)
	{
		guw(p);
		if ((A_0 & 1u) != 0)
		{
			delete(p, 40uL);
		}
		return p;
	}

	/// <summary>
	/// Reads the wide character pointer stored in the first 8 bytes; the caller gets a borrowed
	/// pointer.
	/// </summary>
	internal static unsafe char* GetStringPointer(ATL.cr* p)
	{
		return (char*)*(long*)p;
	}

	/// <summary>
	/// Sets the first two bytes, the variant's type field, to 0 (VT_EMPTY) so hkf starts from an
	/// empty variant rather than whatever the storage held, then lets hkf fill it from lpszSrc.
	/// </summary>
	internal static unsafe ATL.CComVariant* ConstructVariantFromString(ATL.CComVariant* p, char* lpszSrc)
	{
		*(short*)p = 0;
		hkf(p, lpszSrc);
		return p;
	}

	/// <summary>
	/// Reads the first 8 bytes as an ATL.fe* pointer; the three ATL.fd helpers all view this one
	/// slot.
	/// </summary>
	internal static unsafe ATL.fe* GetErrorInfoReaderTarget(ATL.fd* p)
	{
		return (ATL.fe*)*(long*)p;
	}

	/// <summary>
	/// Address of the same slot, for out-parameter use; an interface already stored there is
	/// overwritten without a release.
	/// </summary>
	internal static unsafe IGetMotiveErrorInfo** GetErrorInfoReaderAddress(ATL.fd* p)
	{
		return (IGetMotiveErrorInfo**)p;
	}

	/// <summary>
	/// Same 8-byte slot read as an interface pointer; no reference is added.
	/// </summary>
	internal static unsafe IGetMotiveErrorInfo* GetErrorInfoReader(ATL.fd* p)
	{
		return (IGetMotiveErrorInfo*)*(long*)p;
	}

	/// <summary>
	/// Zeroes the 8-byte slot so the pointer starts null, and returns p.
	/// </summary>
	internal static unsafe ATL.fb* ConstructComPtr(ATL.fb* p)
	{
		*(long*)p = 0L;
		return p;
	}

	/// <summary>
	/// Reads the first 8 bytes as an ATL.ff* pointer; the three ATL.eu helpers share this slot.
	/// </summary>
	internal static unsafe ATL.ff* GetErrorInfoWriterTarget(ATL.eu* p)
	{
		return (ATL.ff*)*(long*)p;
	}

	/// <summary>
	/// Address of the slot for out-parameters; whatever it holds is overwritten without a release.
	/// </summary>
	internal static unsafe ISetMotiveErrorInfo** GetErrorInfoWriterAddress(ATL.eu* p)
	{
		return (ISetMotiveErrorInfo**)p;
	}

	/// <summary>
	/// Same slot read as an interface pointer, without adding a reference.
	/// </summary>
	internal static unsafe ISetMotiveErrorInfo* GetErrorInfoWriter(ATL.eu* p)
	{
		return (ISetMotiveErrorInfo*)*(long*)p;
	}

	/// <summary>
	/// Reads the ATL.dm slot as ATL.fg*, the same 8 bytes that GetErrorInfoPointer reads as
	/// IErrorInfo*.
	/// </summary>
	internal static unsafe ATL.fg* GetErrorInfoTarget(ATL.dm* p)
	{
		return (ATL.fg*)*(long*)p;
	}

	/// <summary>
	/// Frees the BSTR held in the wrapper, then releases the 8-byte wrapper only when bit 0 of A_0
	/// is set.
	/// </summary>
	internal static unsafe void* DeleteBstr(ATL.CComBSTR* p, uint A_0)
	{
		SysFreeString(*(char**)p);
		if ((A_0 & 1u) != 0)
		{
			delete(p, 8uL);
		}
		return p;
	}

	/// <summary>
	/// Converts the thread's last Win32 error to an HRESULT with the HResultFromWin32 rule and
	/// raises it through ThrowHResult; error 14 becomes 0x8007000E, so the memory exception is
	/// chosen, while error 0 stays 0 and reaches AfxThrowOleException.
	/// </summary>
	internal static void ThrowLastError()
	{
		uint lastError = GetLastError();
		uint hr = (((int)lastError <= 0) ? lastError : ((lastError & 0xFFFFu) | 0x80070000u));
		ThrowHResult((int)hr);
	}

	/// <summary>
	/// Hands the BSTR to the caller and leaves the wrapper null; the caller now owns the string and
	/// must free it with SysFreeString.
	/// </summary>
	internal static unsafe char* DetachBstr(ATL.CComBSTR* p)
	{
		long s = *(long*)p;
		*(long*)p = 0L;
		return (char*)s;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool StringNotEqual(ATL.cj* str1, char* psz2)
	{
		int result = (CompareAtlString(str1, psz2) != 0 ? 1 : 0);
		return (byte)result != 0;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsBstrNull(ATL.CComBSTR* p, void* A_0)
	{
		return *(long*)p == 0L;
	}

	/// <summary>
	/// Returns the slot's address for out-parameters; a BSTR already there is overwritten without
	/// being freed, so the wrapper should be emptied first.
	/// </summary>
	internal static unsafe char** GetBstrAddress(ATL.CComBSTR* p)
	{
		return (char**)p;
	}

	/// <summary>
	/// Reads the byte pointer stored in the first 8 bytes; ownership stays with the holder.
	/// </summary>
	internal static unsafe byte* GetByteBuffer(ATL.fh* p)
	{
		return (byte*)*(long*)p;
	}

	/// <summary>
	/// Returns the fixed value 3 whatever the state.
	/// </summary>
	internal static uint GetDefaultOptions()
	{
		return 3u;
	}

	/// <summary>
	/// Zeroes the 8-byte slot so the pointer starts null, and returns p.
	/// </summary>
	internal static unsafe ATL.et* ConstructEmptyPointer(ATL.et* p)
	{
		*(long*)p = 0L;
		return p;
	}

	/// <summary>
	/// Runs ien on p viewed as ATL.CAtlModule and returns p.
	/// </summary>
	internal static unsafe ATL.fk* ConstructAtlModule(ATL.fk* p)
	{
		ien((ATL.CAtlModule*)p);
		return p;
	}

	/// <summary>
	/// Destroys the pair and releases its 16 bytes only when bit 0 of A_0 is set.
	/// </summary>
	internal static unsafe void* DeleteKeyValuePair(RegisterServerHelper.KeyValuePair* p, uint A_0)
	{
		DestroyKeyValuePair(p);
		if ((A_0 & 1u) != 0)
		{
			delete(p, 16uL);
		}
		return p;
	}

	/// <summary>
	/// Ignores p and always returns 5000.
	/// </summary>
	internal static unsafe uint GetDefaultTimeout(CWinApp* p)
	{
		return 5000u;
	}

	/// <summary>
	/// Ignores p and always returns null.
	/// </summary>
	internal static unsafe void* GetDefaultPointer(CWinApp* p)
	{
		return null;
	}

	/// <summary>
	/// Ignores p and always returns 0.
	/// </summary>
	internal static unsafe uint GetDefaultValue(CWinApp* p)
	{
		return 0u;
	}

	/// <summary>
	/// Empty; nothing is written to dc.
	/// </summary>
	internal static unsafe void Dump(CObject* p, CDumpContext* dc)
	{
	}

	/// <summary>
	/// Empty; p is not checked.
	/// </summary>
	internal static unsafe void AssertValid(CObject* p)
	{
	}

	/// <summary>
	/// Empty; nothing is read from or written to ar.
	/// </summary>
	internal static unsafe void Serialize(CObject* p, CArchive* ar)
	{
	}

	/// <summary>
	/// Always answers E_NOTIMPL (0x80004001) and never writes A_1, so callers must not read the
	/// out-pointer after this call.
	/// </summary>
	internal static unsafe int QueryInterface(ATL.CRegObject* p, _GUID* A_0, void** A_1)
	{
		return -2147467263;
	}

	/// <summary>
	/// Returns 1 on every call; no count is kept, so the object's lifetime does not depend on
	/// AddRef and Release.
	/// </summary>
	internal static unsafe uint AddRef(ATL.CRegObject* p)
	{
		return 1u;
	}

	/// <summary>
	/// Returns 0 on every call and frees nothing.
	/// </summary>
	internal static unsafe uint Release(ATL.CRegObject* p)
	{
		return 0u;
	}

	/// <summary>
	/// Runs ich on the key object.
	/// </summary>
	internal static unsafe void DestroyRegistryKey(ATL.ga* p)
	{
		ich(p);
	}

	/// <summary>
	/// Releases the stored block and then zeroes the slot, so it no longer refers to the released
	/// memory.
	/// </summary>
	internal static unsafe void FreeHeapBlock(ATL.gd* p)
	{
		FreeBlock(*(void**)p);
		*(long*)p = 0L;
	}

	/// <summary>
	/// Empty; neither argument is read.
	/// </summary>
	internal static unsafe void IgnoreString(void* A_0, char** A_1)
	{
	}

	/// <summary>
	/// Frees the buffer with free but leaves the pointer in place, so the holder must not free or
	/// use it again.
	/// </summary>
	internal static unsafe void FreeCharBuffer(ATL.ge* p)
	{
		free(*(void**)p);
	}

	/// <summary>
	/// Allocates nBytes with malloc and stores the result in the holder's first 8 bytes; a null
	/// result raises E_OUTOFMEMORY through ThrowHResult, which picks AfxThrowMemoryException. A
	/// buffer the holder already had is not freed first.
	/// </summary>
	internal static unsafe void AllocateCharBuffer(ATL.ge* p, ulong nBytes)
	{
		char* s = (char*)malloc(nBytes);
		if (s == null)
		{
			ThrowHResult(-2147024882);
		}
		*(char**)p = s;
	}

	/// <summary>
	/// Applies the HResultFromWin32 rule to GetLastError; a last error of 0 gives 0 (S_OK).
	/// </summary>
	internal static int GetLastHResult()
	{
		uint p = GetLastError();
		uint s = (((int)p <= 0) ? p : ((p & 0xFFFFu) | 0x80070000u));
		return (int)s;
	}

	/// <summary>
	/// Multiplies in 64 bits so the product cannot wrap, and returns null without allocating when
	/// it exceeds 4294967295; 65536 × 65536 = 4294967296 gives null, while 1000 × 24 = 24000 bytes
	/// go to CoTaskMemAlloc.
	/// </summary>
	internal static unsafe void* AllocateArray(uint nCount, uint nSize)
	{
		ulong p = (ulong)nCount * (ulong)nSize;
		uint s;
		if (p <= 4294967295u)
		{
			s = (uint)p;
		}
		else
		{
			return null;
		}
		return CoTaskMemAlloc(s);
	}

	/// <summary>
	/// Same 64-bit size check as AllocateArray; when the product is too large it returns null
	/// without touching pvMemory, so the old block stays valid and still belongs to the caller.
	/// </summary>
	internal static unsafe void* ReallocateArray(void* pvMemory, uint nCount, uint nSize)
	{
		ulong p = (ulong)nCount * (ulong)nSize;
		uint s;
		if (p <= 4294967295u)
		{
			s = (uint)p;
		}
		else
		{
			return null;
		}
		return CoTaskMemRealloc(pvMemory, s);
	}

	/// <summary>
	/// Frees the wide buffer with free and leaves the pointer in place, so it must not be freed or
	/// used again.
	/// </summary>
	internal static unsafe void FreeWideBuffer(ATL.gi* p)
	{
		free(*(void**)p);
	}

	/// <summary>
	/// Same allocation as AllocateCharBuffer for a wide buffer: malloc nBytes, raise E_OUTOFMEMORY
	/// on null, otherwise store the pointer without freeing any earlier one.
	/// </summary>
	internal static unsafe void AllocateWideBuffer(ATL.gi* p, ulong nBytes)
	{
		char* s = (char*)malloc(nBytes);
		if (s == null)
		{
			ThrowHResult(-2147024882);
		}
		*(char**)p = s;
	}

	/// <summary>
	/// Frees the byte buffer with free and leaves the stale pointer in the slot.
	/// </summary>
	internal static unsafe void FreeByteBuffer(ATL.gk* p)
	{
		free(*(void**)p);
	}

	/// <summary>
	/// Allocates nBytes with malloc for a byte buffer, raising E_OUTOFMEMORY through ThrowHResult
	/// when none is available; nBytes is a byte count, not an element count.
	/// </summary>
	internal static unsafe void AllocateByteBuffer(ATL.gk* p, ulong nBytes)
	{
		byte* s = (byte*)malloc(nBytes);
		if (s == null)
		{
			ThrowHResult(-2147024882);
		}
		*(byte**)p = s;
	}

	/// <summary>
	/// Returns tLeft × tRight, or raises 0x80070216 (arithmetic overflow) through ThrowHResult when
	/// the product would not fit in 64 bits. tLeft = 0 is answered directly, which also keeps the
	/// division from dividing by zero. For tLeft = tRight = 2^32, MaxValue / 2^32 = 2^32 − 1 is
	/// less than tRight, so it raises.
	/// </summary>
	internal static ulong MultiplyChecked(ulong tLeft, ulong tRight)
	{
		ulong s = default(ulong);
		if (tLeft == 0)
		{
			s = 0uL;
		}
		else if (ulong.MaxValue / tLeft >= tRight)
		{
			s = tLeft * tRight;
		}
		else
		{
			ThrowHResult(-2147024362);
		}
		return s;
	}

	/// <summary>
	/// Value of one hexadecimal digit, or 0 for any other character, so a bad digit cannot be told
	/// apart from '0'. offset = ch − 48 picks the range: 0–9 for '0'–'9', 17–22 for 'A'–'F' (ch −
	/// 55), 49–54 for 'a'–'f' (ch − 87). 'C' is 67, offset 19, result 12.
	/// </summary>
	internal static byte HexDigitValue([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] char ch)
	{
		int offset = ch - 48;
		if (offset >= 0 && offset <= 9)
		{
			return (byte)offset;
		}
		if (offset >= 17 && offset <= 22)
		{
			return (byte)(ch - 55);
		}
		if (offset >= 49 && offset <= 54)
		{
			return (byte)(ch - 87);
		}
		return 0;
	}

	/// <summary>
	/// Win32 error code to HRESULT: a value that is 0 or has the top bit set (≤ 0 as int) is
	/// returned as it is, and any other keeps its low 16 bits under 0x80070000. Error 5 becomes
	/// 0x80070005; 0 stays 0.
	/// </summary>
	internal static int HResultFromWin32(uint nError)
	{
		uint num = (((int)nError <= 0) ? nError : ((nError & 0xFFFFu) | 0x80070000u));
		return (int)num;
	}

	/// <summary>
	/// Empty; the module structure is left as it is.
	/// </summary>
	internal static unsafe void TermAtlModule(ATL._ATL_MODULE70* p)
	{
	}

	/// <summary>
	/// Unlocks through UnlockSingleLock and ignores whether that succeeded.
	/// </summary>
	internal static unsafe void DestroySingleLock(CSingleLock* p)
	{
		UnlockSingleLock(p);
	}

	/// <summary>
	/// Passes its arguments unchanged to FindActCtxSectionStringW and returns its result.
	/// </summary>
	internal static unsafe int IsolationAwareFindActCtxSectionStringW(uint dwFlags, _GUID* lpExtensionGuid, uint ulSectionId, char* lpStringToFind, tagACTCTX_SECTION_KEYED_DATA* ReturnedData)
	{
		return FindActCtxSectionStringW(dwFlags, lpExtensionGuid, ulSectionId, lpStringToFind, ReturnedData);
	}

	/// <summary>
	/// Returns a new BSTR with the same bytes as the held one, or null when none is held; the copy
	/// goes by byte length, so odd byte counts and embedded null characters survive. The caller
	/// owns the copy.
	/// </summary>
	internal static unsafe char* CopyBstr(ATL.CComBSTR* p)
	{
		ulong s = (ulong)(*(long*)p);
		if (s == 0)
		{
			return null;
		}
		return SysAllocStringByteLen(*(byte**)p, SysStringByteLen((char*)s));
	}

	/// <summary>
	/// Destroys the value and releases its 16 bytes only when bit 0 of A_0 is set.
	/// </summary>
	internal static unsafe void* DeleteJsonValue(rapidjson.gx* p, uint A_0)
	{
		DestroyJsonValue(p);
		if ((A_0 & 1u) != 0)
		{
			delete(p, 16uL);
		}
		return p;
	}

	/// <summary>
	/// Reads the first 8 bytes as an ATL.jn* pointer; the three ATL.jm helpers share this slot.
	/// </summary>
	internal static unsafe ATL.jn* GetStreamTarget(ATL.jm* p)
	{
		return (ATL.jn*)*(long*)p;
	}

	/// <summary>
	/// Address of the stream slot for out-parameters; a stream already stored there is overwritten
	/// without a release.
	/// </summary>
	internal static unsafe IStream** GetStreamAddress(ATL.jm* p)
	{
		return (IStream**)p;
	}

	/// <summary>
	/// Same slot read as an IStream pointer, without adding a reference.
	/// </summary>
	internal static unsafe IStream* GetStream(ATL.jm* p)
	{
		return (IStream*)*(long*)p;
	}

	/// <summary>
	/// Zeroes the slot so the stream pointer starts null, and returns p.
	/// </summary>
	internal static unsafe ATL.jl* ConstructStreamPtr(ATL.jl* p)
	{
		*(long*)p = 0L;
		return p;
	}

	/// <summary>
	/// Reinterprets the std.ha* as std.gz* and destroys it.
	/// </summary>
	internal static unsafe void DestroyStdContainerWrapper(std.ha* p)
	{
		DestroyStdContainer((std.gz*)p);
	}

	/// <summary>
	/// Turns a numeric template id into the pointer form that the char* overload accepts; only the
	/// low 16 bits survive, so 0x10065 is passed as 0x65.
	/// </summary>
	internal static unsafe int CreateDialog(CDialog* p, uint nIDTemplate, CWnd* pParentWnd)
	{
		return CreateDialog(p, (char*)(ushort)nIDTemplate, pParentWnd);
	}

	/// <summary>
	/// Returns 1 with no other effect; A_1 is not written.
	/// </summary>
	internal static unsafe int Unlock(CSyncObject* p, int A_0, int* A_1)
	{
		return 1;
	}

	/// <summary>
	/// Hands the message to DefaultHandler and truncates its 64-bit result to int; lpCreateStruct
	/// is not read.
	/// </summary>
	internal static unsafe int OnCreate(CWnd* p, tagCREATESTRUCTW* lpCreateStruct)
	{
		return (int)DefaultHandler(p);
	}

	/// <summary>
	/// Forwards to MessageBoxW and returns the id of the button chosen, or 0 when the box could not
	/// be shown.
	/// </summary>
	internal static unsafe int MessageBox(HWND__* hWnd, char* lpText, char* lpCaption, uint uType)
	{
		return MessageBoxW(hWnd, lpText, lpCaption, uType);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool BstrNotEqual(ATL.CComBSTR* p, char* pszSrc)
	{
		return (byte)(!IsBstrNull(p, pszSrc) ? 1u : 0u) != 0;
	}

	/// <summary>
	/// Frees the held BSTR and nulls the slot, so calling it again or freeing later passes null.
	/// </summary>
	internal static unsafe void EmptyBstr(ATL.CComBSTR* p)
	{
		SysFreeString(*(char**)p);
		*(long*)p = 0L;
	}

	/// <summary>
	/// Does nothing.
	/// </summary>
	internal static void NoOperation()
	{
	}

	/// <summary>
	/// Reinterprets the rectangle object as a Win32 tagRECT at the same address.
	/// </summary>
	internal static unsafe tagRECT* AsRect(CRect* p)
	{
		return (tagRECT*)p;
	}

	/// <summary>
	/// Forwards to SendMessageW and returns the value the window procedure produced.
	/// </summary>
	internal static unsafe long SendMessage(HWND__* hWnd, uint Msg, ulong wParam, long lParam)
	{
		return SendMessageW(hWnd, Msg, wParam, lParam);
	}

	/// <summary>
	/// Empty; pDX is not read.
	/// </summary>
	internal static unsafe void DoDataExchange(CWnd* p, CDataExchange* pDX)
	{
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool BstrEquals(ATL.CComBSTR* p, ATL.CComBSTR* bstrSrc)
	{
		return (byte)((VarBstrCmp(*(char**)p, *(char**)bstrSrc, 1024u, 0u) == 1) ? 1u : 0u) != 0;
	}

	/// <summary>
	/// Forwards to FindLastChar: the last occurrence of _C in _String, or null when there is none.
	/// </summary>
	internal static unsafe char* wcsrchr(char* _String, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] char _C)
	{
		return FindLastChar(_String, _C);
	}

	/// <summary>
	/// Forwards to FindChar: the first occurrence of _C in _String, or null when there is none.
	/// </summary>
	internal static unsafe char* wcschr(char* _String, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] char _C)
	{
		return FindChar(_String, _C);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool BstrNotEqual(ATL.CComBSTR* p, int nNull)
	{
		return ((*(long*)p == 0L) ? 1u : 0u) == 0;
	}

	/// <summary>
	/// Passes its arguments straight to FormatMessageW and returns the character count it reports,
	/// 0 on failure.
	/// </summary>
	internal static unsafe uint FormatMessage(uint dwFlags, void* lpSource, uint dwMessageId, uint dwLanguageId, char* lpBuffer, uint nSize, byte** Arguments)
	{
		return FormatMessageW(dwFlags, lpSource, dwMessageId, dwLanguageId, lpBuffer, nSize, Arguments);
	}

	/// <summary>
	/// Takes ownership of src's BSTR: when the slots hold different pointers, p's string is freed,
	/// p takes src's pointer and src is nulled. p = A with src = B ends with A freed, p = B, src =
	/// null. When both already hold the same pointer nothing changes, so that string is not freed
	/// while p still refers to it.
	/// </summary>
	internal static unsafe ATL.CComBSTR* MoveAssignBstr(ATL.CComBSTR* p, ATL.CComBSTR* src)
	{
		ulong current = (ulong)(*(long*)p);
		if ((long)current != *(long*)src)
		{
			SysFreeString((char*)current);
			*(long*)p = *(long*)src;
			*(long*)src = 0L;
		}
		return p;
	}

	/// <summary>
	/// Hands the assignment to iww with src's raw BSTR and raises any negative HRESULT through
	/// ThrowHResult; on success it returns p.
	/// </summary>
	internal static unsafe ATL.CComBSTR* AssignBstr(ATL.CComBSTR* p, ATL.CComBSTR* bstrSrc)
	{
		int num = iww(p, *(char**)bstrSrc);
		if (num < 0)
		{
			ThrowHResult(num);
		}
		return p;
	}

	/// <summary>
	/// Character count of the held BSTR; 0 when none is held.
	/// </summary>
	internal static unsafe uint GetBstrLength(ATL.CComBSTR* p)
	{
		return SysStringLen(*(char**)p);
	}

	/// <summary>
	/// Finds the RT_STRING (6) block holding string id, then lets ixb find the entry in it. Win32
	/// stores strings 16 per block, numbered from 1, so id 37 lies in block 37 / 16 + 1 = 3.
	/// Returns null when the block is absent.
	/// </summary>
	internal static unsafe ATL.ATLSTRINGRESOURCEIMAGE* FindStringResourceImage(HINSTANCE__* hInstance, uint id)
	{
		HRSRC__* s = FindResourceW(hInstance, (char*)(ushort)((id >> 4) + 1u), (char*)6);
		return (s != null) ? ixb(hInstance, s, id) : null;
	}

	/// <summary>
	/// Forwards the handle to ReleaseActCtx.
	/// </summary>
	internal static unsafe void IsolationAwareReleaseActCtx(void* hActCtx)
	{
		ReleaseActCtx(hActCtx);
	}

	/// <summary>
	/// Destroys the list through DestroyBlock24Alpha, treating its storage as Block24Alpha.
	/// </summary>
	internal static unsafe void DestroyBstrList(jz* p)
	{
		DestroyBlock24Alpha((Block24Alpha*)p);
	}

	/// <summary>
	/// Revokes the manager's sponsorship for the data source kept in p's handle slot; any Exception
	/// is swallowed, including the InvalidOperationException from a zero handle, so the failure
	/// never reaches the native caller.
	/// </summary>
	internal static unsafe void RevokeDataSourceSponsorship(CExternalObjectTypeNETDS* p)
	{
		try
		{
			CyviRel.Server.Extensions.ExternalDataSourceManager.GetInstance().RevokeSponsorship(GetDataSource((ke*)p));
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// Copies the null-terminated wide string into a new managed string; a null pointer yields an
	/// empty string.
	/// </summary>
	internal static unsafe object ToManagedString(CMF_String* szExtID)
	{
		return new string(GetStringValue(szExtID));
	}

	/// <summary>
	/// Builds the list of column values whose property definitions occur in pvarr. Each matching
	/// ColumnValue is updated in place and added as the same instance, so the dictionary sees the
	/// new Value too. An empty array gives an empty list; two entries with one definition add the
	/// instance twice, and both list slots show the later value.
	/// </summary>
	internal static unsafe System.Collections.Generic.List<CyviRel.Server.Extensions.ColumnValue> MapPropertyValuesToColumns(CMF_PropertyValueArray* pvarr, System.Collections.Generic.Dictionary<int, CyviRel.Server.Extensions.ColumnValue> mdicColumnValueByPropertyDef)
	{
		uint num = 0u;
		CyviRel.Server.Extensions.ColumnValue value = null;
		CMF_PropertyValue* ptr;

		System.Collections.Generic.List<CyviRel.Server.Extensions.ColumnValue> list = new System.Collections.Generic.List<CyviRel.Server.Extensions.ColumnValue>();
		num = 0u;
		// The leading check plus the do-while act as one while loop: no pass at all for a count of
		// 0, and the count is fetched again before each further pass.
		if (num < GetPropertyValueCount(pvarr))
		{
			do
			{
				ptr = GetPropertyValueAt(pvarr, num);
				// Reset so that a failed lookup leaves no value from the previous pass.
				value = null;
				if (mdicColumnValueByPropertyDef.TryGetValue(GetPropertyDef(ptr), out value))
				{
					// jni receives both the native property value and the column's current Value,
					// and its result replaces that Value.
					object obj = jni(ptr, value.Value);
					value.Value = obj;
					list.Add(value);
				}
				num++;
			}
			while (num < GetPropertyValueCount(pvarr));
		}
		return list;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe CyviRel.Server.Extensions.ExternalDataSourceManager GetManagerTarget(kb* p)
	{
		System.IntPtr s = new System.IntPtr(*(long*)p);
		System.Runtime.InteropServices.GCHandle t = (System.Runtime.InteropServices.GCHandle)s;
		return (CyviRel.Server.Extensions.ExternalDataSourceManager)t.Target;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe kb* SetManagerTarget(kb* p, CyviRel.Server.Extensions.ExternalDataSourceManager t)
	{
		nint pointer = new nint(*(long*)p);
		System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
		gcHandle.Target = t;
		return p;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void FreeManagerHandle(kb* p)
	{
		nint pointer = new nint(*(long*)p);
		System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
		gcHandle.Free();
		*(long*)p = 0L;
	}

	[System.Security.SecuritySafeCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe kb* AllocateManagerHandle(kb* p)
	{
		nint handle = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
		*(void**)p = handle.ToPointer();
		return p;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void FreeColumnDefinitionHandle(kc* p)
	{
		nint pointer = new nint(*(long*)p);
		System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
		gcHandle.Free();
		*(long*)p = 0L;
	}

	/// <summary>
	/// Allocates a normal GCHandle to t, keeping t alive until FreeColumnDefinitionHandle, and
	/// stores it in p's first 8 bytes without freeing any earlier handle.
	/// </summary>
	internal static unsafe kc* AllocateColumnDefinitionHandle(kc* p, CyviRel.Server.Extensions.ColumnDefinition t)
	{
		nint value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
		*(void**)p = value.ToPointer();
		return p;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void FreeValidateAssemblyHandle(kd* p)
	{
		nint pointer = new nint(*(long*)p);
		System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
		gcHandle.Free();
		*(long*)p = 0L;
	}

	/// <summary>
	/// Allocates a normal GCHandle to t and stores it in p's first 8 bytes; t stays reachable until
	/// FreeValidateAssemblyHandle runs.
	/// </summary>
	internal static unsafe kd* AllocateValidateAssemblyHandle(kd* p, CyviRel.Server.Extensions.ValidateAssembly t)
	{
		nint value = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
		*(void**)p = value.ToPointer();
		return p;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe CyviRel.Server.Extensions.IExternalDataSource GetDataSourceTarget(ke* p)
	{
		nint s = new nint(*(long*)p);
		System.Runtime.InteropServices.GCHandle t = (System.Runtime.InteropServices.GCHandle)s;
		return (CyviRel.Server.Extensions.IExternalDataSource)t.Target;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe CyviRel.Server.Extensions.IExternalDataSource GetDataSource(ke* p)
	{
		nint s = new nint(*(long*)p);
		System.Runtime.InteropServices.GCHandle t = (System.Runtime.InteropServices.GCHandle)s;
		return (CyviRel.Server.Extensions.IExternalDataSource)t.Target;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe ke* SetDataSourceTarget(ke* p, CyviRel.Server.Extensions.IExternalDataSource t)
	{
		nint pointer = new nint(*(long*)p);
		System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
		gcHandle.Target = t;
		return p;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void FreeDataSourceHandle(ke* p)
	{
		nint pointer = new nint(*(long*)p);
		System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
		gcHandle.Free();
		*(long*)p = 0L;
	}

	[System.Security.SecuritySafeCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe ke* AllocateDataSourceHandle(ke* p)
	{
		nint handle = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
		*(void**)p = handle.ToPointer();
		return p;
	}

	/// <summary>
	/// Moves the variant into pDest: pDest is cleared first, jnx is then called with pDest and p at
	/// 24 bytes each, and p's type field is set to 0 (VT_EMPTY) so p reports no content afterwards.
	/// A null pDest returns E_POINTER (0x80004003); a failed clear returns its HRESULT with p
	/// untouched.
	/// </summary>
	internal static unsafe int DetachVariant(ATL.CComVariant* p, tagVARIANT* pDest)
	{
		if (pDest == null)
		{
			return -2147467261;
		}
		int num = VariantClear(pDest);
		if (num >= 0)
		{
			// jnx results 0 and 80 let the move go on; 12 raises the memory exception and any
			// other value the invalid-argument exception.
			switch (jnx(pDest, 24uL, p, 24uL))
			{
			case 0:
			case 80:
				break;
			case 12:
				AfxThrowMemoryException();
				break;
			default:
				AfxThrowInvalidArgException();
				break;
			}
			*(short*)p = (short)0;
			num = 0;
		}
		return num;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void FreeCallbackHandle(kf* p)
	{
		nint pointer = new nint(*(long*)p);
		System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
		gcHandle.Free();
		*(long*)p = 0L;
	}

	/// <summary>
	/// Runs RawDllMain with reason 1 (DLL_PROCESS_ATTACH) and null instance and reserved pointers;
	/// p itself is not written, and the result is dropped.
	/// </summary>
	internal static unsafe PostRawDllMain* ConstructPostRawDllMain(PostRawDllMain* p)
	{
		RawDllMain(null, 1u, null);
		return p;
	}

	/// <summary>
	/// Runs RawDllMain with reason 0 (DLL_PROCESS_DETACH), the counterpart of
	/// ConstructPostRawDllMain.
	/// </summary>
	internal static unsafe void DestroyPostRawDllMain()
	{
		RawDllMain(null, 0u, null);
	}

	/// <summary>
	/// Always throws, carrying both the primary failure and the one raised while cleaning up after
	/// it.
	/// </summary>
	internal static void ThrowNestedModuleLoadException(System.Exception innerException, System.Exception nestedException)
	{
		throw new b.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	/// <summary>
	/// Always throws a b.ModuleLoadException with the given text.
	/// </summary>
	internal static void ThrowModuleLoadException(string errorMessage)
	{
		throw new b.ModuleLoadException(errorMessage);
	}

	/// <summary>
	/// Always throws, keeping innerException as the cause.
	/// </summary>
	internal static void ThrowModuleLoadException(string errorMessage, System.Exception innerException)
	{
		throw new b.ModuleLoadException(errorMessage, innerException);
	}

	/// <summary>
	/// Adds handler to b.ModuleUninitializer; InitializeUninitializer uses it to hook DomainUnload.
	/// </summary>
	internal static void RegisterModuleUninitializer(System.EventHandler handler)
	{
		b.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		int num = ((__scrt_native_dllmain_reason > 1u) ? 1 : 0);
		return num != 0;
	}

	/// <summary>
	/// Keeps a boxed int alive, which has no lasting effect, and returns 0.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal static unsafe int DefaultDomainCallback(void* cookie)
	{
		System.GC.KeepAlive(int.MaxValue);
		return 0;
	}

	[System.Security.SecuritySafeCritical]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool NeedsInitialization()
	{
		int p;
		if (kdq() && !fof)
		{
			p = 1;
		}
		else if (kdr() && !fol && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized)
		{
			p = 1;
		}
		else
		{
			p = 0;
		}
		return (byte)p != 0;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool IsDefaultDomainReady()
	{
		return fod;
	}

	/// <summary>
	/// With this at 0, DomainUnload returns at once until the flag is set again.
	/// </summary>
	internal static void ResetExitHandlerRegistered()
	{
		ExitHandlerRegistered = 0;
	}

	/// <summary>
	/// Clearing this lets the next DomainUnload that passes the registration check run the exit
	/// callbacks again.
	/// </summary>
	internal static void ResetExitHandlerRan()
	{
		ExitHandlerRan = 0;
	}

	internal static void ResetNativeStarted()
	{
		NativeStarted = false;
	}

	internal static void ResetUnloadProgress()
	{
		UnloadProgress = (b.Progress)0;
	}

	internal static void ResetExitProgress()
	{
		ExitProgress = (b.Progress)0;
	}

	internal static void ResetReleaseProgress()
	{
		ReleaseProgress = (b.Progress)0;
	}

	internal static void ResetInitProgress()
	{
		InitProgress = (b.Progress)0;
	}

	/// <summary>
	/// Stores this stage's failure text in the message handle before running kdu, so a failure
	/// reported afterwards through GetMessageTarget(p) names the default appdomain stage.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal static unsafe void InitializeDefaultDomain(b.LanguageSupport* p)
	{
		SetMessageTarget((kg*)p, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		kdu();
	}

	/// <summary>
	/// Stores this stage's message, then registers DomainUnload, so a registration failure carries
	/// this text and a successful registration lets the exit callbacks run on uninitialization.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void InitializeUninitializer(b.LanguageSupport* p)
	{
		SetMessageTarget((kg*)p, "The C++ module failed to load during registration for the unload events.\n");
		RegisterModuleUninitializer(DomainUnload);
	}

	/// <summary>
	/// Runs _app_exit_callback; DomainUnload and Cleanup call it after adjusting the shared count
	/// fog.
	/// </summary>
	[System.Security.SecurityCritical]
	internal static void RunAppExitCallback()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// _exit_callback runs first, then fof is cleared; only when foi is set does _cexit run and
	/// native startup get marked uninitialized, with foi cleared so that happens once. fol is
	/// cleared last, which lets the second branch of NeedsInitialization fire again. Always returns
	/// 0.
	/// </summary>
	[System.Security.SecurityCritical]
	internal static unsafe int DomainExitCallback(void* cookie)
	{
		_exit_callback();
		fof = false;
		if (foi)
		{
			_cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
			foi = false;
		}
		fol = false;
		return 0;
	}

	[System.Security.SecurityCritical]
	[System.Runtime.ConstrainedExecution.PrePrepareMethod]
	[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
	internal static void DomainUnload(object A_0, System.EventArgs A_1)
	{
		if (ExitHandlerRegistered != 0 && System.Threading.Interlocked.Exchange(ref ExitHandlerRan, 1) == 0)
		{
			bool last = System.Threading.Interlocked.Decrement(ref fog) == 0;
			RunAppExitCallback();
			if (last)
			{
				kel();
			}
		}
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
	internal static unsafe void Cleanup(b.LanguageSupport* p, System.Exception innerException)
	{
		try
		{
			bool last = System.Threading.Interlocked.Decrement(ref fog) == 0;
			RunAppExitCallback();
			if (last)
			{
				kel();
			}
		}
		catch (System.Exception nestedException)
		{
			ThrowNestedModuleLoadException(innerException, nestedException);
		}
		catch
		{
			ThrowNestedModuleLoadException(innerException, null);
		}
	}

	[System.Security.SecurityCritical]
	internal static unsafe b.LanguageSupport* ConstructLanguageSupport(b.LanguageSupport* p)
	{
		// Creates the message handle; SetMessageTarget and GetMessageTarget need it, so this must
		// run before them and DestroyLanguageSupport after them.
		AllocateMessageHandle((kg*)p);
		return p;
	}

	[System.Security.SecurityCritical]
	internal static unsafe void DestroyLanguageSupport(b.LanguageSupport* p)
	{
		// Frees the message handle and zeroes its slot.
		FreeMessageHandle((kg*)p);
	}

	[System.Security.SecurityCritical]
	[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void Initialize(b.LanguageSupport* p)
	{
		bool registered = false;
		System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			// Default failure text; later stages may replace it before a failure is reported.
			SetMessageTarget((kg*)p, "The C++ module failed to load.\n");
			System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				System.Threading.Interlocked.Increment(ref fog);
				registered = true;
			}
			kei(p);
		}
		catch (System.Exception innerException)
		{
			if (registered)
			{
				Cleanup(p, innerException);
			}
			// GetMessageTarget reads the message current at the time of failure, which a later
			// stage may have set.
			ThrowModuleLoadException(GetMessageTarget((kg*)p), innerException);
		}
		catch
		{
			if (registered)
			{
				Cleanup(p, null);
			}
			ThrowModuleLoadException(GetMessageTarget((kg*)p), null);
		}
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe string GetMessageTarget(kg* p)
	{
		// Returns the string held by the message handle, or null when none has been set; a zero
		// slot throws InvalidOperationException.
		nint s = new nint(*(long*)p);
		System.Runtime.InteropServices.GCHandle t = (System.Runtime.InteropServices.GCHandle)s;
		return (string)t.Target;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe kg* SetMessageTarget(kg* p, string t)
	{
		// Replaces the handle's target; AllocateMessageHandle must have created the handle first.
		nint pointer = new nint(*(long*)p);
		System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
		gcHandle.Target = t;
		return p;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void FreeMessageHandle(kg* p)
	{
		// Frees the message handle and zeroes the slot so it is not used again.
		nint pointer = new nint(*(long*)p);
		System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
		gcHandle.Free();
		*(long*)p = 0L;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecuritySafeCritical]
	internal static unsafe kg* AllocateMessageHandle(kg* p)
	{
		// Allocates an empty normal GCHandle and stores it at p; ConstructLanguageSupport calls
		// this before any message is set.
		nint handle = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
		*(void**)p = handle.ToPointer();
		return p;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe System.ValueType GetLockHandle()
	{
		// Returns the stored handle boxed as GCHandle, or null when ManagedStateHandle is null;
		// boxing to ValueType is what lets null stand for no handle.
		if (ManagedStateHandle != null)
		{
			nint value = new nint(ManagedStateHandle);
			return (System.ValueType)System.Runtime.InteropServices.GCHandle.FromIntPtr(value);
		}
		return null;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void SetLockObject(object value)
	{
		// Cleared before kez, so GetLockHandle returns null until another value is stored.
		ManagedStateHandle = null;
		kez(value);
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool IsLockInitialized()
	{
		// True when kfa() returns a lock object.
		int num = ((kfa() == null) ? 0 : 1);
		return (byte)num != 0;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static void AddLockReference()
	{
		// The first call, or any call while kfa() returns null, creates a lock object and resets
		// the count to 0 so that it ends at 1; other calls add one each.
		if (!IsLockInitialized())
		{
			SetLockObject(new object());
			StateRefCount = 0;
		}
		StateRefCount++;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static void RemoveLockReference()
	{
		// When the count falls to exactly 0, kfb runs; an extra call from 0 takes the count to −1
		// and kfb does not run.
		StateRefCount--;
		if (StateRefCount == 0)
		{
			kfb();
		}
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static void AcquireLock()
	{
		// Monitor.Enter on the shared lock object; if kfa() returns null, Monitor.Enter throws
		// ArgumentNullException, so TryAcquireLock is the form to use when the lock may not exist.
		System.Threading.Monitor.Enter(kfa());
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static void ReleaseLock()
	{
		// Must run on the thread that entered the monitor, or Monitor.Exit throws
		// SynchronizationLockException.
		System.Threading.Monitor.Exit(kfa());
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool TryAcquireLock()
	{
		// Acquires only when the lock exists and reports whether it did; release through
		// TryReleaseLock only after a true result.
		bool result = false;
		if (IsLockInitialized())
		{
			AcquireLock();
			result = true;
		}
		return result;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool TryReleaseLock()
	{
		// Releases only when the lock exists and reports whether it did.
		bool result = false;
		if (IsLockInitialized())
		{
			ReleaseLock();
			result = true;
		}
		return result;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool EnsureLock()
	{
		// Adds a reference, creating the lock if needed, then reports whether a lock object now
		// exists.
		AddLockReference();
		return IsLockInitialized();
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static void RemoveLock()
	{
		// Drops one reference; RemoveLockReference runs kfb when the count reaches 0.
		RemoveLockReference();
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe int _initatexit_m()
	{
		// Sets up the exit list when the lock is available: 256 bytes from AllocHGlobal give 32
		// slots of 8 bytes, foy and fpc both receive the encoded block address, and foz is set to
		// 32. Returns 1 on success and 0 when EnsureLock reports no lock, in which case nothing is
		// allocated.
		bool expected = true;
		int result = 0;
		if (EnsureLock() == expected)
		{
			// AllocHGlobal throws OutOfMemoryException on failure, so no null check follows.
			System.IntPtr intPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
			foy = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			fpc = foy;
			foz = 32uL;
			result = 1;
		}
		return result;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe int _initatexit_app_domain()
	{
		// Same setup for the per-domain list, but it returns 1 even when EnsureLock reports no
		// lock, and leaves the three list fields unchanged in that case.
		bool expected = true;
		if (EnsureLock() == expected)
		{
			System.IntPtr intPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32uL;
		}
		return 1;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal static System.ModuleHandle GetThisModuleHandle()
	{
		// Handle of the module that defines b.ThisModule; ResolveMethodPointer resolves its tokens
		// in this module.
		return typeof(b.ThisModule).Module.ModuleHandle;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		// Reads the pointer value as a 32-bit metadata token, resolves it to a method in this
		// module and returns that method's native entry point; 0x06000012 names MethodDef row 18.
		// Bits above the low 32 are dropped by the (int) cast.
		return (delegate*<void*>)GetThisModuleHandle().ResolveMethodHandle((int)methodToken).GetFunctionPointer().ToPointer();
	}
}
