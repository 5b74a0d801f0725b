internal partial class Module1
{
    /// <summary>
    /// Passes the lock pointer unchanged to acdk and returns nothing, so any result acdk produces
    /// is dropped.
    /// </summary>
    internal static unsafe void ReleaseSingleLock(CSingleLock* b)
    {
        acdk(b);
    }

    internal static unsafe void ReleaseStdNo(mz* b)
    {
        // The cast only changes the pointer's static type from mz* to std.no*; the bytes at b are
        // not converted or copied before acfk receives them.
        acfk((std.no*)b);
    }

    internal static unsafe void ReleaseStdNk(ne* b)
    {
        // As with ReleaseStdNo, the cast to std.Block24Eighteen* reinterprets the same address, so
        // acen sees the memory that b points to.
        acen((std.Block24Eighteen*)b);
    }

    /// <summary>
    /// Follows the deleting-destructor convention: acgg always runs, and bit 0 of A_0 also frees
    /// the 16-byte block. For example, A_0 = 1 destroys and frees, while A_0 = 0 only destroys and
    /// leaves the storage to its owner. The returned pointer is b in both cases, so after a freeing
    /// call it must not be dereferenced.
    /// </summary>
    internal static unsafe void* DestroyValueListItemArray(CMF_ValueListItemArray* b, uint A_0)
    {
        acgg(b);
        if ((A_0 & 1u) != 0u)
        {
            delete((void*)b, 16ul);
        }
        return (void*)b;
    }

    internal static unsafe void ReleaseDetailsNs(msclr.interop.details.ns* b)
    {
        // Reads the first 8 bytes of the structure as an address and hands that stored address,
        // not b itself, to abii.
        abii((void*)(*(long*)b));
    }

    /// <summary>
    /// Same deleting-destructor pattern as DestroyValueListItemArray: achd always runs, and the
    /// 16-byte block is freed only when bit 0 of A_0 is set; b is returned either way.
    /// </summary>
    internal static unsafe void* DestroyJsonNr(rapidjson.nr* b, uint A_0)
    {
        achd(b);
        if ((A_0 & 1u) != 0u)
        {
            delete((void*)b, 16ul);
        }
        return (void*)b;
    }

    /// <summary>
    /// Interprets the first 8-byte field of the px structure as a py pointer, without any check for
    /// zero.
    /// </summary>
    internal static unsafe ATL.py* GetPyFromPx(ATL.px* b) => (ATL.py*)(*(long*)b);

    /// <summary>
    /// Reinterprets the px structure itself as an array of IStream pointers, so element 0 is the
    /// same stored value that GetStream returns.
    /// </summary>
    internal static unsafe IStream** AsStreamArray(ATL.px* b) => (IStream**)b;

    internal static unsafe IStream* GetStream(ATL.px* b) => (IStream*)(*(long*)b);

    /// <summary>
    /// Zeroes only the first 8 bytes of the structure and returns b, so calls can be chained.
    /// </summary>
    internal static unsafe ATL.pw* ClearPw(ATL.pw* b)
    {
        *(long*)b = 0L;
        return b;
    }

    internal static unsafe void ReleaseStdNv(std.nv* b)
    {
        achm((std.nu*)b);
    }

    /// <summary>
    /// The template ID is cut to 16 bits and then zero-extended, in the way integer resource IDs
    /// are passed. For example, 0x12345 reaches aamc as 0x2345.
    /// </summary>
    internal static unsafe int ShowDialogTemplate(CDialog* b, uint nIDTemplate, CWnd* pParentWnd) => aamc(b, (ulong)(uint)(ushort)nIDTemplate, pParentWnd);

    /// <summary>
    /// Returns 1 for every input; none of the three arguments is read.
    /// </summary>
    internal static unsafe int AlwaysTrue(CSyncObject* b, int A_0, int* A_1) => 1;

    /// <summary>
    /// Ignores lpCreateStruct and narrows whatever achr returns to int.
    /// </summary>
    internal static unsafe int OnCreateWindow(CWnd* b, tagCREATESTRUCTW* lpCreateStruct) => (int)achr(b);

    /// <summary>
    /// Thin forwarder to the wide-character MessageBoxW, so lpText and lpCaption must be UTF-16 and
    /// null-terminated.
    /// </summary>
    internal static unsafe int MessageBox(HWND__* hWnd, char* lpText, char* lpCaption, uint uType) => MessageBoxW(hWnd, lpText, lpCaption, uType);

    /// <summary>
    /// Returns exactly the negation of IsBstrEmpty(b, pszSrc); the byte conversion only normalises
    /// the result to 0 or 1 before the final comparison.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool BstrNotEquals(ATL.CComBSTR* b, char* pszSrc) => (byte)(!IsBstrEmpty(b, pszSrc) ? 1 : 0) != 0;

    internal static unsafe void FreeBstr(ATL.CComBSTR* b)
    {
        // SysFreeString accepts a null BSTR, so this also works on an empty wrapper; zeroing the
        // field afterwards keeps a later free or comparison from touching released memory.
        SysFreeString(*(long*)b);
        *(long*)b = 0L;
    }

    internal static void DoNothing()
    {
    }

    /// <summary>
    /// Valid because MFC's CRect derives from the Win32 RECT with no added data, so the same
    /// address is returned without a copy.
    /// </summary>
    internal static unsafe tagRECT* AsRectStruct(CRect* b) => (tagRECT*)b;

    internal static unsafe long SendMessage(HWND__* hWnd, uint Msg, ulong wParam, long lParam) => SendMessageW(hWnd, Msg, wParam, lParam);

    /// <summary>
    /// Exchanges no data: pDX is ignored, so no control values are moved in either direction.
    /// </summary>
    internal static unsafe void DoDataExchange(CWnd* b, CDataExchange* pDX)
    {
    }

    /// <summary>
    /// VarBstrCmp reports 0 for less, 1 for equal, 2 for greater and 3 when either side is null, so
    /// only 1 gives true. The flag arguments are passed as they stand.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool BstrEquals(ATL.CComBSTR* b, ATL.CComBSTR* bstrSrc) => (byte)(VarBstrCmp(*(long*)b, *(long*)bstrSrc, 1024u, 0u) == 1 ? 1 : 0) != 0;

    /// <summary>
    /// MarshalAs U2 keeps _C a 16-bit UTF-16 unit at the native boundary; both string and character
    /// go unchanged to adbt.
    /// </summary>
    internal static unsafe char* wcsrchr(char* _String, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] char _C) => adbt(_String, _C);

    /// <summary>
    /// Same forwarding as wcsrchr, but to adbu.
    /// </summary>
    internal static unsafe char* wcschr(char* _String, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] char _C) => adbu(_String, _C);

    /// <summary>
    /// True when the stored BSTR pointer is non-zero. The inner test gives 1 for null, and the
    /// outer ==0 flips it, so null gives false and any non-zero pointer gives true. nNull is not
    /// read.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool BstrNotNull(ATL.CComBSTR* b, int nNull) => (byte)((byte)(*(long*)b == 0L ? 1 : 0) == 0 ? 1 : 0) != 0;

    /// <summary>
    /// Thin forwarder to the wide FormatMessageW; nSize and lpBuffer follow that function's rules,
    /// counted in characters.
    /// </summary>
    internal static unsafe uint FormatMessage(uint dwFlags, void* lpSource, uint dwMessageId, uint dwLanguageId, char* lpBuffer, uint nSize, byte** Arguments) => FormatMessageW(dwFlags, lpSource, dwMessageId, dwLanguageId, lpBuffer, nSize, Arguments);

    /// <summary>
    /// Moves ownership of the BSTR from src into b. b's old string is freed and src is zeroed, so
    /// exactly one wrapper holds the string afterwards.
    /// </summary>
    internal static unsafe ATL.CComBSTR* MoveBstr2(ATL.CComBSTR* b, ATL.CComBSTR* src)
    {
        ulong p = (ulong)(*(long*)b);
        // If both already hold the same pointer, including both null, nothing is freed; without
        // this check the string that b is about to keep would be released.
        if ((long)p != *(long*)src)
        {
            SysFreeString(p);
            *(long*)b = *(long*)src;
            *(long*)src = 0L;
        }
        return b;
    }

    internal static unsafe ATL.CComBSTR* AssignBstr(ATL.CComBSTR* b, ATL.CComBSTR* bstrSrc)
    {
        // aanx returns an HRESULT-style code; any negative value is a failure and is raised by
        // ThrowIfOleFailed, while success and positive codes return b for chaining.
        int p = aanx(b, *(long*)bstrSrc);
        if (p < 0)
        {
            ThrowIfOleFailed(p);
        }
        return b;
    }

    /// <summary>
    /// SysStringLen counts UTF-16 characters, not bytes, and returns 0 for a null BSTR.
    /// </summary>
    internal static unsafe uint GetBstrLength(ATL.CComBSTR* b) => SysStringLen(*(long*)b);

    internal static unsafe ATL.ATLSTRINGRESOURCEIMAGE* FindStringResource(HINSTANCE__* hInstance, uint id)
    {
        // Win32 string tables hold 16 strings per block, with blocks numbered from 1. ID 35 gives
        // 35 >> 4 = 2, plus 1 = block 3, which holds IDs 32 to 47. The block number is passed as
        // an integer resource name.
        HRSRC__* b = FindResourceW(hInstance, (ulong)(uint)(ushort)((id >> 4) + 1u), 6L);
        if (b == null)
        {
            return null;
        }
        // aaoc receives the original id so it can locate the right entry inside the found block.
        return aaoc(hInstance, b, id);
    }

    internal static unsafe void IsolationAwareReleaseActCtx(void* hActCtx) => ReleaseActCtx(hActCtx);

    /// <summary>
    /// Any non-zero byte maps to true; for example, 2 gives true and only 0 gives false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool ToBool(byte b)
    {
        int p;
        if (b == 0)
        {
            p = 0;
        }
        else
        {
            p = 1;
        }
        return (byte)p != 0;
    }

    internal static unsafe PostRawDllMain* RunPostRawDllMain(PostRawDllMain* b)
    {
        // Calls RawDllMain with reason 1, the process-attach reason in the DllMain convention, and
        // null instance and reserved values; b is returned unchanged.
        RawDllMain(0L, 1u, 0L);
        return b;
    }

    /// <summary>
    /// The detach counterpart to RunPostRawDllMain, using reason 0.
    /// </summary>
    internal static unsafe void RunRawDllMainDetach() => RawDllMain(0L, 0u, 0L);

    /// <summary>
    /// Keeps both exceptions: innerException is the failure that stopped the load, and
    /// nestedException is the one raised while cleaning up after it.
    /// </summary>
    internal static void ThrowNestedLoadFailure(System.Exception innerException, System.Exception nestedException) => throw new c.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);

    internal static void ThrowModuleLoadFailure(string errorMessage) => throw new c.ModuleLoadException(errorMessage);

    internal static void ThrowModuleLoadFailureWithInner(string errorMessage, System.Exception innerException) => throw new c.ModuleLoadException(errorMessage, innerException);

    /// <summary>
    /// The handler is added to c.ModuleUninitializer._ModuleUninitializer, which later raises it on
    /// unload; OnProcessUnload is registered this way.
    /// </summary>
    internal static void RegisterUninitializer(System.EventHandler handler) => c.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);

    /// <summary>
    /// True only when __scrt_native_dllmain_reason is above 1; values 0 and 1 give false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        int b;
        if (__scrt_native_dllmain_reason > 1u)
        {
            b = 1;
        }
        else
        {
            b = 0;
        }
        return b != 0;
    }

    /// <summary>
    /// Returns 0 and does not read cookie.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe int KeepAliveCookie(void* cookie)
    {
        System.GC.KeepAlive(int.MaxValue);
        return 0;
    }

    [System.Security.SecuritySafeCritical]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsNativeStartupActive()
    {
        int b;
        // Because && binds tighter than ||, this is true when abek() holds and osj is false, or
        // when abel() holds, osp is false and the native startup state is 0. For example, abek()
        // true with osj false is enough, whatever the second group gives.
        if (abek() && !osj || abel() && !osp && (int)__scrt_current_native_startup_state == 0)
        {
            b = 1;
        }
        else
        {
            b = 0;
        }
        return (byte)b != 0;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool GetOsh() => osh;

    internal static void ResetOsl()
    {
        osl = 0;
    }

    internal static void ResetOsc()
    {
        osc = 0;
    }

    internal static void ResetOsn()
    {
        osn = false;
    }

    /// <summary>
    /// (c.Progress)0 is the enum's zero value; ResetOse, ResetOsq and ResetOsg clear their fields
    /// in the same way.
    /// </summary>
    internal static void ResetOso()
    {
        oso = (c.Progress)0;
    }

    internal static void ResetOse()
    {
        ose = (c.Progress)0;
    }

    internal static void ResetOsq()
    {
        osq = (c.Progress)0;
    }

    internal static void ResetOsg()
    {
        osg = (c.Progress)0;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe void InitializeAppDomainOrFail(c.LanguageSupport* b)
    {
        // The message is stored before abeo runs, so if abeo throws, LoadModuleSafely's catch
        // reports this stage's text.
        SetFailureMessage((qq*)b, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        abeo();
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void RegisterUnloadEventsOrFail(c.LanguageSupport* b)
    {
        // Sets the stage message first, for the same reason as InitializeAppDomainOrFail, then
        // hooks OnProcessUnload to the uninitializer.
        SetFailureMessage((qq*)b, "The C++ module failed to load during registration for the unload events.\n");
        RegisterUninitializer(new System.EventHandler(OnProcessUnload));
    }

    [System.Security.SecurityCritical]
    internal static void RunAppExitCallback()
    {
        _app_exit_callback();
    }

    [System.Security.SecurityCritical]
    internal static unsafe int RunExitCallbacks(void* cookie)
    {
        // Order matters: managed exit callbacks run first, and native CRT teardown through _cexit
        // follows only while osm is set.
        _exit_callback();
        osj = false;
        // Clearing osm and resetting the startup state right after _cexit means a second call
        // skips native teardown. osj and osp are cleared on every call. cookie is not read.
        if (osm)
        {
            _cexit();
            __scrt_current_native_startup_state = (__scrt_native_startup_state)0;
            osm = false;
        }
        osp = false;
        return 0;
    }

    [System.Security.SecurityCritical]
    [System.Runtime.ConstrainedExecution.PrePrepareMethod]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static void OnProcessUnload(object A_0, System.EventArgs A_1)
    {
        // Runs only when osl is non-zero and this is the first call: Interlocked.Exchange returns
        // the old value of osc, so only the call that moves it from 0 to 1 proceeds.
        if (osl != 0 && System.Threading.Interlocked.Exchange(ref osc, 1) == 0)
        {
            // The decrement's result is taken before the callback runs. With two loaded modules,
            // osk goes 2 to 1 and abff is skipped; the last module takes it to 0 and runs abff.
            bool b = System.Threading.Interlocked.Decrement(ref osk) == 0;
            RunAppExitCallback();
            if ((byte)(b ? 1 : 0) != 0)
            {
                abff();
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SecurityCritical]
    internal static unsafe void HandleLoadFailureCleanup(c.LanguageSupport* b, System.Exception innerException)
    {
        // Undoes the increment from LoadModuleSafely by decrementing osk and running abff when it
        // reaches 0, in the same way as OnProcessUnload.
        try
        {
            bool s = (byte)(System.Threading.Interlocked.Decrement(ref osk) == 0 ? 1 : 0) != 0;
            RunAppExitCallback();
            if (s)
            {
                abff();
            }
        }
        catch (System.Exception p)
        {
            // A failure during cleanup is wrapped together with the original load exception, so
            // the first cause is not lost.
            ThrowNestedLoadFailure(innerException, p);
        }
    }

    [System.Security.SecurityCritical]
    internal static unsafe c.LanguageSupport* CreateGcHandleHolder(c.LanguageSupport* b)
    {
        // Allocates the GCHandle that holds the stage message. It must run before
        // SetFailureMessage or GetFailureMessage, and FreeGcHandleHolder must end its life.
        AllocFailureHandle((qq*)b);
        return b;
    }

    [System.Security.SecurityCritical]
    internal static unsafe void FreeGcHandleHolder(c.LanguageSupport* b) => FreeFailureHandle((qq*)b);

    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void LoadModuleSafely(c.LanguageSupport* b)
    {
        bool p = false;
        // The increment sits in the finally of an empty try inside a constrained region, because
        // finally blocks run without thread-abort interruption. Thus osk and p always change
        // together.
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetFailureMessage((qq*)b, "The C++ module failed to load.\n");
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                System.Threading.Interlocked.Increment(ref osk);
                p = true;
            }
            // abfc runs after the count is raised. Any exception from it lands in the catch below,
            // together with the last stage message that was set.
            abfc(b);
        }
        catch (System.Exception s)
        {
            // p is true only if the increment happened, so cleanup decrements only a count this
            // call raised.
            if (p)
            {
                HandleLoadFailureCleanup(b, s);
            }
            // Always rethrows as a module-load failure. The message is whichever stage text was
            // set last, for example the unload-registration text if that step failed.
            ThrowModuleLoadFailureWithInner(GetFailureMessage((qq*)b), s);
        }
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe string GetFailureMessage(qq* b)
    {
        // The first 8 bytes of the qq structure hold a GCHandle value stored by
        // AllocFailureHandle. A null target yields null, and a non-string target would make the
        // cast throw.
        nint p = new System.IntPtr(*(long*)b);
        System.Runtime.InteropServices.GCHandle s = (System.Runtime.InteropServices.GCHandle)p;
        return (string)s.Target;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe qq* SetFailureMessage(qq* b, string t)
    {
        nint p = new System.IntPtr(*(long*)b);
        // GCHandle is a struct, but setting Target on this copy updates the shared handle-table
        // entry, so later reads through the same stored value see t.
        System.Runtime.InteropServices.GCHandle s = (System.Runtime.InteropServices.GCHandle)p;
        s.Target = (object)t;
        return b;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeFailureHandle(qq* b)
    {
        nint p = new System.IntPtr(*(long*)b);
        System.Runtime.InteropServices.GCHandle s = (System.Runtime.InteropServices.GCHandle)p;
        // Frees the handle, and the slot is then zeroed so no stale handle value remains stored.
        s.Free();
        *(long*)b = 0L;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe qq* AllocFailureHandle(qq* b)
    {
        // The handle starts with a null target; SetFailureMessage fills it in later. Its integer
        // value is stored in the first 8 bytes of b.
        System.IntPtr p = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(long*)b = (long)p.ToPointer();
        return b;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe System.ValueType GetTlsValue()
    {
        // Returns a boxed GCHandle built from otd when otd is set, and null otherwise; the boxing
        // explains the ValueType return type.
        if (otd != null)
        {
            nint b = new System.IntPtr(otd);
            return (System.ValueType)System.Runtime.InteropServices.GCHandle.FromIntPtr(b);
        }
        return null;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void SetTlsValue(object value)
    {
        // otd is cleared before abfs stores value.
        otd = null;
        abfs(value);
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool HasTlsValue()
    {
        int b;
        // Presence is judged only by whether abft() returns non-null.
        if (abft() == null)
        {
            b = 0;
        }
        else
        {
            b = 1;
        }
        return (byte)b != 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void EnterTlsScope()
    {
        // The first entry creates the object and resets ote to 0, so after the increment ote is 1;
        // nested entries count upward.
        if (!HasTlsValue())
        {
            SetTlsValue(new object());
            ote = 0;
        }
        ote = ote + 1;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void ExitTlsScope()
    {
        // Each EnterTlsScope must be matched by one call here. For example, Enter, Enter, Exit
        // leaves ote at 1; the second Exit reaches 0 and calls abfu.
        ote = ote + -1;
        if (ote == 0)
        {
            abfu();
        }
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void LockTlsObject() => System.Threading.Monitor.Enter(abft());

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void UnlockTlsObject() => System.Threading.Monitor.Exit(abft());

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool TryLockTlsObject()
    {
        // Locks only when the object exists, and returns whether it did, so callers can pair it
        // with TryUnlockTlsObject.
        bool b = false;
        if (HasTlsValue())
        {
            LockTlsObject();
            b = true;
        }
        return b;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool TryUnlockTlsObject()
    {
        bool b = false;
        if (HasTlsValue())
        {
            UnlockTlsObject();
            b = true;
        }
        return b;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool EnsureTlsInitialized()
    {
        // Every call raises the scope count, even when the object already exists, so each call
        // needs a matching ReleaseTlsScope.
        EnterTlsScope();
        return HasTlsValue();
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void ReleaseTlsScope() => ExitTlsScope();

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe int _initatexit_m()
    {
        bool s = true;
        int p = 0;
        if (EnsureTlsInitialized() == s)
        {
            // 256 bytes hold 32 function pointers of 8 bytes each, which matches otc = 32. Begin
            // and end start at the same address, meaning an empty list.
            System.IntPtr b = System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
            // EncodePointer stores the address in encoded form, so it must pass through
            // DecodePointer before use.
            otb = (delegate*<void>*)EncodePointer(b.ToPointer());
            otf = otb;
            otc = 32ul;
            p = 1;
        }
        // Returns 1 only when the TLS setup succeeded; otherwise nothing is allocated and 0 is
        // returned.
        return p;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain()
    {
        bool p = true;
        if (EnsureTlsInitialized() == p)
        {
            System.IntPtr b = System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
            // Same 32-slot encoded layout as _initatexit_m, but for the app-domain list.
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(b.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32ul;
        }
        // Unlike _initatexit_m, this returns 1 even when EnsureTlsInitialized fails and no list is
        // allocated.
        return 1;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static System.ModuleHandle GetThisModuleHandle() => typeof(c.ThisModule).Module.ModuleHandle;

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        System.IntPtr b;
        System.RuntimeMethodHandle p;
        System.ModuleHandle s = GetThisModuleHandle();
        // The pointer value is truncated to a 32-bit metadata token and resolved only within this
        // module; GetFunctionPointer then gives the method's native entry point.
        p = s.ResolveMethodHandle((int)(nint)methodToken);
        b = p.GetFunctionPointer();
        return (delegate*<void*>)b.ToPointer();
    }
}

namespace msclr.interop
{
    internal class context_node_base
    {
        public context_node_base()
        {
        }

        /// <summary>
        /// A single static flag shared by every subclass, set to true.
        /// </summary>
        public static bool _Needs_Context = true;
    }

    internal class marshal_context : System.IDisposable
    {
        /// <summary>
        /// Entries are held in insertion order; CleanUp disposes them in that same order.
        /// </summary>
        internal readonly System.Collections.Generic.LinkedList<object> _clean_up_list = new System.Collections.Generic.LinkedList<object>();

        public marshal_context()
        {
        }

        /// <summary>
        /// Disposes every entry that implements IDisposable and skips the rest; an empty list does
        /// nothing.
        /// </summary>
        private void CleanUp()
        {
            System.IDisposable b;
            System.Collections.Generic.LinkedList<object>.Enumerator p = _clean_up_list.GetEnumerator();
            if (p.MoveNext())
            {
                do
                {
                    b = p.Current as System.IDisposable;
                    if (b != null)
                    {
                        b.Dispose();
                    }
                }
                while (p.MoveNext());
            }
        }

        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool A_0)
        {
            // Cleanup happens only on explicit disposal; with A_0 false, nothing in the list is
            // touched.
            if (A_0)
            {
                CleanUp();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    internal class NativeBuffer : context_node_base, System.IDisposable
    {
        /// <summary>
        /// The unmanaged pointer is passed to abii on both dispose paths.
        /// </summary>
        private unsafe byte* _ptr;

        private unsafe void Release() => Module1.abii(_ptr);

        private unsafe void ReleaseOnFinalize() => Module1.abii(_ptr);

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool A_0)
        {
            // Both branches end in abii(_ptr): one calls it directly and the other through
            // ReleaseOnFinalize.
            if (A_0)
            {
                Module1.abii(_ptr);
            }
            else
            {
                ReleaseOnFinalize();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    internal class UnicodeStringMarshaler : context_node_base, System.IDisposable
    {
        private nint _ip;

        /// <summary>
        /// StringToHGlobalUni copies the string into a null-terminated UTF-16 unmanaged buffer, and
        /// its address is written to *_to_object. A null string gives IntPtr.Zero, so the caller
        /// receives a null pointer.
        /// </summary>
        public unsafe UnicodeStringMarshaler(char** _to_object, string _from_object)
        {
            nint b = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(_from_object);
            _ip = b;
            *_to_object = (char*)((System.IntPtr)_ip).ToPointer();
        }

        private void Release() => FreeBuffer();

        private void FreeBuffer()
        {
            // The zero check covers the null-string case from the constructor, where nothing was
            // allocated.
            if (_ip != System.IntPtr.Zero)
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(_ip);
            }
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool A_0)
        {
            // Both branches free the same buffer. The pointer handed out by the constructor must
            // not be used after disposal.
            if (A_0)
            {
                FreeBuffer();
            }
            else
            {
                FreeBuffer();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}

namespace std
{
    /// <summary>
    /// Size = 64 reserves the full native layout, although only one 8-byte field is declared.
    /// CopyFrom and Destroy forward to abgl and abgk, which work on that raw memory.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [System.Runtime.CompilerServices.UnsafeValueType]
    internal struct StateBlock
    {
        private long data;

        [System.Runtime.CompilerServices.SpecialName]
        public static unsafe void CopyFrom(StateBlock* A_0, StateBlock* A_1) => Module1.abgl(A_0, A_1);

        [System.Runtime.CompilerServices.SpecialName]
        public static unsafe void Destroy(StateBlock* A_0) => Module1.abgk(A_0);
    }
}

namespace M_INLINE
{
    /// <summary>
    /// A 24-byte opaque native layout. Copying goes through abhi and clearing through achb, so the
    /// structure is not copied field by field in managed code.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 24)]
    [System.Runtime.CompilerServices.NativeCppClass]
    internal struct CComVariant2
    {
        private long data;

        [System.Runtime.CompilerServices.SpecialName]
        public static unsafe void CopyFrom(CComVariant2* A_0, CComVariant2* A_1) => Module1.abhi(A_0, A_1);

        [System.Runtime.CompilerServices.SpecialName]
        public static unsafe void Clear(CComVariant2* A_0) => Module1.achb(A_0);
    }
}

/// <summary>
/// A 16-byte opaque native layout whose copy and destroy operations forward to abif and abig.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct CMF_PropertyValueArray
{
    private long data;

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe void CopyFrom(CMF_PropertyValueArray* A_0, CMF_PropertyValueArray* A_1) => Module1.abif(A_0, A_1);

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe void Destroy(CMF_PropertyValueArray* A_0) => Module1.abig(A_0);
}

namespace std
{
    /// <summary>
    /// Declares no fields. Assignment is delegated entirely to abid with both addresses.
    /// </summary>
    [System.Runtime.CompilerServices.NativeCppClass]
    internal struct AssignableHandle
    {
        [System.Runtime.CompilerServices.SpecialName]
        public static unsafe void Assign(AssignableHandle* A_0, AssignableHandle* A_1) => Module1.abid(A_0, A_1);
    }
}

namespace msclr
{
    internal struct _detail_class
    {
        /// <summary>
        /// _safe_true holds a non-null reference, the empty string, while _safe_false is null, so
        /// the two differ only in whether they are null.
        /// </summary>
        public static string _safe_true = dummy_struct.dummy_string;

        public static string _safe_false = null;

        public struct dummy_struct
        {
            public static readonly string dummy_string = "";
        }
    }
}

internal partial class CServerVaultDataAccess : System.MarshalByRefObject, CyviRel.ExternalConnectorHost.IServerVaultDataAccess, System.IDisposable
{
    /// <summary>
    /// Native interface pointer kept beside the managed vault object.
    /// </summary>
    private unsafe IMFServerVaultDataAccess* m_pIMFServerVaultDataAccess;

    private MFilesAPI.Vault m_vault;

    /// <summary>
    /// Each cache dictionary below has its own lock object field.
    /// </summary>
    private System.Collections.Generic.IReadOnlyDictionary<int, CyviRel.Common.Types.PropertyDef> m_cachedPropertyDefs;

    private object m_objPropertyDefsCacheLock;

    private System.Collections.Generic.IReadOnlyDictionary<int, CyviRel.Common.Types.Class> m_cachedClasses;

    private object m_objClassesCacheLock;

    private System.Collections.Generic.IReadOnlyDictionary<int, CyviRel.Common.Types.ObjectTypeBasic> m_cachedObjectTypes;

    private object m_objObjectTypesCacheLock;

    private unsafe MErrorHelper.IAdditionalErrorInfo* m_paddei;

    public virtual int GetValueListItemByGuid(int valueList, string guid)
    {
        // The field is copied to a local once, so the null check and the call use the same
        // reference. Every lookup in this class throws NullReferenceException with the same
        // message when no vault is set.
        MFilesAPI.Vault vault = m_vault;
        if (vault == null)
        {
            throw new System.NullReferenceException("Internal error. M-Files API access is not enabled.");
        }
        // Only the ID of the found item is returned. The two false arguments are passed as they
        // stand.
        return ((MFilesAPI.IValueListItem)((MFilesAPI.IVaultValueListItemOperations)((MFilesAPI.IVault)vault).ValueListItemOperations).GetValueListItemByGUID(valueList, guid, false, false)).ID;
    }

    public virtual int GetPropertyDefIdByGuid(string guid)
    {
        MFilesAPI.Vault vault = m_vault;
        if (vault == null)
        {
            throw new System.NullReferenceException("Internal error. M-Files API access is not enabled.");
        }
        // Returns the ID that the vault's property-definition operations give for the GUID, with
        // no caching here.
        return ((MFilesAPI.IVaultPropertyDefOperations)((MFilesAPI.IVault)vault).PropertyDefOperations).GetPropertyDefIDByGUID(guid);
    }

    public virtual int GetPropertyDefIdByAlias(string alias)
    {
        MFilesAPI.Vault vault = m_vault;
        if (vault == null)
        {
            throw new System.NullReferenceException("Internal error. M-Files API access is not enabled.");
        }
        // Same lookup pattern as GetPropertyDefIdByGuid, but by alias.
        return ((MFilesAPI.IVaultPropertyDefOperations)((MFilesAPI.IVault)vault).PropertyDefOperations).GetPropertyDefIDByAlias(alias);
    }

    public virtual int GetValueListIdByGuid(string guid)
    {
        MFilesAPI.Vault vault = m_vault;
        if (vault == null)
        {
            throw new System.NullReferenceException("Internal error. M-Files API access is not enabled.");
        }
        // Resolves a value-list ID from its GUID through the vault's value-list operations.
        return ((MFilesAPI.IVaultValueListOperations)((MFilesAPI.IVault)vault).ValueListOperations).GetValueListIDByGUID(guid);
    }

    public virtual int GetValueListIdByAlias(string alias)
    {
        MFilesAPI.Vault vault = m_vault;
        if (vault == null)
        {
            throw new System.NullReferenceException("Internal error. M-Files API access is not enabled.");
        }
        return ((MFilesAPI.IVaultValueListOperations)((MFilesAPI.IVault)vault).ValueListOperations).GetValueListIDByAlias(alias);
    }

    public virtual int GetClassIdByAlias(string alias)
    {
        MFilesAPI.Vault vault = m_vault;
        if (vault == null)
        {
            throw new System.NullReferenceException("Internal error. M-Files API access is not enabled.");
        }
        // Class lookup by alias goes through the class operations' object-class method.
        return ((MFilesAPI.IVaultClassOperations)((MFilesAPI.IVault)vault).ClassOperations).GetObjectClassIDByAlias(alias);
    }

    public virtual int GetWorkflowIdByAlias(string alias)
    {
        MFilesAPI.Vault vault = m_vault;
        if (vault == null)
        {
            throw new System.NullReferenceException("Internal error. M-Files API access is not enabled.");
        }
        // Workflows, states and transitions all resolve through the same workflow operations
        // interface, each with its own alias method.
        return ((MFilesAPI.IVaultWorkflowOperations)((MFilesAPI.IVault)vault).WorkflowOperations).GetWorkflowIDByAlias(alias);
    }

    public virtual int GetStateIdByAlias(string alias)
    {
        MFilesAPI.Vault vault = m_vault;
        if (vault == null)
        {
            throw new System.NullReferenceException("Internal error. M-Files API access is not enabled.");
        }
        return ((MFilesAPI.IVaultWorkflowOperations)((MFilesAPI.IVault)vault).WorkflowOperations).GetWorkflowStateIDByAlias(alias);
    }

    public virtual int GetStateTransitionIdByAlias(string alias)
    {
        MFilesAPI.Vault vault = m_vault;
        if (vault == null)
        {
            throw new System.NullReferenceException("Internal error. M-Files API access is not enabled.");
        }
        return ((MFilesAPI.IVaultWorkflowOperations)((MFilesAPI.IVault)vault).WorkflowOperations).GetWorkflowStateTransitionIDByAlias(alias);
    }

    public virtual int GetUserGroupIdByAlias(string alias)
    {
        MFilesAPI.Vault vault = m_vault;
        if (vault == null)
        {
            throw new System.NullReferenceException("Internal error. M-Files API access is not enabled.");
        }
        // Same guarded pattern as the other alias lookups, applied to user groups.
        return ((MFilesAPI.IVaultUserGroupOperations)((MFilesAPI.IVault)vault).UserGroupOperations).GetUserGroupIDByAlias(alias);
    }

    /// <summary>
    /// Unlike the lookup methods, this getter has no null check and may return null.
    /// </summary>
    public virtual MFilesAPI.Vault Vault
    {
        get
        {
            return m_vault;
        }
    }

    public virtual MFilesAPI.UserAccount GetUserAccount(int lUserID)
    {
        MFilesAPI.Vault vault = m_vault;
        if (vault == null)
        {
            throw new System.NullReferenceException("Internal error. M-Files API access is not enabled.");
        }
        // Returns the account object itself rather than an ID.
        return ((MFilesAPI.IVaultUserOperations)((MFilesAPI.IVault)vault).UserOperations).GetUserAccount(lUserID);
    }

    protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool A_0)
    {
        // acot runs only on explicit disposal; a call with A_0 false does nothing.
        if (A_0)
        {
            acot();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }
}

/// <summary>
/// Implements the converter interface with only a parameterless constructor.
/// </summary>
internal class CNativeConverter : CyviRel.ExternalConnectorHost.INativeConverter
{
    public CNativeConverter()
    {
    }
}
