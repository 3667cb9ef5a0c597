/*
 * Declares time_base as an opaque 16-byte native value type, padded beyond its one long field.
 */
using System.Runtime.InteropServices;
using C = System.Runtime.CompilerServices;
using M = Microsoft.VisualC;

namespace std
{
    [C.NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [M.MiscellaneousBits(65)]
    [M.DebugInfoInPDB]
    internal struct time_base
    {
        private long data;
    }
}
