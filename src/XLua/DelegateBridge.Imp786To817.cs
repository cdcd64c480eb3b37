/*
 * Each method lets a C# delegate call the Lua value held by this bridge. It locks the Lua
 * environment, pushes an error handler, the value referenced by luaReference and the arguments,
 * and runs lua_pcall with a fixed result count. A Lua error becomes a C# exception; otherwise the
 * results are read back and everything it pushed is popped. Every method uses the same stack
 * layout: the handler sits at index errFunc and results start at errFunc + 1, with the return
 * value first and then any ref or out values in parameter order. The bodies differ only in how
 * each parameter is pushed and how each result is read.
 */
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {

        /// <summary>
        /// Calls the Lua side with four arguments and asks for two results: the returned list and
        /// the new value of p2. Because p2 is ref, its current value goes in as the third argument
        /// and is then overwritten from the second result.
        /// </summary>
        public System.Collections.Generic.List<PCustomDataType.POneKeyGemUpgrade> __Gen_Delegate_Imp786(object p0, int p1, ref int p2, bool p3)
        {
            // The lock covers push, call, read and pop. Another thread that pushed onto the shared
            // Lua stack in between would shift the fixed offsets from errFunc that the reads below
            // depend on.
            lock (luaEnv.luaEnvLock)
            {
				System.IntPtr L = luaEnv.rawL;
                // The returned index is where the error handler lands, and every later read is
                // relative to it. Example: if errFunc comes back as 6, the callee goes to 7 and
                // the four arguments to 8 through 11. lua_pcall replaces callee and arguments with
                // two results at 7 and 8, and the final settop(5) restores the earlier stack.
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                // The callee must be pushed before the arguments, because lua_pcall takes the
                // function from just below the nargs topmost values.
                LuaAPI.lua_getref(L, luaReference);
                // PushAny picks the Lua representation from p0's runtime type, which is why object
                // parameters can carry any value.
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                LuaAPI.lua_pushboolean(L, p3);
                
                // nargs 4 and nresults 2 must match the pushes above and the reads below. Lua pads
                // missing results with nil and drops extra ones, so the result slots exist
                // whatever the Lua side returns. A non-zero status means the Lua code raised an
                // error, which errFunc handled.
                int __gen_error = LuaAPI.lua_pcall(L, 4, 2, errFunc);
                // On failure ThrowExceptionFromError is handed errFunc - 1, the stack depth from
                // before this call; the settop at the end is not reached on that path.
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The second result is the updated p2. It must be read before settop discards the
                // results.
                p2 = LuaAPI.xlua_tointeger(L, errFunc + 2);
                // The first result is the return value, converted by the translator to the
                // requested list type. The explicit cast lets null through and throws if the
                // translator yields an object of another type.
                System.Collections.Generic.List<PCustomDataType.POneKeyGemUpgrade> __gen_ret = (System.Collections.Generic.List<PCustomDataType.POneKeyGemUpgrade>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<PCustomDataType.POneKeyGemUpgrade>));
                // Pops the results and the error handler, leaving the stack at the depth it had
                // before load_error_func; the needed values were copied out above.
                LuaAPI.lua_settop(L, errFunc-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Same pattern with two ref ints: both are passed in, and the call asks for three results.
        /// The return value comes from errFunc + 1, p2 from errFunc + 2 and p3 from errFunc + 3.
        /// </summary>
        public System.Collections.Generic.List<PCustomDataType.POneKeyGemUpgrade> __Gen_Delegate_Imp787(object p0, uint p1, ref int p2, ref int p3)
        {
            lock (luaEnv.luaEnvLock)
            {
				System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                // p1 is uint and uses the unsigned push, while the ref ints below use the signed
                // one.
                LuaAPI.xlua_pushuint(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                LuaAPI.xlua_pushinteger(L, p3);
                
                // Three results: one for the return value plus one for each ref parameter; with
                // fewer, the read at errFunc + 3 would land past the results.
                int __gen_error = LuaAPI.lua_pcall(L, 4, 3, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                p2 = LuaAPI.xlua_tointeger(L, errFunc + 2);
                p3 = LuaAPI.xlua_tointeger(L, errFunc + 3);
                System.Collections.Generic.List<PCustomDataType.POneKeyGemUpgrade> __gen_ret = (System.Collections.Generic.List<PCustomDataType.POneKeyGemUpgrade>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<PCustomDataType.POneKeyGemUpgrade>));
                LuaAPI.lua_settop(L, errFunc-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Asks for zero results, so after a successful call only the handler remains above the
        /// earlier stack, and settop just removes it.
        /// </summary>
        public void __Gen_Delegate_Imp788(object p0, ContractType p1)
        {
            lock (luaEnv.luaEnvLock)
            {
				System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                // p1 goes through the translator's typed Push rather than a raw Lua push, as the
                // integer and boolean parameters elsewhere do.
                translator.Push(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaAPI.lua_settop(L, errFunc-1);
            }
        }
        
        /// <summary>
        /// The out parameters are not pushed: only p0 and p1 go in, and the two results fill p2 and
        /// p3. Because the method is void, no return value takes errFunc + 1, so p2 reads from
        /// there.
        /// </summary>
        public void __Gen_Delegate_Imp789(object p0, ContractType p1, out string p2, out int p3)
        {
            lock (luaEnv.luaEnvLock)
            {
				System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 2, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The first result is read as a string for p2, the second as an int for p3.
                p2 = LuaAPI.lua_tostring(L, errFunc + 1);
                p3 = LuaAPI.xlua_tointeger(L, errFunc + 2);
                LuaAPI.lua_settop(L, errFunc-1);
            }
        }
        
        /// <summary>
        /// One argument in and one result out, converted to ConvoyVo from errFunc + 1.
        /// </summary>
        public com.game.data.ConvoyVo __Gen_Delegate_Imp790(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
				System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                com.game.data.ConvoyVo __gen_ret = (com.game.data.ConvoyVo)translator.GetObject(L, errFunc + 1, typeof(com.game.data.ConvoyVo));
                LuaAPI.lua_settop(L, errFunc-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Mixes object and numeric arguments, pushed in parameter order: p0, the ulong, p2, then
        /// the byte.
        /// </summary>
        public void __Gen_Delegate_Imp791(object p0, ulong p1, object p2, byte p3)
        {
            lock (luaEnv.luaEnvLock)
            {
				System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                // ulong goes through lua_pushuint64, the only 64-bit unsigned push in this class.
                LuaAPI.lua_pushuint64(L, p1);
                translator.PushAny(L, p2);
                // The byte is widened implicitly to fit the integer push.
                LuaAPI.xlua_pushinteger(L, p3);
                
                int __gen_error = LuaAPI.lua_pcall(L, 4, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaAPI.lua_settop(L, errFunc-1);
            }
        }
        
        /// <summary>
        /// Three arguments and no results; the bool uses lua_pushboolean and the ushort is widened
        /// to a plain integer.
        /// </summary>
        public void __Gen_Delegate_Imp792(object p0, bool p1, ushort p2)
        {
            lock (luaEnv.luaEnvLock)
            {
				System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.lua_pushboolean(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                
                int __gen_error = LuaAPI.lua_pcall(L, 3, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaAPI.lua_settop(L, errFunc-1);
            }
        }
        
        /// <summary>
        /// Two objects in, both through PushAny in parameter order, and one PlayerVo out.
        /// </summary>
        public com.game.vo.PlayerVo __Gen_Delegate_Imp793(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
				System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                com.game.vo.PlayerVo __gen_ret = (com.game.vo.PlayerVo)translator.GetObject(L, errFunc + 1, typeof(com.game.vo.PlayerVo));
                LuaAPI.lua_settop(L, errFunc-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One argument in; the single result is converted to a list of PDailyGoal.
        /// </summary>
        public System.Collections.Generic.List<PCustomDataType.PDailyGoal> __Gen_Delegate_Imp794(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
				System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                System.Collections.Generic.List<PCustomDataType.PDailyGoal> __gen_ret = (System.Collections.Generic.List<PCustomDataType.PDailyGoal>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<PCustomDataType.PDailyGoal>));
                LuaAPI.lua_settop(L, errFunc-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Same shape as the method above, but converts the result to a list of PGrowTask.
        /// </summary>
        public System.Collections.Generic.List<PCustomDataType.PGrowTask> __Gen_Delegate_Imp795(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
				System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                System.Collections.Generic.List<PCustomDataType.PGrowTask> __gen_ret = (System.Collections.Generic.List<PCustomDataType.PGrowTask>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<PCustomDataType.PGrowTask>));
                LuaAPI.lua_settop(L, errFunc-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// The byte p1 is pushed as an integer after p0, and one converted PDailyGoal comes back.
        /// </summary>
        public PCustomDataType.PDailyGoal __Gen_Delegate_Imp796(object p0, byte p1)
        {
            lock (luaEnv.luaEnvLock)
            {
				System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                PCustomDataType.PDailyGoal __gen_ret = (PCustomDataType.PDailyGoal)translator.GetObject(L, errFunc + 1, typeof(PCustomDataType.PDailyGoal));
                LuaAPI.lua_settop(L, errFunc-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One object in, one SysDailyGoalVo out from errFunc + 1.
        /// </summary>
        public com.game.data.SysDailyGoalVo __Gen_Delegate_Imp797(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
				System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                com.game.data.SysDailyGoalVo __gen_ret = (com.game.data.SysDailyGoalVo)translator.GetObject(L, errFunc + 1, typeof(com.game.data.SysDailyGoalVo));
                LuaAPI.lua_settop(L, errFunc-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Never touches the translator, since the one argument and both results are uint values
        /// handled by xlua_pushuint and xlua_touint. p1 and p2 are out, so nothing is pushed for
        /// them.
        /// </summary>
        public void __Gen_Delegate_Imp798(uint p0, out uint p1, out uint p2)
        {
            lock (luaEnv.luaEnvLock)
            {
				System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);

                
                LuaAPI.lua_getref(L, luaReference);
                LuaAPI.xlua_pushuint(L, p0);
                
                // One argument, two results; as a void method, p1 reads errFunc + 1 and p2 reads
                // errFunc + 2.
                int __gen_error = LuaAPI.lua_pcall(L, 1, 2, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                p1 = LuaAPI.xlua_touint(L, errFunc + 1);
                p2 = LuaAPI.xlua_touint(L, errFunc + 2);
                LuaAPI.lua_settop(L, errFunc-1);
            }
        }
        
        /// <summary>
        /// Passes p0 and the NAVIGATION_TYPE value, which goes through the translator's typed Push,
        /// and takes no results.
        /// </summary>
        public void __Gen_Delegate_Imp799(object p0, com.game.module.DailyGoal.DailyGoalView.NAVIGATION_TYPE p1)
        {
            lock (luaEnv.luaEnvLock)
            {
				System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaAPI.lua_settop(L, errFunc-1);
            }
        }
        
        /// <summary>
        /// One object in, one SysGrowTaskVo out.
        /// </summary>
        public com.game.data.SysGrowTaskVo __Gen_Delegate_Imp800(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
				System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                com.game.data.SysGrowTaskVo __gen_ret = (com.game.data.SysGrowTaskVo)translator.GetObject(L, errFunc + 1, typeof(com.game.data.SysGrowTaskVo));
                LuaAPI.lua_settop(L, errFunc-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// p0 and the uint p1 go in; the two results fill out p2 and p3 in that order, starting at
        /// errFunc + 1.
        /// </summary>
        public void __Gen_Delegate_Imp801(object p0, uint p1, out uint p2, out uint p3)
        {
            lock (luaEnv.luaEnvLock)
            {
				System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushuint(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 2, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                p2 = LuaAPI.xlua_touint(L, errFunc + 1);
                p3 = LuaAPI.xlua_touint(L, errFunc + 2);
                LuaAPI.lua_settop(L, errFunc-1);
            }
        }
        
        /// <summary>
        /// No arguments: nargs is 0, and the single result is converted to a CacheDamageVo array.
        /// </summary>
        public com.game.module.fight.arpg.CacheDamageVo[] __Gen_Delegate_Imp802()
        {
            lock (luaEnv.luaEnvLock)
            {
				System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                // With nothing pushed after the callee, lua_pcall finds it directly on top of the
                // stack.
                LuaAPI.lua_getref(L, luaReference);
                
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                com.game.module.fight.arpg.CacheDamageVo[] __gen_ret = (com.game.module.fight.arpg.CacheDamageVo[])translator.GetObject(L, errFunc + 1, typeof(com.game.module.fight.arpg.CacheDamageVo[]));
                LuaAPI.lua_settop(L, errFunc-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// After the two objects, the doubles are pushed with lua_pushnumber, Lua's floating-point
        /// push; no results are requested.
        /// </summary>
        public void __Gen_Delegate_Imp803(object p0, object p1, double p2, double p3)
        {
            lock (luaEnv.luaEnvLock)
            {
				System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                LuaAPI.lua_pushnumber(L, p2);
                LuaAPI.lua_pushnumber(L, p3);
                
                int __gen_error = LuaAPI.lua_pcall(L, 4, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaAPI.lua_settop(L, errFunc-1);
            }
        }
        
        /// <summary>
        /// Two objects then two ushorts widened to integers; four arguments, no results.
        /// </summary>
        public void __Gen_Delegate_Imp804(object p0, object p1, ushort p2, ushort p3)
        {
            lock (luaEnv.luaEnvLock)
            {
				System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                LuaAPI.xlua_pushinteger(L, p3);
                
                int __gen_error = LuaAPI.lua_pcall(L, 4, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaAPI.lua_settop(L, errFunc-1);
            }
        }
        
        /// <summary>
        /// One object in, one list of PDivineItem out.
        /// </summary>
        public System.Collections.Generic.List<PCustomDataType.PDivineItem> __Gen_Delegate_Imp805(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
				System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                System.Collections.Generic.List<PCustomDataType.PDivineItem> __gen_ret = (System.Collections.Generic.List<PCustomDataType.PDivineItem>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<PCustomDataType.PDivineItem>));
                LuaAPI.lua_settop(L, errFunc-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns the Lua result as a System.Collections.IEnumerator. The value must convert to
        /// that interface, or the cast after GetObject throws.
        /// </summary>
        public System.Collections.IEnumerator __Gen_Delegate_Imp806(object p0, uint p1, uint p2)
        {
            lock (luaEnv.luaEnvLock)
            {
				System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushuint(L, p1);
                LuaAPI.xlua_pushuint(L, p2);
                
                // Three arguments: the object and two uints; one result.
                int __gen_error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                System.Collections.IEnumerator __gen_ret = (System.Collections.IEnumerator)translator.GetObject(L, errFunc + 1, typeof(System.Collections.IEnumerator));
                LuaAPI.lua_settop(L, errFunc-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Two objects then two uints, with nothing read back.
        /// </summary>
        public void __Gen_Delegate_Imp807(object p0, object p1, uint p2, uint p3)
        {
            lock (luaEnv.luaEnvLock)
            {
				System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                LuaAPI.xlua_pushuint(L, p2);
                LuaAPI.xlua_pushuint(L, p3);
                
                int __gen_error = LuaAPI.lua_pcall(L, 4, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaAPI.lua_settop(L, errFunc-1);
            }
        }
        
        /// <summary>
        /// Six arguments: the object, a byte widened to an integer, two uints and two booleans.
        /// nargs 6 must equal this count, or lua_pcall would take the callee from the wrong slot.
        /// </summary>
        public void __Gen_Delegate_Imp808(object p0, byte p1, uint p2, uint p3, bool p4, bool p5)
        {
            lock (luaEnv.luaEnvLock)
            {
				System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                LuaAPI.xlua_pushuint(L, p2);
                LuaAPI.xlua_pushuint(L, p3);
                LuaAPI.lua_pushboolean(L, p4);
                LuaAPI.lua_pushboolean(L, p5);
                
                int __gen_error = LuaAPI.lua_pcall(L, 6, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaAPI.lua_settop(L, errFunc-1);
            }
        }
        
        /// <summary>
        /// Five objects through PushAny, then a uint, for six arguments and no results.
        /// </summary>
        public void __Gen_Delegate_Imp809(object p0, object p1, object p2, object p3, object p4, uint p5)
        {
            lock (luaEnv.luaEnvLock)
            {
				System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                translator.PushAny(L, p4);
                LuaAPI.xlua_pushuint(L, p5);
                
                int __gen_error = LuaAPI.lua_pcall(L, 6, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaAPI.lua_settop(L, errFunc-1);
            }
        }
        
        /// <summary>
        /// Seven arguments: one object, three bytes widened to integers and three uints. The count
        /// passed to lua_pcall is 7 to match.
        /// </summary>
        public void __Gen_Delegate_Imp810(object p0, byte p1, byte p2, byte p3, uint p4, uint p5, uint p6)
        {
            lock (luaEnv.luaEnvLock)
            {
				System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                LuaAPI.xlua_pushinteger(L, p3);
                LuaAPI.xlua_pushuint(L, p4);
                LuaAPI.xlua_pushuint(L, p5);
                LuaAPI.xlua_pushuint(L, p6);
                
                int __gen_error = LuaAPI.lua_pcall(L, 7, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaAPI.lua_settop(L, errFunc-1);
            }
        }
        
        /// <summary>
        /// The byte p1 goes in as an integer; the single result is converted to PTypeDungeonDaily.
        /// </summary>
        public PCustomDataType.PTypeDungeonDaily __Gen_Delegate_Imp811(object p0, byte p1)
        {
            lock (luaEnv.luaEnvLock)
            {
				System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                PCustomDataType.PTypeDungeonDaily __gen_ret = (PCustomDataType.PTypeDungeonDaily)translator.GetObject(L, errFunc + 1, typeof(PCustomDataType.PTypeDungeonDaily));
                LuaAPI.lua_settop(L, errFunc-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Arguments alternate between object and numeric pushes, in parameter order: object,
        /// ushort, object, uint.
        /// </summary>
        public void __Gen_Delegate_Imp812(object p0, ushort p1, object p2, uint p3)
        {
            lock (luaEnv.luaEnvLock)
            {
				System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                LuaAPI.xlua_pushuint(L, p3);
                
                int __gen_error = LuaAPI.lua_pcall(L, 4, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                LuaAPI.lua_settop(L, errFunc-1);
            }
        }
        
        /// <summary>
        /// Four arguments in, and a uint result read directly with xlua_touint instead of through
        /// the translator.
        /// </summary>
        public uint __Gen_Delegate_Imp813(object p0, uint p1, uint p2, uint p3)
        {
            lock (luaEnv.luaEnvLock)
            {
				System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushuint(L, p1);
                LuaAPI.xlua_pushuint(L, p2);
                LuaAPI.xlua_pushuint(L, p3);
                
                int __gen_error = LuaAPI.lua_pcall(L, 4, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // Read before settop, which would otherwise drop the result slot.
                uint __gen_ret = LuaAPI.xlua_touint(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One object in, and the result converted to MarryRingStrengthView.
        /// </summary>
        public Assets.Scripts.com.game.module.Equip.MarryRing.MarryRingStrengthView __Gen_Delegate_Imp814(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
				System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                Assets.Scripts.com.game.module.Equip.MarryRing.MarryRingStrengthView __gen_ret = (Assets.Scripts.com.game.module.Equip.MarryRing.MarryRingStrengthView)translator.GetObject(L, errFunc + 1, typeof(Assets.Scripts.com.game.module.Equip.MarryRing.MarryRingStrengthView));
                LuaAPI.lua_settop(L, errFunc-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// No arguments; the single result is converted to a list of SysEquipVo.
        /// </summary>
        public System.Collections.Generic.List<com.game.data.SysEquipVo> __Gen_Delegate_Imp815()
        {
            lock (luaEnv.luaEnvLock)
            {
				System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                LuaAPI.lua_getref(L, luaReference);
                
                int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                System.Collections.Generic.List<com.game.data.SysEquipVo> __gen_ret = (System.Collections.Generic.List<com.game.data.SysEquipVo>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<com.game.data.SysEquipVo>));
                LuaAPI.lua_settop(L, errFunc-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Same result type as the method above, with one object argument.
        /// </summary>
        public System.Collections.Generic.List<com.game.data.SysEquipVo> __Gen_Delegate_Imp816(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
				System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                System.Collections.Generic.List<com.game.data.SysEquipVo> __gen_ret = (System.Collections.Generic.List<com.game.data.SysEquipVo>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<com.game.data.SysEquipVo>));
                LuaAPI.lua_settop(L, errFunc-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// The int comes first and the object second, so the integer push precedes PushAny, unlike
        /// the object-first order elsewhere in this class.
        /// </summary>
        public System.Collections.Generic.List<com.game.data.SysEquipVo> __Gen_Delegate_Imp817(int p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
				System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                LuaAPI.lua_getref(L, luaReference);
                LuaAPI.xlua_pushinteger(L, p0);
                translator.PushAny(L, p1);
                
                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                System.Collections.Generic.List<com.game.data.SysEquipVo> __gen_ret = (System.Collections.Generic.List<com.game.data.SysEquipVo>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<com.game.data.SysEquipVo>));
                LuaAPI.lua_settop(L, errFunc-1);
                return __gen_ret;
            }
        }
        
	}
}
