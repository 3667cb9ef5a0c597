/*
 * Declares _Fac_node as an opaque 16-byte native value type: one long field, padded to the
 * declared size.
 */
using System.Runtime.InteropServices;
using C = System.Runtime.CompilerServices;
using M = Microsoft.VisualC;

namespace std
{
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [C.NativeCppClass]
    [M.MiscellaneousBits(65)]
    [M.DebugInfoInPDB]
    internal struct _Fac_node
    {
        private long data;
    }
}
