/*
 * Each method here calls one Lua function, held through luaReference, as if it were a typed C#
 * delegate: it pushes the C# arguments onto the Lua stack, runs the function in protected mode and
 * converts the results back. Every method follows the same path. It takes luaEnv.luaEnvLock,
 * pushes the handler from errorFuncRef, pushes the function and then p0 onward in parameter order,
 * and calls lua_pcall. On failure it throws through luaEnv.ThrowExceptionFromError; on success it
 * reads results at fixed offsets from errFunc and then trims the stack back to its height on
 * entry. The methods share the raw state, the translator and the two references, so the lock and
 * the push order are what keep concurrent or nested calls from corrupting one another's stack
 * slots.
 */
using System.Collections.Generic;
using System.Reflection;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        /// <summary>
        /// Calls the Lua function with one argument and returns its single result, converted by
        /// translator.GetObject to Proto.DungeonGoldTreeAddGoldMsg_8_14 and then cast. The stack
        /// layout set up here is used by every method below: the handler sits at errFunc, the
        /// function at errFunc + 1 and the arguments after it.
        /// </summary>
        public Proto.DungeonGoldTreeAddGoldMsg_8_14 __Gen_Delegate_Imp883(object p0)
        {
            // Every read and write of the shared Lua state happens inside this lock, so two
            // threads cannot interleave pushes and pops on one stack. Because this is a C# lock
            // statement, the lock is also released when ThrowExceptionFromError throws.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                // load_error_func pushes the handler stored under errorFuncRef and returns its
                // absolute stack index. For example, with 4 values already on the stack it returns
                // 5, the function then lands at 6 and p0 at 7.
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                // The function has to be pushed after the handler and before any argument, because
                // lua_pcall takes the callee from directly beneath the nargs values it is told
                // about.
                LuaAPI.lua_getref(L, luaReference);
                // PushAny picks the Lua representation from the runtime type of p0, since the
                // parameter is declared only as object.
                translator.PushAny(L, p0);

                // With 1 argument and 1 result, lua_pcall pops the function and p0 and leaves
                // exactly one value at errFunc + 1. If the Lua function returns nothing that slot
                // is nil, and any extra return values are discarded.
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The result must be converted before the stack is trimmed, because after
                // lua_settop the slot at errFunc + 1 is no longer part of the stack.
                Proto.DungeonGoldTreeAddGoldMsg_8_14 __gen_ret = (Proto.DungeonGoldTreeAddGoldMsg_8_14)translator.GetObject(L, errFunc + 1, typeof(Proto.DungeonGoldTreeAddGoldMsg_8_14));
                // Setting the top to errFunc - 1 pops both the result and the handler and restores
                // the stack height from entry. Leaving it out would leave two slots behind on
                // every successful call.
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Passes p0 and three bytes to the Lua function. A result count of 0 in lua_pcall means
        /// anything the function returns is dropped.
        /// </summary>
        public void __Gen_Delegate_Imp884(object p0, byte p1, byte p2, byte p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                // Each byte goes through xlua_pushinteger, so Lua receives an ordinary integer
                // from 0 to 255 and not a boxed byte object.
                LuaAPI.xlua_pushinteger(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                LuaAPI.xlua_pushinteger(L, p3);
                
                // The count 4 must equal the number of values pushed after the function. If it
                // were larger, lua_pcall would take a slot below the function as the callee.
                int __gen_error = LuaAPI.lua_pcall(L, 4, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // No results are kept, so after the call only the handler remains above the entry
                // height, and this line pops it.
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Makes a void call with six arguments of mixed kinds. The Lua function receives them in
        /// exactly the order they are pushed, which here is the parameter order.
        /// </summary>
        public void __Gen_Delegate_Imp885(object p0, object p1, byte p2, byte p3, byte p4, bool p5)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                LuaAPI.xlua_pushinteger(L, p3);
                LuaAPI.xlua_pushinteger(L, p4);
                // lua_pushboolean gives Lua a real boolean, so the script's truth test sees false
                // for false and is not affected by numeric values.
                LuaAPI.lua_pushboolean(L, p5);
                
                int __gen_error = LuaAPI.lua_pcall(L, 6, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Passes two Vector3 values and a float. The vectors use the translator's dedicated
        /// Vector3 pusher instead of PushAny, which keeps them from being boxed into object.
        /// </summary>
        public void __Gen_Delegate_Imp886(object p0, UnityEngine.Vector3 p1, UnityEngine.Vector3 p2, float p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushUnityEngineVector3(L, p1);
                translator.PushUnityEngineVector3(L, p2);
                // The float is pushed as a Lua number and needs no help from the translator.
                LuaAPI.lua_pushnumber(L, p3);
                
                int __gen_error = LuaAPI.lua_pcall(L, 4, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Returns a List of PCustomDataType.PMaterialBack. GetObject is asked for that exact
        /// generic type. The cast then turns the object it returns into the declared list type, and
        /// it throws InvalidCastException if a non-null value of another type comes back.
        /// </summary>
        public System.Collections.Generic.List<PCustomDataType.PMaterialBack> __Gen_Delegate_Imp887(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);

                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                System.Collections.Generic.List<PCustomDataType.PMaterialBack> __gen_ret = (System.Collections.Generic.List<PCustomDataType.PMaterialBack>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<PCustomDataType.PMaterialBack>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Sends p0 and two bytes and turns the Lua function's numeric result back into a byte.
        /// </summary>
        public byte __Gen_Delegate_Imp888(object p0, byte p1, byte p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                
                int __gen_error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // xlua_tointeger returns an int, and in the default unchecked context the cast to
                // byte keeps only its low 8 bits. So a Lua result of 300 becomes 44 and -1 becomes
                // 255, with no error raised.
                byte __gen_ret = (byte)LuaAPI.xlua_tointeger(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns a List of PCustomDataType.PGroupon for the single object argument, using the
        /// same one-in, one-out pattern as the method for PMaterialBack.
        /// </summary>
        public System.Collections.Generic.List<PCustomDataType.PGroupon> __Gen_Delegate_Imp889(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);

                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                System.Collections.Generic.List<PCustomDataType.PGroupon> __gen_ret = (System.Collections.Generic.List<PCustomDataType.PGroupon>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<PCustomDataType.PGroupon>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Sends a byte beside p0 and expects a Dictionary keyed by uint. All the work of turning
        /// the Lua value into that dictionary type is done inside translator.GetObject.
        /// </summary>
        public System.Collections.Generic.Dictionary<uint, PCustomDataType.PGroupon> __Gen_Delegate_Imp890(object p0, byte p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The result is read from errFunc + 1, which is one slot above the handler and is
                // where lua_pcall put the first return value.
                System.Collections.Generic.Dictionary<uint, PCustomDataType.PGroupon> __gen_ret = (System.Collections.Generic.Dictionary<uint, PCustomDataType.PGroupon>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.Dictionary<uint, PCustomDataType.PGroupon>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns a List of uint. The byte p1 arrives in Lua as an integer, as in the methods
        /// above.
        /// </summary>
        public System.Collections.Generic.List<uint> __Gen_Delegate_Imp891(object p0, byte p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                System.Collections.Generic.List<uint> __gen_ret = (System.Collections.Generic.List<uint>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<uint>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Looks up a single PCustomDataType.PGroupon through Lua, passing a uint key beside p0.
        /// </summary>
        public PCustomDataType.PGroupon __Gen_Delegate_Imp892(object p0, uint p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                // xlua_pushuint is the unsigned push, matching the uint parameter, so values above
                // int.MaxValue keep their meaning.
                LuaAPI.xlua_pushuint(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                PCustomDataType.PGroupon __gen_ret = (PCustomDataType.PGroupon)translator.GetObject(L, errFunc + 1, typeof(PCustomDataType.PGroupon));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Makes a void call with five arguments. A bool sits in third position between object
        /// arguments, and the Lua side sees it as its third parameter.
        /// </summary>
        public void __Gen_Delegate_Imp893(object p0, object p1, bool p2, object p3, object p4)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                LuaAPI.lua_pushboolean(L, p2);
                translator.PushAny(L, p3);
                translator.PushAny(L, p4);
                
                // Five arguments pushed and no results kept; only the handler is left to pop
                // afterwards.
                int __gen_error = LuaAPI.lua_pcall(L, 5, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Passes an int and returns a List of PCustomDataType.PDefendTeammate converted by the
        /// translator.
        /// </summary>
        public System.Collections.Generic.List<PCustomDataType.PDefendTeammate> __Gen_Delegate_Imp894(object p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                System.Collections.Generic.List<PCustomDataType.PDefendTeammate> __gen_ret = (System.Collections.Generic.List<PCustomDataType.PDefendTeammate>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<PCustomDataType.PDefendTeammate>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Sends two Vector3 values and returns the Lua result as a bool.
        /// </summary>
        public bool __Gen_Delegate_Imp895(object p0, UnityEngine.Vector3 p1, UnityEngine.Vector3 p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushUnityEngineVector3(L, p1);
                translator.PushUnityEngineVector3(L, p2);
                
                int __gen_error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // lua_toboolean follows Lua truthiness: only nil and false give false. So a
                // returned 0 or empty string counts as true, and a function that returns nothing
                // gives false through the nil placed at errFunc + 1.
                bool __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Passes a ulong beside p0 and converts the single result to
        /// PCustomDataType.PDefendTeammate.
        /// </summary>
        public PCustomDataType.PDefendTeammate __Gen_Delegate_Imp896(object p0, ulong p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                // lua_pushuint64 is the unsigned 64-bit push, matching the ulong parameter.
                LuaAPI.lua_pushuint64(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                PCustomDataType.PDefendTeammate __gen_ret = (PCustomDataType.PDefendTeammate)translator.GetObject(L, errFunc + 1, typeof(PCustomDataType.PDefendTeammate));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Makes a void call with fourteen arguments. Each one is pushed with the routine that fits
        /// its declared type: PushAny for object, lua_pushuint64 for ulong, xlua_pushuint for uint,
        /// and xlua_pushinteger for byte and ushort.
        /// </summary>
        public void __Gen_Delegate_Imp897(object p0, ulong p1, object p2, object p3, uint p4, uint p5, uint p6, byte p7, byte p8, byte p9, object p10, ushort p11, ushort p12, object p13)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.lua_pushuint64(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                LuaAPI.xlua_pushuint(L, p4);
                LuaAPI.xlua_pushuint(L, p5);
                LuaAPI.xlua_pushuint(L, p6);
                LuaAPI.xlua_pushinteger(L, p7);
                LuaAPI.xlua_pushinteger(L, p8);
                LuaAPI.xlua_pushinteger(L, p9);
                translator.PushAny(L, p10);
                // The ushort values p11 and p12 are widened to integers, like the bytes before
                // them.
                LuaAPI.xlua_pushinteger(L, p11);
                LuaAPI.xlua_pushinteger(L, p12);
                translator.PushAny(L, p13);
                
                // The count 14 covers p0 through p13. Adding or removing a parameter means
                // changing this number and the pushes together.
                int __gen_error = LuaAPI.lua_pcall(L, 14, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Passes a ulong and converts the Lua result to com.game.vo.PlayerVo through GetObject and
        /// a cast.
        /// </summary>
        public com.game.vo.PlayerVo __Gen_Delegate_Imp898(object p0, ulong p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.lua_pushuint64(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                com.game.vo.PlayerVo __gen_ret = (com.game.vo.PlayerVo)translator.GetObject(L, errFunc + 1, typeof(com.game.vo.PlayerVo));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Sends one Vector3 and expects an array of Vector3 back. The array is rebuilt by
        /// GetObject for the exact array type.
        /// </summary>
        public UnityEngine.Vector3[] __Gen_Delegate_Imp899(object p0, UnityEngine.Vector3 p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushUnityEngineVector3(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                UnityEngine.Vector3[] __gen_ret = (UnityEngine.Vector3[])translator.GetObject(L, errFunc + 1, typeof(UnityEngine.Vector3[]));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns a list and also fills the out parameter p2, which is taken from the Lua
        /// function's second return value.
        /// </summary>
        public System.Collections.Generic.List<PCustomDataType.PPath> __Gen_Delegate_Imp900(object p0, UnityEngine.Vector3 p1, out UnityEngine.Vector3 p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushUnityEngineVector3(L, p1);
                
                // Two results are requested: the list at errFunc + 1 and the vector at errFunc +
                // 2. If Lua returns only one value, errFunc + 2 holds nil and p2 is read from that
                // nil.
                int __gen_error = LuaAPI.lua_pcall(L, 2, 2, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // C# requires p2 to be assigned before the method returns. Because both reads use
                // absolute indexes, their order does not matter, but both must come before
                // lua_settop.
                translator.Get(L, errFunc + 2, out p2);
                System.Collections.Generic.List<PCustomDataType.PPath> __gen_ret = (System.Collections.Generic.List<PCustomDataType.PPath>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<PCustomDataType.PPath>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Sends two floats and returns a Vector2, while the second Lua return value fills the out
        /// Vector3 p3.
        /// </summary>
        public UnityEngine.Vector2 __Gen_Delegate_Imp901(object p0, float p1, float p2, out UnityEngine.Vector3 p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.lua_pushnumber(L, p1);
                LuaAPI.lua_pushnumber(L, p2);
                
                // With 3 arguments and 2 results, the results land at errFunc + 1 and errFunc + 2.
                int __gen_error = LuaAPI.lua_pcall(L, 3, 2, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                translator.Get(L, errFunc + 2, out p3);
                // Vector2 is a struct, so it is read into a local with a typed Get instead of
                // GetObject and a cast.
                UnityEngine.Vector2 __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns a List of UISprite, using the same GetObject and cast pattern as the other
        /// list-returning methods.
        /// </summary>
        public System.Collections.Generic.List<UISprite> __Gen_Delegate_Imp902(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);

                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                System.Collections.Generic.List<UISprite> __gen_ret = (System.Collections.Generic.List<UISprite>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<UISprite>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Passes an enum value of type com.game.module.GuardSprite.GuardState beside p0 and
        /// ignores any result.
        /// </summary>
        public void __Gen_Delegate_Imp903(object p0, com.game.module.GuardSprite.GuardState p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                // The enum goes through the translator's typed Push instead of PushAny, so its
                // conversion is decided by its static type.
                translator.Push(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Returns a GuardState enum value read back from Lua.
        /// </summary>
        public com.game.module.GuardSprite.GuardState __Gen_Delegate_Imp904(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);

                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The enum result is read with a typed Get into a local, the same way as the
                // struct results, not with GetObject and a cast.
                com.game.module.GuardSprite.GuardState __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Sends a uint and a com.game.module.Guide.TriggerType value and returns Lua's answer as a
        /// bool using Lua truthiness.
        /// </summary>
        public bool __Gen_Delegate_Imp905(object p0, uint p1, com.game.module.Guide.TriggerType p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushuint(L, p1);
                // The enum is the third argument, pushed with the typed Push after the uint.
                translator.Push(L, p2);
                
                int __gen_error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                bool __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Makes a void call that passes an int and then a uint; each uses the push routine
        /// matching its signedness.
        /// </summary>
        public void __Gen_Delegate_Imp906(object p0, int p1, uint p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                LuaAPI.xlua_pushuint(L, p2);
                
                int __gen_error = LuaAPI.lua_pcall(L, 3, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Converts the single result to com.elrinia.bases.display.ActionDisplay.
        /// </summary>
        public com.elrinia.bases.display.ActionDisplay __Gen_Delegate_Imp907(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);

                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                com.elrinia.bases.display.ActionDisplay __gen_ret = (com.elrinia.bases.display.ActionDisplay)translator.GetObject(L, errFunc + 1, typeof(com.elrinia.bases.display.ActionDisplay));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns a Vector3 computed in Lua from two object arguments.
        /// </summary>
        public UnityEngine.Vector3 __Gen_Delegate_Imp908(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The Vector3 result is read with the typed Get, as for the Vector2 above.
                UnityEngine.Vector3 __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Makes a void call with three objects followed by a Vector3, so nargs is 4.
        /// </summary>
        public void __Gen_Delegate_Imp909(object p0, object p1, object p2, UnityEngine.Vector3 p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                translator.PushUnityEngineVector3(L, p3);
                
                int __gen_error = LuaAPI.lua_pcall(L, 4, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Passes an int and converts the result to com.game.data.SysGuildBossVo.
        /// </summary>
        public com.game.data.SysGuildBossVo __Gen_Delegate_Imp910(object p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                com.game.data.SysGuildBossVo __gen_ret = (com.game.data.SysGuildBossVo)translator.GetObject(L, errFunc + 1, typeof(com.game.data.SysGuildBossVo));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Passes a uint and reads back a Com.Game.Module.Trump.TrumpChoiceType enum with the typed
        /// Get.
        /// </summary>
        public Com.Game.Module.Trump.TrumpChoiceType __Gen_Delegate_Imp911(object p0, uint p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushuint(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                Com.Game.Module.Trump.TrumpChoiceType __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Passes two objects and converts the result to com.game.vo.MonsterVo.
        /// </summary>
        public com.game.vo.MonsterVo __Gen_Delegate_Imp912(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                com.game.vo.MonsterVo __gen_ret = (com.game.vo.MonsterVo)translator.GetObject(L, errFunc + 1, typeof(com.game.vo.MonsterVo));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Sends an int and a uint and returns an int produced by the Lua function.
        /// </summary>
        public int __Gen_Delegate_Imp913(object p0, int p1, uint p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                LuaAPI.xlua_pushuint(L, p2);
                
                int __gen_error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The integer is returned as is, with no narrowing cast, unlike the byte-returning
                // method above.
                int __gen_ret = LuaAPI.xlua_tointeger(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns a List of PCustomDataType.PGuildApplyMember for one object argument. Like every
        /// method here, it trims the stack back to errFunc - 1 before returning.
        /// </summary>
        public System.Collections.Generic.List<PCustomDataType.PGuildApplyMember> __Gen_Delegate_Imp914(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);

                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                System.Collections.Generic.List<PCustomDataType.PGuildApplyMember> __gen_ret = (System.Collections.Generic.List<PCustomDataType.PGuildApplyMember>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<PCustomDataType.PGuildApplyMember>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
    }

}
