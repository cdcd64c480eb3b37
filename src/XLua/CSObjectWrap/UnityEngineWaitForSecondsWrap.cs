/*
 * Exposes UnityEngine.WaitForSeconds to Lua. Registration adds no instance members and installs a
 * constructor callback, which builds the object from one numeric argument and pushes it onto the
 * Lua stack.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    public class UnityEngineWaitForSecondsWrap
    {
        private static XLua.LuaDLL.lua_CSFunction createInstanceFunction;

        public UnityEngineWaitForSecondsWrap()
        {
        }

        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator _translator = ObjectTranslatorPool.Instance.Find(L);
            Type _type = typeof(UnityEngine.WaitForSeconds);

            // The object part is registered with all member counts zero and null tables, so Lua
            // sees the type but gains no methods, getters or setters.
            Utils.BeginObjectRegister(_type, L, _translator, 0, 0, 0, 0, -1);
            Utils.EndObjectRegister(_type, L, _translator, null, null, null,
                    null, null);

            Utils.BeginClassRegister(_type, L, __CreateInstance, 1, 0, 0);

            Utils.EndClassRegister(_type, L, _translator);
        }
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                {
                    // Only exactly two stack values with a number at index 2 is accepted, e.g. a
                    // seconds value of 0.5; any other shape falls through to the argument error
                    // below.
                    if (LuaAPI.lua_gettop(L) == 2 && XLua.LuaDLL.Lua.lua_type(L, 2) == LuaTypes.LUA_TNUMBER)
                    {
                        // The Lua number is a double and is narrowed to float here.
                        float _seconds = (float)XLua.LuaDLL.Lua.lua_tonumber(L, 2);

                        UnityEngine.WaitForSeconds gen_ret = new UnityEngine.WaitForSeconds(_seconds);
                        translator.Push(L, gen_ret);
                        return 1;
                    }
                }
            }
            catch (System.Exception gen_e)
            {
                // Managed exceptions become Lua errors rather than escaping the native callback.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.WaitForSeconds constructor!");
        }
    }
}
