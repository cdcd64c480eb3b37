// Stand-in for xLua's runtime: Utils, the registration calls of the generated wraps. A class becomes a
// table under CS (by its full name) whose fields are its functions, with static getters and setters.
using System;
using KeraLua;
using XLua.LuaDLL;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
	public static class Utils
	{
		// stack slots, from the top, that BeginClassRegister leaves for the registrations that follow
		public const int CLS_IDX = -4;
		public const int CLS_META_IDX = -3;
		public const int CLS_GETTER_IDX = -2;
		public const int CLS_SETTER_IDX = -1;

		// The object side: the generated wraps register no instance members; objects share one metatable.
		public static void BeginObjectRegister(Type type, IntPtr L, ObjectTranslator translator, int meta_count, int method_count, int getter_count, int setter_count, int type_id = -1)
		{
		}

		public static void EndObjectRegister(Type type, IntPtr L, ObjectTranslator translator, lua_CSFunction csIndexer, lua_CSFunction csNewIndexer, Type base_type, lua_CSFunction arrayIndexer, lua_CSFunction arrayNewIndexer)
		{
		}

		public static void BeginClassRegister(Type type, IntPtr L, lua_CSFunction creator, int class_field_count, int static_getter_count, int static_setter_count)
		{
			KeraLua.Lua s = LuaAPI.S(L);
			s.CreateTable(0, class_field_count);
			s.NewTable();
			LuaAPI.lua_pushstdcallcfunction(L, creator);
			s.SetField(-2, "__call");
			s.CreateTable(0, static_getter_count);
			s.CreateTable(0, static_setter_count);
		}

		public static void RegisterFunc(IntPtr L, int idx, string name, lua_CSFunction func)
		{
			KeraLua.Lua s = LuaAPI.S(L);
			idx = s.AbsIndex(idx);
			s.PushString(name);
			LuaAPI.lua_pushstdcallcfunction(L, func);
			s.RawSet(idx);
		}

		public static void RegisterObject(IntPtr L, ObjectTranslator translator, int idx, string name, object obj)
		{
			KeraLua.Lua s = LuaAPI.S(L);
			idx = s.AbsIndex(idx);
			s.PushString(name);
			translator.PushAny(L, obj);
			s.RawSet(idx);
		}

		public static void EndClassRegister(Type type, IntPtr L, ObjectTranslator translator)
		{
			KeraLua.Lua s = LuaAPI.S(L);
			int top = s.GetTop();
			LuaAPI.lua_getref(L, translator.luaEnv.endClassRef);
			s.PushString(type.FullName.Replace('+', '.'));
			for (int i = top - 3; i <= top; i++)
			{
				s.PushCopy(i);
			}
			s.Call(5, 0);
			s.SetTop(top - 4);
		}
	}
}
