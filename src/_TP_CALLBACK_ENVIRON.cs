/*
 * Declares an opaque 64-byte value type for a native C++ type: one long field, padded to the
 * declared size.
 */
using System.Runtime.InteropServices;
using C = System.Runtime.CompilerServices;
using M = Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 64)]
[C.NativeCppClass]
[M.MiscellaneousBits(65)]
[M.DebugInfoInPDB]
internal struct _TP_CALLBACK_ENVIRON
{
    private long data;
}
