/*
 * Declares tagACTCTXW as an opaque 56-byte native value type; its one long field is padded to that
 * size.
 */
using System.Runtime.InteropServices;
using C = System.Runtime.CompilerServices;
using M = Microsoft.VisualC;

[C.NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 56)]
[M.DebugInfoInPDB]
[M.MiscellaneousBits(65)]
internal struct tagACTCTXW
{
    private long data;
}
