/*
 * Delegate type for C# functions that Lua calls, given the Lua state pointer.
 */
using UnityEngine;
using System;

namespace XLua.LuaDLL
{
    public delegate int lua_CSFunction(IntPtr L);
}
