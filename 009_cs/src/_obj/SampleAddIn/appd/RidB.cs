/*
 * Declares fixed-size opaque value types that each reserve a raw byte region. Each type has one
 * private placeholder field, and its StructLayout Size sets the total size, so managed code can
 * hold, embed or point at the region without seeing any members. The types fall into three groups:
 * long-backed NativeBlock structs marked UnsafeValueType, int-backed NativeSlot and NativeCell
 * structs, and structs with class-style names. No methods are declared, and nothing here reads or
 * writes their contents.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Size = 116 makes the struct occupy 116 bytes, although its only field is an 8-byte long, and the
/// remaining bytes are never named in managed code. NativeCppClass marks the type as standing for a
/// native class. UnsafeValueType marks it as holding an unmanaged buffer that could be overrun.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 116)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock116
{
	/// <summary>
	/// The field only keeps the struct from being empty. It is private, unread here, and its value
	/// means nothing on its own.
	/// </summary>
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 27)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock27
{
	private long _dummy;
}

/// <summary>
/// NativeBlock28, NativeSlot28 and NativeCell28 share the 28-byte size but are distinct types, so a
/// pointer to one cannot be passed where another is expected without a cast.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 28)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock28
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 30)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeBlock30
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 31)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock31
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 32)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock32
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 33)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock33
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 34)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock34
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 35)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock35
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 36)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeBlock36
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 37)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeBlock37
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 39)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeBlock39
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 40)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeBlock40
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 41)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock41
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 42)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeBlock42
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 43)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeBlock43
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 44)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock44
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 45)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock45
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 46)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock46
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 47)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock47
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 49)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock49
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 51)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeBlock51
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 54)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock54
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 57)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeBlock57
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 59)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock59
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 60)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock60
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 61)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeBlock61
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 69)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeBlock69
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 73)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock73
{
	private long _dummy;
}

/// <summary>
/// Declaration order has no effect on layout, so NativeBlock22 sitting after NativeBlock73 changes
/// nothing, because each size comes only from its own attribute.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 22)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock22
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 92)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeBlock92
{
	private long _dummy;
}

/// <summary>
/// The NativeSlot and NativeCell groups use an int placeholder and omit UnsafeValueType. Their
/// sizes, from 12 to 124, are all multiples of four.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 20)]
[NativeCppClass]
internal struct NativeSlot20
{
	private int _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 28)]
[NativeCppClass]
internal struct NativeSlot28
{
	private int _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 36)]
[NativeCppClass]
internal struct NativeSlot36
{
	private int _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 12)]
[NativeCppClass]
internal struct NativeSlot12
{
	private int _dummy;
}

/// <summary>
/// NativeSlot116 has the same 116 bytes as NativeBlock116 but no UnsafeValueType, so switching code
/// from one to the other means changing every signature that names the type.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 116)]
[NativeCppClass]
internal struct NativeSlot116
{
	private int _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 124)]
[NativeCppClass]
internal struct NativeSlot124
{
	private int _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 20)]
[NativeCppClass]
internal struct NativeCell20
{
	private int _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 28)]
[NativeCppClass]
internal struct NativeCell28
{
	private int _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 36)]
[NativeCppClass]
internal struct NativeCell36
{
	private int _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 44)]
[NativeCppClass]
internal struct NativeCell44
{
	private int _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 52)]
[NativeCppClass]
internal struct NativeCell52
{
	private int _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 68)]
[NativeCppClass]
internal struct NativeCell68
{
	private int _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 12)]
[NativeCppClass]
internal struct NativeCell12
{
	private int _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 92)]
[NativeCppClass]
internal struct NativeCell92
{
	private int _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 100)]
[NativeCppClass]
internal struct NativeCell100
{
	private int _dummy;
}

/// <summary>
/// The structs from here on bear class-style names but, like the blocks above, expose no members,
/// so only their Size matters to code that allocates or embeds them.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct AFX_MAINTAIN_STATE2
{
	private long _dummy;
}

/// <summary>
/// At 264 bytes this is the largest region declared here. It is also the only one outside the
/// NativeBlock group marked UnsafeValueType.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 264)]
[UnsafeValueType]
[NativeCppClass]
internal struct AFX_MODULE_STATE
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct AFX_MSGMAP
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 112)]
[NativeCppClass]
internal struct CArchive
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 232)]
[NativeCppClass]
internal struct CButton
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 96)]
[NativeCppClass]
internal struct CCoDynamicCLRObjectWrapper
{
	private long _dummy;
}

/// <summary>
/// With Size = 8 the long placeholder fills the struct exactly, so no padding follows it, and
/// CDLLActCtx below has the same shape.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct CContextActivator
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 56)]
[NativeCppClass]
internal struct CCriticalSection
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 32)]
[NativeCppClass]
internal struct CDC
{
	private long _dummy;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct CDLLActCtx
{
	private long _dummy;
}
