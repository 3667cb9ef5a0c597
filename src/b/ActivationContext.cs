/*
 * Reserves 24 bytes for the native ActivationContext type as an opaque sequential value type with
 * a single long field.
 */
using System;
using System.Runtime.InteropServices;
using C = System.Runtime.CompilerServices;
using M = Microsoft.VisualC;

namespace b
{
    [M.DebugInfoInPDB]
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [M.MiscellaneousBits(64)]
    [C.NativeCppClass]
    internal struct ActivationContext
    {
        private long data;
    }
}
