// Stand-in for xLua's runtime: the native Lua calls (LuaDLL.Lua) that the generated glue makes, handed
// on to native Lua 5.4 through KeraLua.
using System;
using KeraLua;

namespace XLua.LuaDLL
{
	public static class Lua
	{
		internal static KeraLua.Lua S(IntPtr L)
		{
			return KeraLua.Lua.FromIntPtr(L);
		}

		public static int lua_gettop(IntPtr L)
		{
			return S(L).GetTop();
		}

		public static void lua_settop(IntPtr L, int newTop)
		{
			S(L).SetTop(newTop);
		}

		public static int lua_pcall(IntPtr L, int nArgs, int nResults, int errfunc)
		{
			return (int)S(L).PCall(nArgs, nResults, errfunc);
		}

		public static void lua_getref(IntPtr L, int reference)
		{
			S(L).RawGetInteger(LuaRegistry.Index, reference);
		}

		// pushes the error handler kept under reference and gives its stack index
		public static int load_error_func(IntPtr L, int reference)
		{
			lua_getref(L, reference);
			return lua_gettop(L);
		}

		public static LuaTypes lua_type(IntPtr L, int index)
		{
			return (LuaTypes)(int)S(L).Type(index);
		}

		public static bool lua_isnil(IntPtr L, int index)
		{
			return S(L).IsNil(index);
		}

		public static void lua_pushnil(IntPtr L)
		{
			S(L).PushNil();
		}

		public static void lua_pushboolean(IntPtr L, bool value)
		{
			S(L).PushBoolean(value);
		}

		public static void xlua_pushinteger(IntPtr L, int value)
		{
			S(L).PushInteger(value);
		}

		public static void xlua_pushuint(IntPtr L, uint value)
		{
			S(L).PushInteger(value);
		}

		public static void lua_pushint64(IntPtr L, long value)
		{
			S(L).PushInteger(value);
		}

		public static void lua_pushuint64(IntPtr L, ulong value)
		{
			S(L).PushInteger(unchecked((long)value));
		}

		public static void lua_pushnumber(IntPtr L, double value)
		{
			S(L).PushNumber(value);
		}

		public static void lua_pushstring(IntPtr L, string value)
		{
			if (value == null)
			{
				S(L).PushNil();
			}
			else
			{
				S(L).PushString(value);
			}
		}

		public static bool lua_toboolean(IntPtr L, int index)
		{
			return S(L).ToBoolean(index);
		}

		public static double lua_tonumber(IntPtr L, int index)
		{
			return S(L).ToNumber(index);
		}

		public static long lua_toint64(IntPtr L, int index)
		{
			KeraLua.Lua state = S(L);
			return state.IsInteger(index) ? state.ToInteger(index) : (long)state.ToNumber(index);
		}

		public static int xlua_tointeger(IntPtr L, int index)
		{
			return unchecked((int)lua_toint64(L, index));
		}

		public static uint xlua_touint(IntPtr L, int index)
		{
			return unchecked((uint)lua_toint64(L, index));
		}

		public static string lua_tostring(IntPtr L, int index)
		{
			KeraLua.Lua state = S(L);
			if (!state.IsStringOrNumber(index))
			{
				return null;
			}
			return state.ToString(index, false);
		}

		// Pushes a C# function for Lua. A C# exception must not cross the native frames, so the function
		// runs inside its LuaEnv's guard (see luaL_error).
		public static void lua_pushstdcallcfunction(IntPtr L, lua_CSFunction function)
		{
			ObjectTranslatorPool.Instance.Find(L).luaEnv.PushCSFunction(L, function);
		}

		// Raises a Lua error from a C# function: the guard around every pushed C# function sees the
		// marker returned here and calls error() on the Lua side, so no native jump crosses C# frames.
		public static int luaL_error(IntPtr L, string message)
		{
			return ObjectTranslatorPool.Instance.Find(L).luaEnv.ReturnError(L, message);
		}
	}
}
