/*
 * Delegates that read or check a Lua stack value at an index, an interface exposing a wrapped
 * target, and a bit-flag set.
 */
using System;

namespace XLua
{
    public delegate object ObjectCast(IntPtr L, int idx, object target);

    public delegate bool ObjectCheck(IntPtr L, int idx);

    public interface RawObject
    {
        object Target { get; }
    }

    [System.Flags]
    public enum OptimizeFlag
    {
        Default = 0,
        PackAsTable = (1 << 0),
    }
}
