/*
 * Lets C# code call a Lua function through typed delegate signatures. Every method runs the same
 * sequence on the shared raw Lua state. It takes the environment lock, pushes the error handler,
 * and then pushes the Lua function held by luaReference. It converts each C# argument onto the
 * stack and runs a protected call, raising any Lua error as a C# exception. It then reads back the
 * single result when the signature has one, and resets the stack to where it was on entry. The
 * methods share only the inherited luaEnv, errorFuncRef and luaReference, and they keep no state
 * of their own between calls.
 */
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        
        /// <summary>
        /// Calls the Lua function with three arguments and no result. p0 goes through PushAny, the
        /// enum p1 goes through the typed Push overload, and the Color p2 goes through its
        /// dedicated value-type pusher.
        /// </summary>
        public void __Gen_Delegate_Imp187(object p0, UILabel.Effect p1, UnityEngine.Color p2)
        {
            // The lock is held from the first push to the final settop. The raw state and its
            // stack are shared by every bridge of this environment, so pushes from another thread
            // in between would shift every index computed from oldTop.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                // oldTop is used as the error handler's stack index. pcall receives it as the
                // handler, the function sits just above it at oldTop + 1, and settop(oldTop - 1)
                // removes the handler along with everything else. Example: with two values already
                // on the stack, the handler lands at 3, so oldTop is 3 and the stack ends back at
                // 2.
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                // The function must be pushed after the handler and before the arguments, because
                // pcall expects the function directly beneath its nargs arguments.
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                // PushAny receives p0 as a plain object, so its Lua form depends on the runtime
                // value rather than on a fixed static type.
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                translator.PushUnityEngineColor(L, p2);
                
                // The argument count 3 has to match the three pushes above, or pcall would treat
                // the wrong slot as the function. Zero results means anything the Lua function
                // returns is dropped.
                var err = LuaAPI.lua_pcall(L, 3, 0, oldTop);
                // A nonzero status means the Lua call failed. The error path is given oldTop - 1,
                // the same level the normal path restores, and the settop below only runs when no
                // exception is raised.
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                // Restoring to oldTop - 1 pops the handler too, leaving the stack exactly as it
                // was on entry.
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        
        /// <summary>
        /// One object argument and one object result, following the same push, call, read and reset
        /// order.
        /// </summary>
        public ItemContainer __Gen_Delegate_Imp188(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                // With nresults 1, pcall replaces the function and its argument with exactly one
                // value at oldTop + 1, padding with nil if the Lua function returned nothing.
                var err = LuaAPI.lua_pcall(L, 1, 1, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                // The result is read before settop, since after the reset its slot no longer
                // belongs to this call. GetObject converts the Lua value with ItemContainer
                // requested, and the cast enforces that type, so a value of another type makes the
                // cast throw.
                ItemContainer __gen_ret = (ItemContainer)translator.GetObject(L, oldTop + 1, typeof(ItemContainer));
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Five arguments and no result. The uint goes through the unsigned push call, the two
        /// bools become Lua booleans, and both objects go through PushAny. The count passed to
        /// pcall is 5 to match.
        /// </summary>
        public void __Gen_Delegate_Imp189(object p0, uint p1, bool p2, bool p3, object p4)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushuint(L, p1);
                LuaAPI.lua_pushboolean(L, p2);
                LuaAPI.lua_pushboolean(L, p3);
                translator.PushAny(L, p4);
                
                var err = LuaAPI.lua_pcall(L, 5, 0, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        
        /// <summary>
        /// Same shape as the single-object getter above, with the result converted and cast to
        /// PCustomDataType.PGoods.
        /// </summary>
        public PCustomDataType.PGoods __Gen_Delegate_Imp190(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                var err = LuaAPI.lua_pcall(L, 1, 1, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                PCustomDataType.PGoods __gen_ret = (PCustomDataType.PGoods)translator.GetObject(L, oldTop + 1, typeof(PCustomDataType.PGoods));
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Takes a single object and returns SysPower, cast from the GetObject conversion as in the
        /// other object-returning methods.
        /// </summary>
        public com.game.data.SysPower __Gen_Delegate_Imp191(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                var err = LuaAPI.lua_pcall(L, 1, 1, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                com.game.data.SysPower __gen_ret = (com.game.data.SysPower)translator.GetObject(L, oldTop + 1, typeof(com.game.data.SysPower));
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns SysItemVo read from the one result slot at oldTop + 1, then resets the stack
        /// before returning.
        /// </summary>
        public com.game.data.SysItemVo __Gen_Delegate_Imp192(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                var err = LuaAPI.lua_pcall(L, 1, 1, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                com.game.data.SysItemVo __gen_ret = (com.game.data.SysItemVo)translator.GetObject(L, oldTop + 1, typeof(com.game.data.SysItemVo));
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns a UISprite. The Lua value at oldTop + 1 is converted by GetObject with
        /// typeof(UISprite) and then cast.
        /// </summary>
        public UISprite __Gen_Delegate_Imp193(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                var err = LuaAPI.lua_pcall(L, 1, 1, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                UISprite __gen_ret = (UISprite)translator.GetObject(L, oldTop + 1, typeof(UISprite));
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns a MonsterContainer, following the same push, call, read and reset order as the
        /// other one-argument getters.
        /// </summary>
        public MonsterContainer __Gen_Delegate_Imp194(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                var err = LuaAPI.lua_pcall(L, 1, 1, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                MonsterContainer __gen_ret = (MonsterContainer)translator.GetObject(L, oldTop + 1, typeof(MonsterContainer));
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Four arguments and no result. They are an object via PushAny, a uint via the unsigned
        /// push, the ViewLayer enum via the typed Push overload, and a bool, and pcall is told 4
        /// arguments.
        /// </summary>
        public void __Gen_Delegate_Imp195(object p0, uint p1, com.game.module.test.ViewLayer p2, bool p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushuint(L, p1);
                translator.Push(L, p2);
                LuaAPI.lua_pushboolean(L, p3);
                
                var err = LuaAPI.lua_pcall(L, 4, 0, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        
        /// <summary>
        /// The float p1 is pushed with lua_pushnumber, which stores it as a Lua number. The call
        /// takes two arguments and returns one result, converted to TrumpContainer.
        /// </summary>
        public TrumpContainer __Gen_Delegate_Imp196(object p0, float p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.lua_pushnumber(L, p1);
                
                var err = LuaAPI.lua_pcall(L, 2, 1, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                TrumpContainer __gen_ret = (TrumpContainer)translator.GetObject(L, oldTop + 1, typeof(TrumpContainer));
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Two objects and a uint, with no result. The stack order p0, p1, p2 is the order in which
        /// the Lua function receives its parameters.
        /// </summary>
        public void __Gen_Delegate_Imp197(object p0, object p1, uint p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                LuaAPI.xlua_pushuint(L, p2);
                
                var err = LuaAPI.lua_pcall(L, 3, 0, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        
        /// <summary>
        /// An object plus two bools, making three arguments and no result. Each bool becomes a Lua
        /// boolean.
        /// </summary>
        public void __Gen_Delegate_Imp198(object p0, bool p1, bool p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.lua_pushboolean(L, p1);
                LuaAPI.lua_pushboolean(L, p2);
                
                var err = LuaAPI.lua_pcall(L, 3, 0, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        
        /// <summary>
        /// Both int arguments go through xlua_pushinteger. The three-argument call returns one
        /// value, which is cast to SysWorship.
        /// </summary>
        public com.game.data.SysWorship __Gen_Delegate_Imp199(object p0, int p1, int p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                
                var err = LuaAPI.lua_pcall(L, 3, 1, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                com.game.data.SysWorship __gen_ret = (com.game.data.SysWorship)translator.GetObject(L, oldTop + 1, typeof(com.game.data.SysWorship));
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Takes an object and an int and returns PMonument, read through GetObject and a cast as
        /// in the other object-returning methods.
        /// </summary>
        public PCustomDataType.PMonument __Gen_Delegate_Imp200(object p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                
                var err = LuaAPI.lua_pcall(L, 2, 1, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                PCustomDataType.PMonument __gen_ret = (PCustomDataType.PMonument)translator.GetObject(L, oldTop + 1, typeof(PCustomDataType.PMonument));
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Takes an object and an int and returns a bool, so there are two arguments and one
        /// result.
        /// </summary>
        public bool __Gen_Delegate_Imp201(object p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                
                var err = LuaAPI.lua_pcall(L, 2, 1, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                // The bool result follows Lua truthiness: nil and false give false, and any other
                // value gives true. A Lua function that returns nothing therefore yields false,
                // because pcall pads the missing result with nil.
                bool __gen_ret = LuaAPI.lua_toboolean(L, oldTop + 1);
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// The ChallengeType enum goes through the typed Push overload rather than PushAny, so its
        /// conversion is fixed by the static type. There are two arguments and no result.
        /// </summary>
        public void __Gen_Delegate_Imp202(object p0, ChallengeCopyView.ChallengeType p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                var err = LuaAPI.lua_pcall(L, 2, 0, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        
        /// <summary>
        /// Two objects, an int and a float, making four arguments with no result. The float is
        /// stored as a Lua number by lua_pushnumber.
        /// </summary>
        public void __Gen_Delegate_Imp203(object p0, object p1, int p2, float p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                LuaAPI.lua_pushnumber(L, p3);
                
                var err = LuaAPI.lua_pcall(L, 4, 0, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        
        /// <summary>
        /// Takes an object and an int and returns an int, so there are two arguments and one
        /// result.
        /// </summary>
        public int __Gen_Delegate_Imp204(object p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                
                var err = LuaAPI.lua_pcall(L, 2, 1, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                // xlua_tointeger reads the slot at oldTop + 1 as an integer, and this has to
                // happen before the stack is reset below.
                int __gen_ret = LuaAPI.xlua_tointeger(L, oldTop + 1);
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Both Vector3 values are pushed with the dedicated Vector3 pusher, one call per argument.
        /// There are four arguments and no result.
        /// </summary>
        public void __Gen_Delegate_Imp205(object p0, object p1, UnityEngine.Vector3 p2, UnityEngine.Vector3 p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushUnityEngineVector3(L, p2);
                translator.PushUnityEngineVector3(L, p3);
                
                var err = LuaAPI.lua_pcall(L, 4, 0, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        
        /// <summary>
        /// Returns a Vector3, filled through the translator's out-parameter Get rather than through
        /// GetObject and a cast.
        /// </summary>
        public UnityEngine.Vector3 __Gen_Delegate_Imp206(object p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                
                var err = LuaAPI.lua_pcall(L, 2, 1, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                // Get writes straight into __gen_ret, so no cast follows. The read still has to
                // come before the settop below.
                UnityEngine.Vector3 __gen_ret;translator.Get(L, oldTop + 1, out __gen_ret);
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Five arguments mixing objects, an int and a bool, pushed in parameter order, with no
        /// result.
        /// </summary>
        public void __Gen_Delegate_Imp207(object p0, int p1, object p2, bool p3, object p4)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                LuaAPI.lua_pushboolean(L, p3);
                translator.PushAny(L, p4);
                
                var err = LuaAPI.lua_pcall(L, 5, 0, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        
        /// <summary>
        /// The MaterialType enum is pushed through the typed Push overload. There are two arguments
        /// and no result.
        /// </summary>
        public void __Gen_Delegate_Imp208(object p0, MaterialCopyView.MaterialType p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                var err = LuaAPI.lua_pcall(L, 2, 0, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        
        /// <summary>
        /// The SubTeamType enum is pushed through the typed Push overload, in the same
        /// two-argument, no-result shape.
        /// </summary>
        public void __Gen_Delegate_Imp209(object p0, SubTeamCopyView.SubTeamType p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                var err = LuaAPI.lua_pcall(L, 2, 0, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        
        /// <summary>
        /// An object and two uints, each uint pushed with the unsigned call, making three arguments
        /// with no result.
        /// </summary>
        public void __Gen_Delegate_Imp210(object p0, uint p1, uint p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushuint(L, p1);
                LuaAPI.xlua_pushuint(L, p2);
                
                var err = LuaAPI.lua_pcall(L, 3, 0, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        
        /// <summary>
        /// Two objects and two ints, making four arguments with no result.
        /// </summary>
        public void __Gen_Delegate_Imp211(object p0, object p1, int p2, int p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                LuaAPI.xlua_pushinteger(L, p3);
                
                var err = LuaAPI.lua_pcall(L, 4, 0, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        
        /// <summary>
        /// Takes one object and returns SkillController, converted by GetObject and cast to that
        /// type.
        /// </summary>
        public com.elrinia.bases.controller.SkillController __Gen_Delegate_Imp212(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                var err = LuaAPI.lua_pcall(L, 1, 1, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                com.elrinia.bases.controller.SkillController __gen_ret = (com.elrinia.bases.controller.SkillController)translator.GetObject(L, oldTop + 1, typeof(com.elrinia.bases.controller.SkillController));
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Takes one object and returns UnityEngine.Animation, via GetObject and a cast to that
        /// type.
        /// </summary>
        public UnityEngine.Animation __Gen_Delegate_Imp213(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                var err = LuaAPI.lua_pcall(L, 1, 1, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                UnityEngine.Animation __gen_ret = (UnityEngine.Animation)translator.GetObject(L, oldTop + 1, typeof(UnityEngine.Animation));
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Two objects and a float, making three arguments with no result.
        /// </summary>
        public void __Gen_Delegate_Imp214(object p0, object p1, float p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                LuaAPI.lua_pushnumber(L, p2);
                
                var err = LuaAPI.lua_pcall(L, 3, 0, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        
        /// <summary>
        /// Takes an object and an int and returns a float, so there are two arguments and one
        /// result.
        /// </summary>
        public float __Gen_Delegate_Imp215(object p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                
                var err = LuaAPI.lua_pcall(L, 2, 1, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                // lua_tonumber yields a double, which is narrowed to float here, so precision
                // beyond float's is lost. Under standard Lua conversion rules, a nil or
                // non-numeric result reads as 0.
                float __gen_ret = (float)LuaAPI.lua_tonumber(L, oldTop + 1);
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Takes two objects and returns a float, read and narrowed the same way as the method
        /// above.
        /// </summary>
        public float __Gen_Delegate_Imp216(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                
                var err = LuaAPI.lua_pcall(L, 2, 1, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                float __gen_ret = (float)LuaAPI.lua_tonumber(L, oldTop + 1);
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// The AnimationCullingType enum is pushed through the typed Push overload. There are two
        /// arguments and no result.
        /// </summary>
        public void __Gen_Delegate_Imp217(object p0, UnityEngine.AnimationCullingType p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                var err = LuaAPI.lua_pcall(L, 2, 0, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        
        /// <summary>
        /// An object, two ints, a bool and an int. The five pushes match the argument count of 5
        /// given to pcall.
        /// </summary>
        public void __Gen_Delegate_Imp218(object p0, int p1, int p2, bool p3, int p4)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                LuaAPI.lua_pushboolean(L, p3);
                LuaAPI.xlua_pushinteger(L, p4);
                
                var err = LuaAPI.lua_pcall(L, 5, 0, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
        
        /// <summary>
        /// All arguments and the result are primitives handled by LuaAPI directly, so the
        /// translator is not fetched here. The double p2 goes through lua_pushnumber without
        /// narrowing.
        /// </summary>
        public int __Gen_Delegate_Imp219(int p0, int p1, double p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                LuaAPI.xlua_pushinteger(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                LuaAPI.lua_pushnumber(L, p2);
                
                var err = LuaAPI.lua_pcall(L, 3, 1, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                // Reads the int result at oldTop + 1 before the stack is reset.
                int __gen_ret = LuaAPI.xlua_tointeger(L, oldTop + 1);
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Takes three ints and returns an int, without using the translator, so there are three
        /// arguments and one result.
        /// </summary>
        public int __Gen_Delegate_Imp220(int p0, int p1, int p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                LuaAPI.xlua_pushinteger(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                
                var err = LuaAPI.lua_pcall(L, 3, 1, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                int __gen_ret = LuaAPI.xlua_tointeger(L, oldTop + 1);
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Takes two ints and returns an int. The handler index, function slot and reset level
        /// follow the same oldTop arithmetic as every other method.
        /// </summary>
        public int __Gen_Delegate_Imp221(int p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                LuaAPI.xlua_pushinteger(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                
                var err = LuaAPI.lua_pcall(L, 2, 1, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                int __gen_ret = LuaAPI.xlua_tointeger(L, oldTop + 1);
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Takes a float and returns vp_TimeUtility.Units. The translator is fetched only to
        /// convert the result, since the argument is pushed with lua_pushnumber.
        /// </summary>
        public vp_TimeUtility.Units __Gen_Delegate_Imp222(float p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                LuaAPI.lua_pushnumber(L, p0);
                
                var err = LuaAPI.lua_pcall(L, 1, 1, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                // The result is written through Get's out parameter into the enum local before the
                // stack is reset.
                vp_TimeUtility.Units __gen_ret;translator.Get(L, oldTop + 1, out __gen_ret);
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// The Units enum goes in through the typed Push overload. The float result is read with
        /// lua_tonumber and narrowed from double.
        /// </summary>
        public float __Gen_Delegate_Imp223(vp_TimeUtility.Units p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var oldTop = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator; LuaAPI.lua_getref(L, luaReference);
                translator.Push(L, p0);
                
                var err = LuaAPI.lua_pcall(L, 1, 1, oldTop);
                if(err != 0) luaEnv.ThrowExceptionFromError(oldTop - 1);
                float __gen_ret = (float)LuaAPI.lua_tonumber(L, oldTop + 1);
                LuaAPI.lua_settop(L, oldTop - 1);
                return __gen_ret;
            }
        }
        
    }
}
