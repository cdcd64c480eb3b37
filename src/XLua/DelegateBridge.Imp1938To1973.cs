/*
 * Calls one referenced Lua function from C#. Each method passes a single object argument and
 * returns the Lua result converted to a different PCustomDataType type. Every method runs the same
 * steps while holding the shared luaEnv.luaEnvLock: it pushes the error handler from errorFuncRef,
 * pushes the function stored at luaReference, and pushes the argument through the environment's
 * ObjectTranslator. It then runs lua_pcall with one argument and one result and reads the result
 * back through the same translator. The handler's stack index, errFunc, sets every later index:
 * the result is read at errFunc + 1, and the stack is cut back to errFunc - 1. The methods differ
 * only in the type given to GetObject and the matching cast.
 */
using System;
using LuaAPI = XLua.LuaDLL.Lua;


namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        /// <summary>
        /// Calls the Lua function and returns its single result as PCustomDataType.PSeed. Every
        /// method below repeats this body step for step with its own return type, so a change to
        /// the stack handling here has to be made in each of them.
        /// </summary>
        public PCustomDataType.PSeed __Gen_Delegate_Imp1938(object p0)
        {
            // The lock is held for the whole body. This stops other threads from pushing or
            // popping on the same rawL between the push, the call and the final settop, which
            // would shift the indices computed from errFunc.
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            // The error handler goes on the stack before the function so lua_pcall can use it as
            // its message handler, and its index is the base for all later offsets. Example: on an
            // empty stack errFunc is 1, the function lands at 2 and p0 at 3.
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            // The Lua function must sit directly above the handler, because lua_pcall takes the
            // function from the slot just below its arguments.
            LuaAPI.lua_getref(L, luaReference);
            // p0 becomes the one argument counted in the lua_pcall below, whatever its runtime
            // type.
            translator_.PushAny(L, p0);
            
            // lua_pcall with 1 argument and 1 result pops the function and p0. On success it
            // leaves exactly one value where the function was, at errFunc + 1. A Lua function that
            // returns nothing yields nil there, and extra return values are dropped so that only
            // the first is kept.
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            // A nonzero status means the Lua side raised an error. errFunc - 1 is the stack height
            // before this method pushed anything, and it is handed to the error path as the level
            // to report from.
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The result is read at errFunc + 1, the slot the function held before the call, which
            // is index 2 in the empty-stack example. GetObject is asked for the PSeed type, and
            // its object result is cast to match.
            PCustomDataType.PSeed __gen_ret = (PCustomDataType.PSeed)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PSeed));
            // Setting top to errFunc - 1 removes both the handler and the result, so repeated
            // calls do not grow the stack. The value is already held in __gen_ret by this point.
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns the Lua function's result as PCustomDataType.PSendRedPacket, using the same
        /// push, call, read and restore steps as the PSeed method.
        /// </summary>
        public PCustomDataType.PSendRedPacket __Gen_Delegate_Imp1939(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            // Worked case: if the caller already had two values on the stack, errFunc is 3, and
            // the function and p0 sit at 4 and 5. After the call the result is read from 4, and
            // settop then cuts the stack back to 2.
            PCustomDataType.PSendRedPacket __gen_ret = (PCustomDataType.PSendRedPacket)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PSendRedPacket));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Produces a PCustomDataType.PSevenDayDailyReward from the Lua function's one return
        /// value, passing p0 through as the only Lua argument.
        /// </summary>
        public PCustomDataType.PSevenDayDailyReward __Gen_Delegate_Imp1940(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            // The 1 given as the argument count matches the single PushAny above. Adding a
            // parameter means pushing it as well and raising this count.
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            PCustomDataType.PSevenDayDailyReward __gen_ret = (PCustomDataType.PSevenDayDailyReward)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PSevenDayDailyReward));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns PCustomDataType.PShopItem. It differs from its neighbours only in the type
        /// handed to GetObject and in the cast.
        /// </summary>
        public PCustomDataType.PShopItem __Gen_Delegate_Imp1941(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            PCustomDataType.PShopItem __gen_ret = (PCustomDataType.PShopItem)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PShopItem));
            // Leaving out this reset on the success path would leave the handler and the result on
            // rawL for the next caller that takes the lock.
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Calls the referenced Lua function with p0 and converts the outcome to
        /// PCustomDataType.PSilkRoads.
        /// </summary>
        public PCustomDataType.PSilkRoads __Gen_Delegate_Imp1942(object p0)
        {
            // A C# lock can be re-entered by the thread that holds it. A nested call on the same
            // thread into another of these methods therefore does not block on luaEnvLock.
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            PCustomDataType.PSilkRoads __gen_ret = (PCustomDataType.PSilkRoads)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PSilkRoads));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Yields PCustomDataType.PSkill from the Lua function's single result.
        /// </summary>
        public PCustomDataType.PSkill __Gen_Delegate_Imp1943(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            // errorFuncRef and luaReference are fields of the bridge. All methods on one bridge
            // instance therefore call the same Lua function with the same handler, whatever return
            // type they declare.
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            PCustomDataType.PSkill __gen_ret = (PCustomDataType.PSkill)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PSkill));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns the Lua result converted to PCustomDataType.PSoul.
        /// </summary>
        public PCustomDataType.PSoul __Gen_Delegate_Imp1944(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            // translator_ is fetched once and used both to push p0 and to read the result, so both
            // directions go through the same environment's object mapping.
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            PCustomDataType.PSoul __gen_ret = (PCustomDataType.PSoul)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PSoul));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Converts the Lua function's return value to PCustomDataType.PStarMazeInfo.
        /// </summary>
        public PCustomDataType.PStarMazeInfo __Gen_Delegate_Imp1945(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            // The status is only compared with zero. Telling one kind of Lua error from another is
            // left to the error path.
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            PCustomDataType.PStarMazeInfo __gen_ret = (PCustomDataType.PStarMazeInfo)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PStarMazeInfo));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns PCustomDataType.PStarWarTask from one call of the referenced Lua function.
        /// </summary>
        public PCustomDataType.PStarWarTask __Gen_Delegate_Imp1946(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The cast target matches the Type argument passed to GetObject. Keeping the two in
            // step is what makes the converted value and the declared return type agree.
            PCustomDataType.PStarWarTask __gen_ret = (PCustomDataType.PStarWarTask)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PStarWarTask));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Calls into Lua with p0 and returns the result as PCustomDataType.PStormDay.
        /// </summary>
        public PCustomDataType.PStormDay __Gen_Delegate_Imp1947(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            // load_error_func runs after the lock is taken, so the index it returns stays valid
            // until the settop below.
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            PCustomDataType.PStormDay __gen_ret = (PCustomDataType.PStormDay)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PStormDay));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns PCustomDataType.PStormDayIndex from the Lua function's first result.
        /// </summary>
        public PCustomDataType.PStormDayIndex __Gen_Delegate_Imp1948(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            // Because errFunc is passed as the handler index, Lua runs that handler on error
            // before unwinding, while the stack above errFunc is still in place.
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            PCustomDataType.PStormDayIndex __gen_ret = (PCustomDataType.PStormDayIndex)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PStormDayIndex));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Converts the Lua function's single result to PCustomDataType.PStranger.
        /// </summary>
        public PCustomDataType.PStranger __Gen_Delegate_Imp1949(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            // Apart from the return type, nothing in this body depends on the data type. Argument
            // count, result count and stack offsets are the same as in every method in this class.
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            PCustomDataType.PStranger __gen_ret = (PCustomDataType.PStranger)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PStranger));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns a PCustomDataType.PString, not a System.String. The translator is asked for that
        /// exact type.
        /// </summary>
        public PCustomDataType.PString __Gen_Delegate_Imp1950(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            // Whatever Lua returned is passed to GetObject with the PString type. A Lua string
            // result is converted through the translator rather than cast directly.
            PCustomDataType.PString __gen_ret = (PCustomDataType.PString)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PString));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns the Lua result as PCustomDataType.PSubTypeInfo.
        /// </summary>
        public PCustomDataType.PSubTypeInfo __Gen_Delegate_Imp1951(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            // The handler must be pushed before the function. Swapping the two lines would make
            // lua_pcall call the handler instead of the function.
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            PCustomDataType.PSubTypeInfo __gen_ret = (PCustomDataType.PSubTypeInfo)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PSubTypeInfo));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Calls the referenced Lua function and converts the result to
        /// PCustomDataType.PSummonBoss.
        /// </summary>
        public PCustomDataType.PSummonBoss __Gen_Delegate_Imp1952(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            // If the call fails, the stack still holds the handler and the error value above
            // errFunc - 1. The height passed here describes the stack as it was before this method
            // pushed anything.
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            PCustomDataType.PSummonBoss __gen_ret = (PCustomDataType.PSummonBoss)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PSummonBoss));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns PCustomDataType.PSummonBossRank from one Lua call with p0 as its argument.
        /// </summary>
        public PCustomDataType.PSummonBossRank __Gen_Delegate_Imp1953(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            PCustomDataType.PSummonBossRank __gen_ret = (PCustomDataType.PSummonBossRank)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PSummonBossRank));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Converts the Lua return value to PCustomDataType.PSummonBossTrack.
        /// </summary>
        public PCustomDataType.PSummonBossTrack __Gen_Delegate_Imp1954(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            PCustomDataType.PSummonBossTrack __gen_ret = (PCustomDataType.PSummonBossTrack)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PSummonBossTrack));
            // After this settop, the stack height equals what it was when the lock was acquired.
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Yields a PCustomDataType.PSummonLog from the Lua function's first return value.
        /// </summary>
        public PCustomDataType.PSummonLog __Gen_Delegate_Imp1955(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            PCustomDataType.PSummonLog __gen_ret = (PCustomDataType.PSummonLog)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PSummonLog));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns PCustomDataType.PSummonNextTime from the referenced Lua function.
        /// </summary>
        public PCustomDataType.PSummonNextTime __Gen_Delegate_Imp1956(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            // Only one result is requested, so a Lua function that returns several values cannot
            // push the stack past errFunc + 1 here.
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            PCustomDataType.PSummonNextTime __gen_ret = (PCustomDataType.PSummonNextTime)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PSummonNextTime));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Converts the Lua result to PCustomDataType.PSuperGift.
        /// </summary>
        public PCustomDataType.PSuperGift __Gen_Delegate_Imp1957(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            PCustomDataType.PSuperGift __gen_ret = (PCustomDataType.PSuperGift)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PSuperGift));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns PCustomDataType.PSuperGiftData, using the same handler and function references
        /// as the other methods of this bridge.
        /// </summary>
        public PCustomDataType.PSuperGiftData __Gen_Delegate_Imp1958(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The result slot is computed from errFunc rather than read from the top of the stack.
            // This keeps the read correct even though the caller may have left values below the
            // handler.
            PCustomDataType.PSuperGiftData __gen_ret = (PCustomDataType.PSuperGiftData)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PSuperGiftData));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns the Lua function's result as PCustomDataType.PSuperGiftLimit.
        /// </summary>
        public PCustomDataType.PSuperGiftLimit __Gen_Delegate_Imp1959(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            PCustomDataType.PSuperGiftLimit __gen_ret = (PCustomDataType.PSuperGiftLimit)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PSuperGiftLimit));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Converts the Lua return value to PCustomDataType.PSysBuff.
        /// </summary>
        public PCustomDataType.PSysBuff __Gen_Delegate_Imp1960(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            PCustomDataType.PSysBuff __gen_ret = (PCustomDataType.PSysBuff)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PSysBuff));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns PCustomDataType.PTarget from one call of the referenced Lua function.
        /// </summary>
        public PCustomDataType.PTarget __Gen_Delegate_Imp1961(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            // Passing 1 for results fixes the result at errFunc + 1. Asking for a different count
            // would move or multiply the slots read below.
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            PCustomDataType.PTarget __gen_ret = (PCustomDataType.PTarget)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PTarget));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Converts the Lua function's single result to PCustomDataType.PTaskDoing.
        /// </summary>
        public PCustomDataType.PTaskDoing __Gen_Delegate_Imp1962(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            PCustomDataType.PTaskDoing __gen_ret = (PCustomDataType.PTaskDoing)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PTaskDoing));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns PCustomDataType.PTaskNpc from the Lua function called with p0.
        /// </summary>
        public PCustomDataType.PTaskNpc __Gen_Delegate_Imp1963(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            PCustomDataType.PTaskNpc __gen_ret = (PCustomDataType.PTaskNpc)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PTaskNpc));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Yields PCustomDataType.PTaskTrack from the referenced Lua function's return value.
        /// </summary>
        public PCustomDataType.PTaskTrack __Gen_Delegate_Imp1964(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            // The error check comes before any read of the result slot. On failure, errFunc + 1
            // would hold the value produced by the handler, not a PTaskTrack.
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            PCustomDataType.PTaskTrack __gen_ret = (PCustomDataType.PTaskTrack)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PTaskTrack));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns the Lua result converted to PCustomDataType.PTeamApply.
        /// </summary>
        public PCustomDataType.PTeamApply __Gen_Delegate_Imp1965(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            PCustomDataType.PTeamApply __gen_ret = (PCustomDataType.PTeamApply)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PTeamApply));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Converts the Lua function's output to PCustomDataType.PTeamDungeon.
        /// </summary>
        public PCustomDataType.PTeamDungeon __Gen_Delegate_Imp1966(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            PCustomDataType.PTeamDungeon __gen_ret = (PCustomDataType.PTeamDungeon)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PTeamDungeon));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns PCustomDataType.PTeamListInfo from the referenced Lua function.
        /// </summary>
        public PCustomDataType.PTeamListInfo __Gen_Delegate_Imp1967(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            PCustomDataType.PTeamListInfo __gen_ret = (PCustomDataType.PTeamListInfo)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PTeamListInfo));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Converts the Lua return value to PCustomDataType.PTeamMember.
        /// </summary>
        public PCustomDataType.PTeamMember __Gen_Delegate_Imp1968(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            PCustomDataType.PTeamMember __gen_ret = (PCustomDataType.PTeamMember)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PTeamMember));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns PCustomDataType.PTeamSnapshot from one call into Lua.
        /// </summary>
        public PCustomDataType.PTeamSnapshot __Gen_Delegate_Imp1969(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            // Empty-stack trace: errFunc is 1, so the PTeamSnapshot result is read from index 2
            // and settop then clears the stack to 0.
            PCustomDataType.PTeamSnapshot __gen_ret = (PCustomDataType.PTeamSnapshot)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PTeamSnapshot));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Converts the Lua function's first result to PCustomDataType.PTeamTaskTrack.
        /// </summary>
        public PCustomDataType.PTeamTaskTrack __Gen_Delegate_Imp1970(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            PCustomDataType.PTeamTaskTrack __gen_ret = (PCustomDataType.PTeamTaskTrack)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PTeamTaskTrack));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns PCustomDataType.PTradeLog from the referenced Lua function called with p0.
        /// </summary>
        public PCustomDataType.PTradeLog __Gen_Delegate_Imp1971(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            PCustomDataType.PTradeLog __gen_ret = (PCustomDataType.PTradeLog)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PTradeLog));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Converts the Lua result to PCustomDataType.PTrumpMark.
        /// </summary>
        public PCustomDataType.PTrumpMark __Gen_Delegate_Imp1972(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            PCustomDataType.PTrumpMark __gen_ret = (PCustomDataType.PTrumpMark)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PTrumpMark));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns PCustomDataType.PTrumpSet, following the same push, call, read and restore steps
        /// as the methods above.
        /// </summary>
        public PCustomDataType.PTrumpSet __Gen_Delegate_Imp1973(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if(__gen_error != 0) luaEnv.ThrowExceptionFromError(errFunc - 1);
            PCustomDataType.PTrumpSet __gen_ret = (PCustomDataType.PTrumpSet)translator_.GetObject(L, errFunc + 1, typeof(PCustomDataType.PTrumpSet));
            // The reset comes after the read. Cutting the stack first would remove the PTrumpSet
            // value from errFunc + 1 before GetObject could reach it.
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
            }
        }
        
    }
}
