/*
 * Bridges native connector structures and the managed connector host objects held by Module1.
 * There are four kinds of helper. Converters turn native values into managed ones, such as
 * tri-state flags, search-engine options, strings and property values. Execute* entry points turn
 * native object-version arrays into managed calls on a RepositoryConnectorHost, copy the results
 * back, and put every failure into a CManagedError instead of letting it escape.
 * Get/Set/Allocate/Free quartets keep a managed object reachable from native memory through a
 * GCHandle stored in the handle's first pointer-sized slot. The remaining routines handle ATL, COM
 * and CRT resources: strings, variants, buffers and HRESULT conversion.
 */
using System;
using System.Collections.Generic;

#region General conversion

internal unsafe partial class Module1
{
    /// <summary>
    /// Reads the native tri-state as an int. 0 and any value other than 1 or 2 give null, 1 gives
    /// false and 2 gives true.
    /// </summary>
    internal static void ConvertTriState(_MF_TriStateBoolean* source, ref System.Nullable<bool> target)
    {
        int num = ((int)(*source));
        switch (num)
        {
            case 0:
                (target) = null;
                break;
            case 1:
                (target) = false;
                break;
            case 2:
                (target) = true;
                break;
            default:
                (target) = null;
                break;
        }
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// The native engine value is cast straight to the managed SearchEngine enum and stored before
    /// the switch. An unknown value therefore leaves Engine set on the target even though
    /// NotSupportedException is thrown.
    /// </summary>
    internal static void ConvertSearchEngineOptions(CMF_SearchEngineOptions* seoSource, CyviRel.Common.Types.SearchEngineOptions netseoTarget)
    {
        (netseoTarget).Engine = (((CyviRel.Common.Types.SearchEngine)(GetSearchEngine(seoSource))));
        switch ((netseoTarget).Engine)
        {
            case ((CyviRel.Common.Types.SearchEngine)(0)):
                (netseoTarget).EngineSpecificOptions = null;
                break;
            case ((CyviRel.Common.Types.SearchEngine)(1)):
                (netseoTarget).EngineSpecificOptions = null;
                break;
            // Engine value 2 is the only case that fills in engine-specific options. It builds a
            // fresh IdolOptions, copies the native Idol settings into it, and attaches it to a new
            // EngineOptions container.
            case ((CyviRel.Common.Types.SearchEngine)(2)):
                (netseoTarget).EngineSpecificOptions = new CyviRel.Common.Types.SearchEngineOptions.EngineOptions();
                CyviRel.Common.Types.IdolOptions netIdol = new CyviRel.Common.Types.IdolOptions();
                CopyIdolOptions(GetIdolOptions(seoSource), netIdol);
                (netseoTarget.EngineSpecificOptions).Idol = netIdol;
                break;
            // Engine values 3 and 4 get an empty EngineOptions container, not null. Values 0, 1
            // and 5 get null.
            case ((CyviRel.Common.Types.SearchEngine)(3)):
                (netseoTarget).EngineSpecificOptions = new CyviRel.Common.Types.SearchEngineOptions.EngineOptions();
                break;
            case ((CyviRel.Common.Types.SearchEngine)(4)):
                (netseoTarget).EngineSpecificOptions = new CyviRel.Common.Types.SearchEngineOptions.EngineOptions();
                break;
            case ((CyviRel.Common.Types.SearchEngine)(5)):
                (netseoTarget).EngineSpecificOptions = null;
                break;
            default:
                throw new System.NotSupportedException();
        }
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Runs the ACL teardown first. If bit 0 of flags is set, it then returns the 16-byte object to
    /// the allocator. The same address is returned either way, so after a deleting call the result
    /// is only an address and must not be dereferenced.
    /// </summary>
    internal static void* ReleaseAcl(CMF_ACL* b, uint flags)
    {
        DestroyAcl(b);
        if (((flags & 1) != 0))
        {
            OperatorDelete(((void*)(b)), ((ulong)(16)));
        }
        return ((void*)(b));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Converts the native object versions and call information. It builds a call context from the
    /// host found through the handle, then asks that host to delete the objects. Results are copied
    /// into the native array before the reported exception is recorded, so partial results reach
    /// the caller even when the host reports a failure.
    /// </summary>
    internal static void ExecuteDeleteObjects(CContentProviderHost* b, CMF_ExtensionCallInformation* callinfo, uint ulObjVerCount, 
        CMF_ObjVer* pobjverObjVers, 
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool bDestroyPermanently, 
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool bCancellable, ExtObjectInfoArray* arrExtObjectInfos, CManagedError* error)
    {
        System.Exception exception = default(System.Exception);
        IEnumerable<CyviRel.Common.Types.ExtObjectInfo> enumExtObjectInfos = default;
        exception = null;
        try
        {
            CyviRel.ExternalConnectorHost.CallContext callContext;
            CyviRel.Common.Types.ObjVerCollection objVers = ToObjVerCollection(ulObjVerCount, pobjverObjVers);
            CyviRel.Common.Types.CallInformation netCallinfo = ToCallInformation(callinfo);
            callContext = GetRepositoryConnectorHost(((RepositoryConnectorHostHandle*)(b))).CreateCallContext(netCallinfo);
            enumExtObjectInfos = null;
            exception = null;
            // The host reports failure through the out exception instead of throwing. Anything it
            // does throw, including failures in the conversions above, lands in the catch block,
            // and the native result array is then left unfilled.
            GetRepositoryConnectorHost(((RepositoryConnectorHostHandle*)(b))).DeleteObjects(callContext, objVers, bDestroyPermanently, bCancellable, 
                out enumExtObjectInfos, out exception);
            CopyExtObjectInfos(enumExtObjectInfos, arrExtObjectInfos);
            if (exception != null)
            {
                SetManagedError(error, exception);
            }
        }
        catch (System.Exception ex)
        {
            SetManagedError(error, ex);
        }
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Same flow as ExecuteDeleteObjects without the permanent-destroy flag. It converts the
    /// inputs, creates a call context, calls UndeleteObjects on the host, copies the returned
    /// object infos, and only then records a reported exception.
    /// </summary>
    internal static void ExecuteUndeleteObjects(CContentProviderHost* b, CMF_ExtensionCallInformation* callinfo, uint ulObjVerCount, 
        CMF_ObjVer* pobjverObjVers, 
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool bCancellable, ExtObjectInfoArray* arrExtObjectInfos, CManagedError* error)
    {
        System.Exception exception = default(System.Exception);
        IEnumerable<CyviRel.Common.Types.ExtObjectInfo> enumExtObjectInfos = default;
        exception = null;
        try
        {
            CyviRel.ExternalConnectorHost.CallContext callContext;
            CyviRel.Common.Types.ObjVerCollection objVers = ToObjVerCollection(ulObjVerCount, pobjverObjVers);
            CyviRel.Common.Types.CallInformation netCallinfo = ToCallInformation(callinfo);
            callContext = GetRepositoryConnectorHost(((RepositoryConnectorHostHandle*)(b))).CreateCallContext(netCallinfo);
            enumExtObjectInfos = null;
            exception = null;
            // Results are copied before the exception is checked. A host that returns both data
            // and an error still delivers the data.
            GetRepositoryConnectorHost(((RepositoryConnectorHostHandle*)(b))).UndeleteObjects(callContext, objVers, bCancellable, out enumExtObjectInfos, out exception);
            CopyExtObjectInfos(enumExtObjectInfos, arrExtObjectInfos);
            if (exception != null)
            {
                SetManagedError(error, exception);
            }
        }
        catch (System.Exception ex)
        {
            SetManagedError(error, ex);
        }
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Same conversion and call-context steps as the delete path. It calls LockObjects, and the
    /// host's collection of locked versions is copied into arrLockedObjVers.
    /// </summary>
    internal static void ExecuteLockObjects(CContentProviderHost* b, CMF_ExtensionCallInformation* callinfo, uint ulObjVerCount, 
        CMF_ObjVer* pobjverObjVers, 
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool bCancellable, 
        ObjVerArray* arrLockedObjVers, 
        CManagedError* error)
    {
        System.Exception exception = default(System.Exception);
        CyviRel.Common.Types.ObjVerCollection extObjVers = default;
        exception = null;
        try
        {
            CyviRel.ExternalConnectorHost.CallContext callContext;
            CyviRel.Common.Types.ObjVerCollection objVers = ToObjVerCollection(ulObjVerCount, pobjverObjVers);
            CyviRel.Common.Types.CallInformation netCallinfo = ToCallInformation(callinfo);
            callContext = GetRepositoryConnectorHost(((RepositoryConnectorHostHandle*)(b))).CreateCallContext(netCallinfo);
            extObjVers = null;
            exception = null;
            GetRepositoryConnectorHost(((RepositoryConnectorHostHandle*)(b))).LockObjects(callContext, objVers, bCancellable, out extObjVers, out exception);
            CopyObjVers(extObjVers, arrLockedObjVers);
            if (exception != null)
            {
                SetManagedError(error, exception);
            }
        }
        catch (System.Exception ex)
        {
            SetManagedError(error, ex);
        }
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Mirrors ExecuteLockObjects but calls ReleaseLockForObjects and copies the released versions
    /// into arrReleasedObjVers.
    /// </summary>
    internal static void ExecuteReleaseLockForObjects(CContentProviderHost* b, CMF_ExtensionCallInformation* callinfo, uint ulObjVerCount, 
        CMF_ObjVer* pobjverObjVers, 
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool bCancellable, 
        ObjVerArray* arrReleasedObjVers, 
        CManagedError* error)
    {
        System.Exception exception = default(System.Exception);
        CyviRel.Common.Types.ObjVerCollection extObjVers = default;
        exception = null;
        try
        {
            CyviRel.ExternalConnectorHost.CallContext callContext;
            CyviRel.Common.Types.ObjVerCollection objVers = ToObjVerCollection(ulObjVerCount, pobjverObjVers);
            CyviRel.Common.Types.CallInformation netCallinfo = ToCallInformation(callinfo);
            callContext = GetRepositoryConnectorHost(((RepositoryConnectorHostHandle*)(b))).CreateCallContext(netCallinfo);
            extObjVers = null;
            exception = null;
            GetRepositoryConnectorHost(((RepositoryConnectorHostHandle*)(b))).ReleaseLockForObjects(callContext, objVers, bCancellable, out extObjVers, out exception);
            CopyObjVers(extObjVers, arrReleasedObjVers);
            if (exception != null)
            {
                SetManagedError(error, exception);
            }
        }
        catch (System.Exception ex)
        {
            SetManagedError(error, ex);
        }
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Like the other lock operations, but it forwards bForce along with bCancellable. The
    /// discarded versions go into arrDiscardedObjVers.
    /// </summary>
    internal static void ExecuteDiscardLockForObjects(CContentProviderHost* b, CMF_ExtensionCallInformation* callinfo, uint ulObjVerCount, 
        CMF_ObjVer* pobjverObjVers, 
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool bForce, 
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool bCancellable, 
        ObjVerArray* arrDiscardedObjVers, 
        CManagedError* error)
    {
        System.Exception exception = default(System.Exception);
        CyviRel.Common.Types.ObjVerCollection extObjVers = default;
        exception = null;
        try
        {
            CyviRel.ExternalConnectorHost.CallContext callContext;
            CyviRel.Common.Types.ObjVerCollection objVers = ToObjVerCollection(ulObjVerCount, pobjverObjVers);
            CyviRel.Common.Types.CallInformation netCallinfo = ToCallInformation(callinfo);
            callContext = GetRepositoryConnectorHost(((RepositoryConnectorHostHandle*)(b))).CreateCallContext(netCallinfo);
            extObjVers = null;
            exception = null;
            GetRepositoryConnectorHost(((RepositoryConnectorHostHandle*)(b))).DiscardLockForObjects(callContext, objVers, bForce, bCancellable, out extObjVers, out exception);
            // The copy runs before the error check, matching the other Execute* routines, so the
            // native array is filled even when an error is also set.
            CopyObjVers(extObjVers, arrDiscardedObjVers);
            if (exception != null)
            {
                SetManagedError(error, exception);
            }
        }
        catch (System.Exception ex)
        {
            SetManagedError(error, ex);
        }
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Reinterprets the handle pointer as a Block24Nine at the same address and passes it to its
    /// destroy routine. This relies on the two sharing one layout.
    /// </summary>
    internal static void ReleaseStdJyHandle(StdJyHandle* b)
    {
        DestroyBlock24Nine(((Block24Nine*)(b)));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Reinterprets the handle as a std.JpBlock at the same address and destroys it.
    /// </summary>
    internal static void ReleaseStdJpHandle(StdJpHandle* b)
    {
        DestroyJpBlock(((std.JpBlock*)(b)));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Reinterprets the handle as a Block24Ten at the same address and destroys it.
    /// </summary>
    internal static void ReleaseStdJoHandle(StdJoHandle* b)
    {
        DestroyBlock24Ten(((Block24Ten*)(b)));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Reinterprets the handle as a std.JnBlock at the same address and destroys it.
    /// </summary>
    internal static void ReleaseStdJnHandle(StdJnHandle* b)
    {
        DestroyJnBlock(((std.JnBlock*)(b)));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Reads the GCHandle value stored in the first pointer-sized slot of the native handle and
    /// casts its target back to the host. A handle that was allocated but never set yields null. A
    /// target of another type makes the cast throw.
    /// </summary>
    [System.Security.SecuritySafeCriticalAttribute]
    internal static CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.RepositoryConnectorHost GetRepositoryConnectorHost(RepositoryConnectorHostHandle* b)
    {
        System.IntPtr proxy = ((System.IntPtr)((*((void**)(b)))));
        System.Runtime.InteropServices.GCHandle wrapper = ((System.Runtime.InteropServices.GCHandle)(proxy));
        return ((CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.RepositoryConnectorHost)(wrapper.Target));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Replaces the target of the handle already in the slot. AllocateRepositoryConnectorHandle
    /// must have run first, or the slot holds no valid GCHandle. Because GCHandle is a struct, this
    /// changes the target of the existing handle and does not create a new one.
    /// </summary>
    [
    System.Diagnostics.DebuggerStepThroughAttribute]
    [System.Security.SecurityCriticalAttribute]
    internal static RepositoryConnectorHostHandle* SetRepositoryConnectorHost(RepositoryConnectorHostHandle* b, CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.RepositoryConnectorHost t)
    {
        System.IntPtr proxy = ((System.IntPtr)((*((void**)(b)))));
        System.Runtime.InteropServices.GCHandle wrapper = ((System.Runtime.InteropServices.GCHandle)(proxy));
        wrapper.Target = t;
        return b;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Frees the GCHandle and then zeroes the slot. The managed host can then be collected, and the
    /// native handle no longer points at a freed handle. Call it once per allocation.
    /// </summary>
    [
    System.Diagnostics.DebuggerStepThroughAttribute]
    [System.Security.SecurityCriticalAttribute]
    internal static void FreeRepositoryConnectorHost(RepositoryConnectorHostHandle* b)
    {
        System.IntPtr proxy = ((System.IntPtr)((*((void**)(b)))));
        System.Runtime.InteropServices.GCHandle wrapper = ((System.Runtime.InteropServices.GCHandle)(proxy));
        wrapper.Free();
        (*((void**)(b))) = ((void*)(default(void*)));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Allocates a GCHandle with a null target and stores its value in the handle's first slot.
    /// SetRepositoryConnectorHost fills in the real object later. The returned pointer is the same
    /// one passed in.
    /// </summary>
    [
    System.Diagnostics.DebuggerStepThroughAttribute]
    [System.Security.SecuritySafeCriticalAttribute]
    internal static RepositoryConnectorHostHandle* AllocateRepositoryConnectorHandle(RepositoryConnectorHostHandle* b)
    {
        System.IntPtr proxy = ((System.IntPtr)(System.Runtime.InteropServices.GCHandle.Alloc(default(object))));
        (*((void**)(b))) = ((void*)(proxy));
        return b;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Reinterprets the handle as a std.KvBlock at the same address and destroys it.
    /// </summary>
    internal static void ReleaseStdKvHandle(StdKvHandle* b)
    {
        DestroyKvBlock(((std.KvBlock*)(b)));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Has no effect. The try block is empty, so nothing can reach the catch block.
    /// </summary>
    internal static void ResetExternalObjectTypeHost(CExternalObjectTypeHost* b)
    {
        try
        {
        }
        catch (System.Exception)
        {
        }
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Copies the native characters into a new managed string. The string(char*) constructor reads
    /// up to the first null character. The result is returned boxed as object.
    /// </summary>
    internal static object ToManagedString(CMF_String* szExtID)
    {
        string netSzExtID = new string(GetStringChars(szExtID));
        object result = ((object)(netSzExtID));
        return result;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Builds the list of ColumnValue entries whose property definition id appears in the
    /// dictionary. Property values with no matching entry are skipped, and an empty array gives an
    /// empty list. The ColumnValue objects are the dictionary's own instances, so converting a
    /// value also changes the dictionary.
    /// </summary>
    internal static System.Collections.Generic.List<CyviRel.Extensibility.ExternalObjectTypes.ColumnValue> MapColumnValues(
        CMF_PropertyValueArray* pvarr,
        System.Collections.Generic.Dictionary<int, CyviRel.Extensibility.ExternalObjectTypes.ColumnValue> mdicColumnValueByPropertyDef)
    {
        System.Collections.Generic.List<CyviRel.Extensibility.ExternalObjectTypes.ColumnValue> proxies = new System.Collections.Generic.List<CyviRel.Extensibility.ExternalObjectTypes.ColumnValue>();
        uint index = 0;
        // The if guard and the do/while together act as a plain for loop. The count is re-read on
        // every pass.
        if ((index < GetPropertyValueCount(pvarr)))
        {
            do
            {
                CMF_PropertyValue* propertyValue = GetPropertyValueAt(pvarr, index);
                CyviRel.Extensibility.ExternalObjectTypes.ColumnValue columnValue = null;
                columnValue = null;
                if (mdicColumnValueByPropertyDef.TryGetValue(GetPropertyDefId(propertyValue), out columnValue))
                {
                    // The existing column value is handed to the converter along with the native
                    // value, and the result overwrites it. If the same definition id occurs twice,
                    // the same ColumnValue is added to the list twice and holds the later value.
                    object convertedValue = ConvertPropertyValue(propertyValue, ((object)(columnValue.Value)));
                    (columnValue).Value = convertedValue;
                    proxies.Add(columnValue);
                }
                index = ((uint)((index + 1)));
            }
            while ((index < GetPropertyValueCount(pvarr)));
        }
        return proxies;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Same GCHandle lookup as GetRepositoryConnectorHost, but the handle's target is cast to
    /// ExternalObjectTypeHost.
    /// </summary>
    [System.Security.SecuritySafeCriticalAttribute]
    internal static CyviRel.ExternalConnectorHost.ExternalObjectTypeHosting.ExternalObjectTypeHost GetExternalObjectTypeHost(ExternalObjectTypeHostHandle* b)
    {
        System.IntPtr proxy = ((System.IntPtr)((*((void**)(b)))));
        System.Runtime.InteropServices.GCHandle wrapper = ((System.Runtime.InteropServices.GCHandle)(proxy));
        return ((CyviRel.ExternalConnectorHost.ExternalObjectTypeHosting.ExternalObjectTypeHost)(wrapper.Target));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Retargets the GCHandle already stored in the first slot. The matching Allocate call must
    /// come first.
    /// </summary>
    [
    System.Diagnostics.DebuggerStepThroughAttribute]
    [System.Security.SecurityCriticalAttribute]
    internal static ExternalObjectTypeHostHandle* SetExternalObjectTypeHost(ExternalObjectTypeHostHandle* b, CyviRel.ExternalConnectorHost.ExternalObjectTypeHosting.ExternalObjectTypeHost t)
    {
        System.IntPtr proxy = ((System.IntPtr)((*((void**)(b)))));
        System.Runtime.InteropServices.GCHandle wrapper = ((System.Runtime.InteropServices.GCHandle)(proxy));
        wrapper.Target = t;
        return b;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Frees the GCHandle and zeroes the slot, so the native side no longer holds a handle value.
    /// </summary>
    [
    System.Diagnostics.DebuggerStepThroughAttribute]
    [System.Security.SecurityCriticalAttribute]
    internal static void FreeExternalObjectTypeHost(ExternalObjectTypeHostHandle* b)
    {
        System.IntPtr proxy = ((System.IntPtr)((*((void**)(b)))));
        System.Runtime.InteropServices.GCHandle wrapper = ((System.Runtime.InteropServices.GCHandle)(proxy));
        wrapper.Free();
        (*((void**)(b))) = ((void*)(default(void*)));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Stores a new GCHandle with a null target in the handle's first slot.
    /// SetExternalObjectTypeHost fills in the target later.
    /// </summary>
    [
    System.Diagnostics.DebuggerStepThroughAttribute]
    [System.Security.SecuritySafeCriticalAttribute]
    internal static ExternalObjectTypeHostHandle* AllocateExternalObjectTypeHandle(ExternalObjectTypeHostHandle* b)
    {
        System.IntPtr proxy = ((System.IntPtr)(System.Runtime.InteropServices.GCHandle.Alloc(default(object))));
        (*((void**)(b))) = ((void*)(proxy));
        return b;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Reads the GCHandle from the first slot and casts its target to ExternalObjectTypeConnection.
    /// The result is null until a connection has been set.
    /// </summary>
    [System.Security.SecuritySafeCriticalAttribute]
    internal static CyviRel.ExternalConnectorHost.ExternalObjectTypeHosting.ExternalObjectTypeConnection GetExternalObjectTypeConnection(ExternalObjectTypeConnectionHandle* b)
    {
        System.IntPtr proxy = ((System.IntPtr)((*((void**)(b)))));
        System.Runtime.InteropServices.GCHandle wrapper = ((System.Runtime.InteropServices.GCHandle)(proxy));
        return ((CyviRel.ExternalConnectorHost.ExternalObjectTypeHosting.ExternalObjectTypeConnection)(wrapper.Target));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Changes the target of the existing GCHandle. It does not allocate, so
    /// AllocateExternalObjectTypeConnectionHandle must have been called first.
    /// </summary>
    [
    System.Diagnostics.DebuggerStepThroughAttribute]
    [System.Security.SecurityCriticalAttribute]
    internal static ExternalObjectTypeConnectionHandle* SetExternalObjectTypeConnection(ExternalObjectTypeConnectionHandle* b, CyviRel.ExternalConnectorHost.ExternalObjectTypeHosting.ExternalObjectTypeConnection t)
    {
        System.IntPtr proxy = ((System.IntPtr)((*((void**)(b)))));
        System.Runtime.InteropServices.GCHandle wrapper = ((System.Runtime.InteropServices.GCHandle)(proxy));
        wrapper.Target = t;
        return b;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Frees the connection's GCHandle and zeroes the slot so the handle cannot be reached through
    /// this pointer again.
    /// </summary>
    [
    System.Diagnostics.DebuggerStepThroughAttribute]
    [System.Security.SecurityCriticalAttribute]
    internal static void FreeExternalObjectTypeConnection(ExternalObjectTypeConnectionHandle* b)
    {
        System.IntPtr proxy = ((System.IntPtr)((*((void**)(b)))));
        System.Runtime.InteropServices.GCHandle wrapper = ((System.Runtime.InteropServices.GCHandle)(proxy));
        wrapper.Free();
        (*((void**)(b))) = ((void*)(default(void*)));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Creates an empty-target GCHandle for a connection and writes its value into the handle's
    /// first slot.
    /// </summary>
    [
    System.Diagnostics.DebuggerStepThroughAttribute]
    [System.Security.SecuritySafeCriticalAttribute]
    internal static ExternalObjectTypeConnectionHandle* AllocateExternalObjectTypeConnectionHandle(ExternalObjectTypeConnectionHandle* b)
    {
        System.IntPtr proxy = ((System.IntPtr)(System.Runtime.InteropServices.GCHandle.Alloc(default(object))));
        (*((void**)(b))) = ((void*)(proxy));
        return b;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Frees the string held in the object's first field. If bit 0 of flags is set, it also returns
    /// the 8-byte object itself to the allocator. The address is returned in both cases.
    /// </summary>
    internal static void* FreeCComBstr(ATL.CComBSTR* b, uint flags)
    {
        SysFreeString(*((char**)(b)));
        if (((flags & 1) != 0))
        {
            OperatorDelete(((void*)(b)), ((ulong)(8)));
        }
        return ((void*)(b));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Returns a new copy of the held string, or null when no string is held. Copying by byte
    /// length keeps the exact payload, including embedded null characters and odd byte counts. The
    /// caller owns the copy.
    /// </summary>
    internal static char* CopyBstr(ATL.CComBSTR* b)
    {
        ulong num = ((ulong)(*((char**)(b))));
        if ((num == ((ulong)(0))))
        {
            return null;
        }
        return SysAllocStringByteLen(((sbyte*)(*((char**)(b)))), SysStringByteLen(((char*)(num))));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// The string pointer is the object's first field, so the object's address is also the field's
    /// address. Writing through the result replaces the pointer without freeing the old string.
    /// </summary>
    internal static char** GetCComBstrPointer(ATL.CComBSTR* b)
    {
        return ((char**)(b));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Moves the variant into pDest rather than duplicating it. It clears the destination and
    /// copies the 24 raw bytes, then zeroes the source's leading type field so the source no longer
    /// claims the contents. A null destination returns a failure code at once, and a failed clear
    /// returns its HRESULT with both variants untouched.
    /// </summary>
    internal static int CopyVariant(ATL.CComVariant* b, tagVARIANT* pDest)
    {
        if ((pDest == null))
        {
            return -2147467261;
        }
        int hr = VariantClear(pDest);
        if ((hr >= 0))
        {
            int temp = CopyVariantMemory(((void*)(pDest)), ((ulong)(24)), ((void*)(b)), ((ulong)(24)));
            // A copy result of 0 or 80 is accepted. Result 12 raises a memory exception, and any
            // other value raises an invalid-argument exception.
            switch (temp)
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
            (*((short*)(b))) = 0;
            hr = 0;
        }
        return hr;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Reads the GCHandle in the first slot and casts its target to FileTransferSession.
    /// </summary>
    [System.Security.SecuritySafeCriticalAttribute]
    internal static CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.FileTransferSession GetFileTransferSession(FileTransferSessionHandle* b)
    {
        System.IntPtr proxy = ((System.IntPtr)((*((void**)(b)))));
        System.Runtime.InteropServices.GCHandle wrapper = ((System.Runtime.InteropServices.GCHandle)(proxy));
        return ((CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.FileTransferSession)(wrapper.Target));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Same lookup as GetFileTransferSession: it casts the GCHandle target in the first slot to
    /// FileTransferSession.
    /// </summary>
    [System.Security.SecuritySafeCriticalAttribute]
    internal static CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.FileTransferSession ReadFileTransferSession(FileTransferSessionHandle* b)
    {
        System.IntPtr proxy = ((System.IntPtr)((*((void**)(b)))));
        System.Runtime.InteropServices.GCHandle wrapper = ((System.Runtime.InteropServices.GCHandle)(proxy));
        return ((CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.FileTransferSession)(wrapper.Target));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Points the existing GCHandle at the given session and returns the same handle pointer.
    /// </summary>
    [
    System.Diagnostics.DebuggerStepThroughAttribute]
    [System.Security.SecurityCriticalAttribute]
    internal static FileTransferSessionHandle* SetFileTransferSession(FileTransferSessionHandle* b, CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.FileTransferSession t)
    {
        System.IntPtr proxy = ((System.IntPtr)((*((void**)(b)))));
        System.Runtime.InteropServices.GCHandle wrapper = ((System.Runtime.InteropServices.GCHandle)(proxy));
        wrapper.Target = t;
        return b;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Frees the session's GCHandle and zeroes the slot.
    /// </summary>
    [
    System.Diagnostics.DebuggerStepThroughAttribute]
    [System.Security.SecurityCriticalAttribute]
    internal static void FreeFileTransferSession(FileTransferSessionHandle* b)
    {
        System.IntPtr proxy = ((System.IntPtr)((*((void**)(b)))));
        System.Runtime.InteropServices.GCHandle wrapper = ((System.Runtime.InteropServices.GCHandle)(proxy));
        wrapper.Free();
        (*((void**)(b))) = ((void*)(default(void*)));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Passes the managed service-host list straight to CopyServiceHosts, which fills the native
    /// array.
    /// </summary>
    internal static void ConstructGeneratedWrappers(System.Collections.Generic.List<CyviRel.ExternalConnectorHost.ApplicationServiceHosts.IServiceHost> serviceHosts, 
        ServiceHostArray* arrServiceHosts)
    {
        CopyServiceHosts(serviceHosts, arrServiceHosts);
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Casts the GCHandle target stored in the first slot to ObjectIndexerServiceHost.
    /// </summary>
    [System.Security.SecuritySafeCriticalAttribute]
    internal static CyviRel.ExternalConnectorHost.ApplicationServiceHosts.ObjectIndexerServiceHost GetObjectIndexerServiceHost(ObjectIndexerServiceHostHandle* b)
    {
        System.IntPtr proxy = ((System.IntPtr)((*((void**)(b)))));
        System.Runtime.InteropServices.GCHandle wrapper = ((System.Runtime.InteropServices.GCHandle)(proxy));
        return ((CyviRel.ExternalConnectorHost.ApplicationServiceHosts.ObjectIndexerServiceHost)(wrapper.Target));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Changes the target of the object indexer's existing GCHandle. The handle must have been
    /// allocated first.
    /// </summary>
    [
    System.Diagnostics.DebuggerStepThroughAttribute]
    [System.Security.SecurityCriticalAttribute]
    internal static ObjectIndexerServiceHostHandle* SetObjectIndexerServiceHost(ObjectIndexerServiceHostHandle* b, CyviRel.ExternalConnectorHost.ApplicationServiceHosts.ObjectIndexerServiceHost t)
    {
        System.IntPtr proxy = ((System.IntPtr)((*((void**)(b)))));
        System.Runtime.InteropServices.GCHandle wrapper = ((System.Runtime.InteropServices.GCHandle)(proxy));
        wrapper.Target = t;
        return b;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Frees the indexer's GCHandle and zeroes the slot.
    /// </summary>
    [
    System.Diagnostics.DebuggerStepThroughAttribute]
    [System.Security.SecurityCriticalAttribute]
    internal static void FreeObjectIndexerServiceHost(ObjectIndexerServiceHostHandle* b)
    {
        System.IntPtr proxy = ((System.IntPtr)((*((void**)(b)))));
        System.Runtime.InteropServices.GCHandle wrapper = ((System.Runtime.InteropServices.GCHandle)(proxy));
        wrapper.Free();
        (*((void**)(b))) = ((void*)(default(void*)));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Creates a null-target GCHandle and stores its value in the indexer handle's first slot.
    /// </summary>
    [
    System.Diagnostics.DebuggerStepThroughAttribute]
    [System.Security.SecuritySafeCriticalAttribute]
    internal static ObjectIndexerServiceHostHandle* AllocateObjectIndexerServiceHandle(ObjectIndexerServiceHostHandle* b)
    {
        System.IntPtr proxy = ((System.IntPtr)(System.Runtime.InteropServices.GCHandle.Alloc(default(object))));
        (*((void**)(b))) = ((void*)(proxy));
        return b;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Treats the error object as an entry vector at the same address. It attaches the exception to
    /// the most recent entry instead of starting a new one. When there are no entries yet, the
    /// exception is dropped.
    /// </summary>
    internal static void AppendManagedError(CManagedError* b, System.Exception ex)
    {
        if ((GetErrorEntryCount(((std.ErrorEntryVector*)(b))) > ((ulong)(0))))
        {
            AppendExceptionToEntry(GetLastErrorEntry(((std.ErrorEntryVector*)(b))), ex);
        }
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Reads the first pointer-sized field and returns it retyped as a GetMotiveErrorInfoNoAddRef
    /// pointer.
    /// </summary>
    internal static ATL.GetMotiveErrorInfoNoAddRef* ReadAtlLqPointer(ATL.GetMotiveErrorInfoPtr* b)
    {
        return ((ATL.GetMotiveErrorInfoNoAddRef*)(*((long**)(b))));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Returns the address of the stored interface pointer, which is the object's own address, so
    /// the pointer can be written through it.
    /// </summary>
    internal static IGetMotiveErrorInfo** AsGetMotiveErrorInfoPointers(ATL.GetMotiveErrorInfoPtr* b)
    {
        return ((IGetMotiveErrorInfo**)(b));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Returns the stored interface pointer itself, without changing any reference count.
    /// </summary>
    internal static IGetMotiveErrorInfo* ReadGetMotiveErrorInfoPointer(ATL.GetMotiveErrorInfoPtr* b)
    {
        return ((IGetMotiveErrorInfo*)(*((long**)(b))));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Nulls the stored pointer without releasing it. Whoever held it keeps that responsibility.
    /// </summary>
    internal static ATL.InterfacePtrHolder* ClearAtlLlPointer(ATL.InterfacePtrHolder* b)
    {
        (*((long**)(b))) = null;
        return b;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Returns the first field retyped as a SetMotiveErrorInfoNoAddRef pointer.
    /// </summary>
    internal static ATL.SetMotiveErrorInfoNoAddRef* ReadAtlLsPointer(ATL.SetMotiveErrorInfoPtr* b)
    {
        return ((ATL.SetMotiveErrorInfoNoAddRef*)(*((long**)(b))));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Returns the address of the stored pointer so the pointer can be written through it.
    /// </summary>
    internal static ISetMotiveErrorInfo** AsSetMotiveErrorInfoPointers(ATL.SetMotiveErrorInfoPtr* b)
    {
        return ((ISetMotiveErrorInfo**)(b));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Returns the stored ISetMotiveErrorInfo pointer as it is.
    /// </summary>
    internal static ISetMotiveErrorInfo* ReadSetMotiveErrorInfoPointer(ATL.SetMotiveErrorInfoPtr* b)
    {
        return ((ISetMotiveErrorInfo*)(*((long**)(b))));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Returns the first field retyped as an InterfaceNoAddRef pointer.
    /// </summary>
    internal static ATL.InterfaceNoAddRef* ReadAtlLtPointer(ATL.InterfacePtr* b)
    {
        return ((ATL.InterfaceNoAddRef*)(*((long**)(b))));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Frees the heap block in the first field when it is non-null. The field itself is left
    /// unchanged.
    /// </summary>
    internal static void FreeAtlLvMemory(ATL.HeapBuffer* b)
    {
        ulong temp = ((ulong)(*((long**)(b))));
        if ((temp != ((ulong)(0))))
        {
            free(((void*)(temp)));
        }
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// The element count is passed as both the destination size and the source size, so the size
    /// check in SafeMemoryCopy always passes. Only a null pointer with a non-zero count gives an
    /// error, and that error raises an invalid-argument exception. A count of zero copies nothing.
    /// </summary>
    internal static void CopyBytesChecked(byte* pDest, byte* pSrc, ulong nElements)
    {
        int temp1 = SafeMemoryCopy(((void*)(pDest)), nElements, ((void*)(pSrc)), nElements);
        switch (temp1)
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
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Converts the thread's last Win32 error to an HRESULT and hands it to ThrowIfOleFailed. An
    /// error of 0 maps to HRESULT 0.
    /// </summary>
    internal static void RaiseLastWin32Error()
    {
        ThrowIfOleFailed(ToHResultFromWin32(GetLastError()));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Hands ownership of the string to the caller. The field is nulled, so a later free of this
    /// object does not release the returned pointer.
    /// </summary>
    internal static char* DetachCComBstr(ATL.CComBSTR* b)
    {
        char* temp = (*((char**)(b)));
        (*((char**)(b))) = null;
        return temp;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Turns the comparison's integer result into a bool: any non-zero result counts as equal.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsStringEqual(ATL.StringRef* str1, char* psz2)
    {
        int temp;
        if ((AreStringsEqual(str1, psz2) == 0))
        {
            temp = 0;
        }
        else
        {
            temp = 1;
        }
        return ((byte)(temp)) != 0;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Returns true only when no string pointer is held. An allocated string of zero length counts
    /// as not empty. The other argument is not read.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsBstrEmpty(ATL.CComBSTR* b, void* other)
    {
        return ((byte)((((ulong)(*((long**)(b)))) == ((ulong)(0))) ? 1 : 0)) != 0;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Returns the buffer's first field as a byte pointer.
    /// </summary>
    internal static byte* ReadBytePointer(ATL.ByteBuffer* b)
    {
        return ((byte*)(*((long**)(b))));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    internal static uint GetErrorPathNotFound()
    {
        return 3;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// The checks run in a fixed order. A zero source size succeeds before the pointers are looked
    /// at, so null pointers are allowed when nothing is copied. Next come a null destination, a
    /// null source and a destination smaller than the source. Each error sets errno to the code it
    /// returns and calls the invalid-parameter handler. For example, a destination size of 8 and a
    /// source size of 16 return 34 and copy nothing.
    /// </summary>
    internal static int SafeMemoryCopy(
        void* _Destination, ulong _DestinationSize, 
        void* _Source, ulong _SourceSize)
    {
        if ((_SourceSize == ((ulong)(0))))
        {
            return 0;
        }
        if ((_Destination == null))
        {
            (*(_errno())) = 22;
            _invalid_parameter_noinfo();
            return 22;
        }
        if ((_Source == null))
        {
            (*(_errno())) = 22;
            _invalid_parameter_noinfo();
            return 22;
        }
        if ((_DestinationSize < _SourceSize))
        {
            (*(_errno())) = 34;
            _invalid_parameter_noinfo();
            return 34;
        }
        // memmove is used, so the source and destination ranges may overlap.
        memmove(_Destination, _Source, ((ulong)(_SourceSize)));
        return 0;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Zeroes the stored handle value without closing it, and returns the same pointer.
    /// </summary>
    internal static ATL.HandleHolder* ClearAtlHsHandle(ATL.HandleHolder* b)
    {
        (*((long**)(b))) = null;
        return b;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Returns the stored string pointer without copying it. It stays owned by the object.
    /// </summary>
    internal static char* ReadBstrChars(ATL.CComBSTR* b)
    {
        return ((char*)(*((long**)(b))));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Frees the service host's GCHandle and zeroes the slot, like the other Free routines.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute]
    [System.Security.SecurityCriticalAttribute]
    internal static void FreeLwHandle(ServiceHostHandle* b)
    {
        System.IntPtr proxy = ((System.IntPtr)((*((void**)(b)))));
        System.Runtime.InteropServices.GCHandle wrapper = ((System.Runtime.InteropServices.GCHandle)(proxy));
        wrapper.Free();
        (*((void**)(b))) = ((void*)(default(void*)));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Casts the GCHandle target in the first slot to IntelligenceServiceHost.
    /// </summary>
    [System.Security.SecuritySafeCriticalAttribute]
    internal static CyviRel.ExternalConnectorHost.IntelligenceServiceHosting.IntelligenceServiceHost GetIntelligenceServiceHost(IntelligenceServiceHostHandle* b)
    {
        System.IntPtr proxy = ((System.IntPtr)((*((void**)(b)))));
        System.Runtime.InteropServices.GCHandle wrapper = ((System.Runtime.InteropServices.GCHandle)(proxy));
        return ((CyviRel.ExternalConnectorHost.IntelligenceServiceHosting.IntelligenceServiceHost)(wrapper.Target));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Changes the target of the intelligence host's existing GCHandle and returns the handle
    /// pointer.
    /// </summary>
    [
    System.Diagnostics.DebuggerStepThroughAttribute]
    [System.Security.SecurityCriticalAttribute]
    internal static IntelligenceServiceHostHandle* SetIntelligenceServiceHost(IntelligenceServiceHostHandle* b, CyviRel.ExternalConnectorHost.IntelligenceServiceHosting.IntelligenceServiceHost t)
    {
        System.IntPtr proxy = ((System.IntPtr)((*((void**)(b)))));
        System.Runtime.InteropServices.GCHandle wrapper = ((System.Runtime.InteropServices.GCHandle)(proxy));
        wrapper.Target = t;
        return b;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Frees the intelligence host's GCHandle and zeroes the slot.
    /// </summary>
    [
    System.Diagnostics.DebuggerStepThroughAttribute]
    [System.Security.SecurityCriticalAttribute]
    internal static void FreeIntelligenceServiceHost(IntelligenceServiceHostHandle* b)
    {
        System.IntPtr proxy = ((System.IntPtr)((*((void**)(b)))));
        System.Runtime.InteropServices.GCHandle wrapper = ((System.Runtime.InteropServices.GCHandle)(proxy));
        wrapper.Free();
        (*((void**)(b))) = ((void*)(default(void*)));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Creates a null-target GCHandle and stores its value in the intelligence handle's first slot.
    /// </summary>
    [
    System.Diagnostics.DebuggerStepThroughAttribute]
    [System.Security.SecuritySafeCriticalAttribute]
    internal static IntelligenceServiceHostHandle* AllocateIntelligenceServiceHandle(IntelligenceServiceHostHandle* b)
    {
        System.IntPtr proxy = ((System.IntPtr)(System.Runtime.InteropServices.GCHandle.Alloc(default(object))));
        (*((void**)(b))) = ((void*)(proxy));
        return b;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    internal static void UnwrapCrossDomainExceptions(CManagedErrorScope* b, System.Exception ex)
    {
        System.Exception currentEx = ex;
        System.Exception storedEx = null;
        while (currentEx != null)
        {
            AddManagedError(((CManagedError*)(b)), currentEx);
            System.Exception previousEx = currentEx;
            currentEx = currentEx.InnerException;
            if (currentEx == null)
            {
                try
                {
                    storedEx = null;
                    System.Runtime.Serialization.SerializationException serializationEx = previousEx as System.Runtime.Serialization.SerializationException;
                    // TryGetException runs only when the last exception in the chain is a
                    // SerializationException. Any exception from the storage lookup is swallowed,
                    // so the walk still ends normally.
                    if ((serializationEx != null) && CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain.CrossDomainExceptionStorage.TryGetException(
                            serializationEx, out storedEx))
                    {
                        // When the stored exception's message matches, it is merged into the entry
                        // just made for the serialization exception, and the walk continues with
                        // its inner exception. When the message differs or nothing usable is
                        // stored, the stored exception becomes the next item in the chain. A null
                        // stored exception ends the walk.
                        if ((storedEx != null) && (storedEx.Message == previousEx.Message))
                        {
                            AppendManagedError(((CManagedError*)(b)), storedEx);
                            currentEx = storedEx.InnerException;
                        }
                        else
                        {
                            currentEx = storedEx;
                        }
                        // Clears the stored slot so a later unwind does not pick up the same
                        // exception again.
                        CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain.CrossDomainExceptionStorage.Local.Set(null);
                    }
                }
                catch (System.Exception)
                {
                }
                // When the walk continues past a serialization exception, the next exception's
                // message is added as its own entry with a fixed HRESULT. The loop then adds the
                // exception itself.
                if ((previousEx is System.Runtime.Serialization.SerializationException))
                {
                    if ((currentEx != null))
                    {
                        AddManagedErrorMessage(((CManagedError*)(b)), currentEx.Message, -2146233088);
                    }
                }
            }
        }
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Runs the module termination on the same address, treating the DLL module as a CAtlModule,
    /// and returns the pointer.
    /// </summary>
    internal static ATL.DllModule* TerminateAtlModule(ATL.DllModule* b)
    {
        TermCAtlModule(((ATL.CAtlModule*)(b)));
        return b;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Destroys the pair first. If bit 0 of flags is set, it then frees the 16-byte object. The
    /// address is returned either way.
    /// </summary>
    internal static void* FreeKeyValuePair(RegisterServerHelper.KeyValuePair* b, uint flags)
    {
        DestroyKeyValuePair(b);
        if (((flags & 1) != 0))
        {
            OperatorDelete(((void*)(b)), ((ulong)(16)));
        }
        return ((void*)(b));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Returns 5000 no matter what application object is passed.
    /// </summary>
    internal static uint GetDefaultTimeoutMs(CWinApp* b)
    {
        return 5000;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Returns null for any application object.
    /// </summary>
    internal static void* GetWinAppNullHandle(CWinApp* b)
    {
        return null;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Returns 0 for any application object.
    /// </summary>
    internal static uint GetWinAppFlags(CWinApp* b)
    {
        return 0;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Writes nothing to the dump context.
    /// </summary>
    internal static void DumpObject(CObject* b, CDumpContext* dc)
    {
        
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Has no effect on the object.
    /// </summary>
    internal static void ReleaseCObject(CObject* b)
    {
        
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Reads and writes nothing through the archive.
    /// </summary>
    internal static void SerializeObject(CObject* b, CArchive* ar)
    {
        
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Always returns the same failure HRESULT. It never writes to ppvObject, so the caller's out
    /// pointer keeps whatever it held.
    /// </summary>
    internal static int QueryRegObjectInterface(ATL.CRegObject* b, _GUID* riid, void** ppvObject)
    {
        return -2147467263;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Returns a constant 1. No count is kept, so repeated calls do not change anything.
    /// </summary>
    internal static uint AddRefRegObject(ATL.CRegObject* b)
    {
        return 1;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Returns a constant 0. Like AddRefRegObject, it keeps no count.
    /// </summary>
    internal static uint GetRegObjectRemaining(ATL.CRegObject* b)
    {
        return 0;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Forwards to the destroy routine for the module object at the same address.
    /// </summary>
    internal static void DestroyAtlMf(ATL.ModuleObject* b)
    {
        DestroyModuleObject(b);
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Frees the buffer held in the first field and then nulls it. A second call passes null to the
    /// free routine instead of the old address.
    /// </summary>
    internal static void ReleaseAtlMhString(ATL.StringBuffer* b)
    {
        FreeStringBuffer((*((long**)(b))));
        (*((long**)(b))) = null;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Leaves both the context and the pointed-to string pointer unchanged.
    /// </summary>
    internal static void ResetCharPointer(void* context, char** value)
    {
        
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Frees the block held in the first field. The field keeps its old address, so each allocation
    /// should be freed once.
    /// </summary>
    internal static void FreeAtlMiBuffer(ATL.TempCharBuffer* b)
    {
        free((*((long**)(b))));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Allocates nBytes on the CRT heap. On failure it reports a fixed failure HRESULT through
    /// ThrowIfOleFailed, then stores the pointer in the buffer's first field.
    /// </summary>
    internal static void AllocateAtlMiBuffer(ATL.TempCharBuffer* b, ulong nBytes)
    {
        char* buffer = ((char*)(malloc(nBytes)));
        if ((buffer == null))
        {
            ThrowIfOleFailed(-2147024882);
        }
        (*((char**)(b))) = buffer;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Same mapping as ToHResultFromWin32, applied to GetLastError. Values that are zero or
    /// negative as int pass through. A positive code keeps its low 16 bits combined with
    /// 0x80070000, so error 5 becomes 0x80070005.
    /// </summary>
    internal static int GetLastErrorHResult()
    {
        uint nVal = GetLastError();
        uint result;
        if ((((int)(nVal)) <= 0))
        {
            result = nVal;
        }
        else
        {
            result = ((nVal & ((uint)(65535))) | ((uint)(2147942400)));
        }
        return ((int)(result));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Multiplies in 64 bits so the size cannot wrap. Any product above 4294967295 returns null
    /// without allocating. For example, 65536 × 65536 = 2^32 is rejected, while 65535 × 65536 is
    /// allocated.
    /// </summary>
    internal static void* AllocateCoTaskMemArray(uint nCount, uint nSize)
    {
        void* pv = ((void*)(0));
        ulong nBytes = ((ulong)(nCount)) * ((ulong)(nSize));
        if ((nBytes <= ((ulong)(4294967295))))
        {
            pv = CoTaskMemAlloc(((uint)(nBytes)));
        }
        return pv;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Uses the same 64-bit overflow check as AllocateCoTaskMemArray. When the size is too large,
    /// null is returned and pvMemory is not touched, so the caller still owns the original block.
    /// </summary>
    internal static void* ReallocateCoTaskMemArray(void* pvMemory, uint nCount, uint nSize)
    {
        void* pv = ((void*)(0));
        ulong nBytes = ((ulong)(nCount)) * ((ulong)(nSize));
        if ((nBytes <= ((ulong)(4294967295))))
        {
            pv = CoTaskMemRealloc(pvMemory, ((uint)(nBytes)));
        }
        return pv;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Frees the wide buffer held in the first field without resetting the field.
    /// </summary>
    internal static void FreeAtlMmBuffer(ATL.TempWideBuffer* b)
    {
        free((*((long**)(b))));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Allocates nBytes for the wide buffer. Failure to allocate is reported through
    /// ThrowIfOleFailed before the pointer is stored.
    /// </summary>
    internal static void AllocateAtlMmBuffer(ATL.TempWideBuffer* b, ulong nBytes)
    {
        char* buffer = ((char*)(malloc(nBytes)));
        if ((buffer == null))
        {
            ThrowIfOleFailed(-2147024882);
        }
        (*((char**)(b))) = buffer;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Frees the byte buffer held in the first field without resetting the field.
    /// </summary>
    internal static void FreeAtlMoBuffer(ATL.TempByteBuffer* b)
    {
        free((*((long**)(b))));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Allocates nBytes for the byte buffer. On failure it is reported before the pointer is
    /// stored.
    /// </summary>
    internal static void AllocateAtlMoBuffer(ATL.TempByteBuffer* b, ulong nBytes)
    {
        byte* buffer = ((byte*)(malloc(nBytes)));
        if ((buffer == null))
        {
            ThrowIfOleFailed(-2147024882);
        }
        (*((byte**)(b))) = buffer;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Before multiplying, it checks that tRight is no larger than the maximum divided by tLeft, so
    /// the product cannot wrap. For example, with tLeft = 2^33 the limit is 2^31 − 1. tRight = 2^31
    /// fails and goes to ThrowIfOleFailed, while 2^31 − 1 succeeds. A zero tLeft returns 0 without
    /// dividing.
    /// </summary>
    internal static ulong MultiplyChecked(ulong tLeft, ulong tRight)
    {
        ulong product = default(ulong);
        if ((tLeft == ((ulong)(0))))
        {
            product = 0;
        }
        else
        {
            if (((ulong)(18446744073709551615) / tLeft) >= tRight)
            {
                product = tLeft * tRight;
            }
            else
            {
                ThrowIfOleFailed(-2147024362);
            }
        }
        return product;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    internal static byte ParseHexDigit([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U2)]
    char ch)
    {
        // Offsets from '0' decide the case. Offsets 0–9 are digits, 17–22 are 'A'–'F' and 49–54
        // are 'a'–'f'. For example, 'B' gives offset 18 and returns 11, and 'f' gives offset 54
        // and returns 15. Any other character returns 0, the same as '0'.
        int num = ((int)(ch)) - '0';
        switch (num)
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
                return ((byte)(((int)(ch)) - '0'));
            case 17:
            case 18:
            case 19:
            case 20:
            case 21:
            case 22:
                return ((byte)(((int)(ch)) - 'A' + 10));
            case 49:
            case 50:
            case 51:
            case 52:
            case 53:
            case 54:
                return ((byte)(((int)(ch)) - 'a' + 10));
        }
        return 0;
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Codes that are zero or have the sign bit set pass through unchanged. A positive Win32 code
    /// keeps its low 16 bits combined with 0x80070000, so 3 becomes 0x80070003 and 0 stays 0.
    /// </summary>
    internal static int ToHResultFromWin32(uint nError)
    {
        uint result;
        if ((((int)(nError)) <= 0))
        {
            result = nError;
        }
        else
        {
            result = ((nError & ((uint)(65535))) | ((uint)(2147942400)));
        }
        return ((int)(result));
    }
}
#endregion
#region General

internal unsafe partial class Module1
{
    /// <summary>
    /// Has no effect on the module structure.
    /// </summary>
    internal static void ResetAtlModule(ATL._ATL_MODULE70* b)
    {
        
    }
}
#endregion
