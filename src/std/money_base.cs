/*
 * Declares money_base as an opaque 16-byte native value type whose single long field is padded to
 * that size.
 */
using System.Runtime.InteropServices;
using C = System.Runtime.CompilerServices;
using M = Microsoft.VisualC;

namespace std
{
    [C.NativeCppClass]
    [M.DebugInfoInPDB]
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [M.MiscellaneousBits(65)]
    internal struct money_base
    {
        private long data;
    }
}
