/*
 * Lua value type tags with the Lua C API's numbers; LUA_TNONE is minus one.
 */
namespace XLua
{
	public enum LuaTypes
	{
		LUA_TNONE = -1,
		LUA_TNIL = 0,
		LUA_TNUMBER = 3,
		LUA_TSTRING = 4,
		LUA_TBOOLEAN = 1,
		LUA_TTABLE = 5,
		LUA_TFUNCTION = 6,
		LUA_TUSERDATA = 7,
		LUA_TTHREAD = 8,
		LUA_TLIGHTUSERDATA = 2,
	}
}
