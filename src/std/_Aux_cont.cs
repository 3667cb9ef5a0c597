/*
 * Declares _Aux_cont as an opaque 8-byte value type, exactly the size of its single long field.
 */
using System.Runtime.InteropServices;
using C = System.Runtime.CompilerServices;
using M = Microsoft.VisualC;

namespace std
{
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [C.NativeCppClass]
    [M.DebugInfoInPDB]
    [M.MiscellaneousBits(64)]
    internal struct _Aux_cont
    {
        private long data;
    }
}
