/*
 * Declares _Iterator_base_aux as an opaque 8-byte native value type, exactly as large as its one
 * long field.
 */
using System.Runtime.InteropServices;
using C = System.Runtime.CompilerServices;
using M = Microsoft.VisualC;

namespace std
{
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [M.DebugInfoInPDB]
    [C.NativeCppClass]
    [M.MiscellaneousBits(64)]
    internal struct _Iterator_base_aux
    {
        private long data;
    }
}
