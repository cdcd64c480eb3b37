/*
 * Exposes the static members of Assets.Scripts.com.game.module.Hotfix.MyXLua to Lua as a class
 * table through xLua. __Register builds that table for a given Lua state: an empty instance side,
 * 33 static functions, the constant IS_OPEND, getters for GlobalFun and luaenv, and a setter for
 * luaenv. Each callback follows the same path: it reads arguments from fixed Lua stack slots
 * starting at 1, converts them with the state's ObjectTranslator or the raw Lua API, calls the
 * matching static method, pushes any results and returns how many values it pushed. A C# exception
 * thrown inside a callback is turned into a Lua error carrying the exception text, so the failure
 * surfaces in the calling Lua code.
 */
using System;
using System.Collections.Generic;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Carries no state of its own; every member it exposes is a static member of MyXLua, reached
    /// through the Lua state handed to each callback.
    /// </summary>
    public class AssetsScriptscomgamemoduleHotfixMyXLuaWrap
    {
        /// <summary>
        /// Must run against a Lua state before Lua code touches the class. The Begin/End calls come
        /// in pairs because each Begin call prepares the tables that the registrations after it
        /// fill and the matching End call finishes.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
            // The translator bound to this particular Lua state; it is needed here to store
            // IS_OPEND and, in the callbacks, to move C# objects across the boundary.
            ObjectTranslator metaObjPool = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(Assets.Scripts.com.game.module.Hotfix.MyXLua);
            // All counts are zero and no instance functions follow, so Lua sees no instance
            // methods, fields or metamethods for this type, which fits a type that cannot be
            // constructed from Lua.
            Utils.BeginObjectRegister(type, L, metaObjPool, 0, 0, 0, 0, -1);
            // Every hook is null, so no custom instance indexers or base-type lookups are
            // installed.
            Utils.EndObjectRegister(type, L, metaObjPool, null, null, null, null, null);
            // _CreateInstance is the callback used when Lua calls the class table like a
            // constructor. The 2 and the 1 match the two static getters (GlobalFun, luaenv) and
            // the single static setter (luaenv) registered below.
            Utils.BeginClassRegister(type, L, _CreateInstance, 35, 2,1);
            // Every name registered at CLS_IDX becomes a field of the class table, so Lua calls it
            // with dot syntax, for example MyXLua.StartXLua(). Nothing expects a self argument, so
            // slot 1 is the first real argument; a colon call would shift every argument by one
            // slot.
            Utils.RegisterFunc(L, Utils.CLS_IDX, "StartXLua", _m_StartXLua_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ClearAllLuaMode", _m_ClearAllLuaMode_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetLuaCollectInterval", _m_GetLuaCollectInterval_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "BaseLuaViewInit", _m_BaseLuaViewInit_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "BaseLuaViewHandleAfterOpenView", _m_BaseLuaViewHandleAfterOpenView_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "BaseLuaViewHandleBeforeCloseView", _m_BaseLuaViewHandleBeforeCloseView_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "BaseLuaViewRegisterUpdateHandler", _m_BaseLuaViewRegisterUpdateHandler_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "BaseLuaViewDestroy", _m_BaseLuaViewDestroy_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "BaseLuaViewCancelUpdateHandler", _m_BaseLuaViewCancelUpdateHandler_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "CloseViewByLua", _m_CloseViewByLua_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "OpenViewByLua", _m_OpenViewByLua_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "Tick", _m_Tick_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ViewIsOpened", _m_ViewIsOpened_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ReadForPType", _m_ReadForPType_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ReadForProto", _m_ReadForProto_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "BaseLuaViewGetVariables", _m_BaseLuaViewGetVariables_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "HandleProptoMsg", _m_HandleProptoMsg_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "Command", _m_Command_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetDataListByType", _m_GetDataListByType_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetDataById", _m_GetDataById_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "CreateArrayInstance", _m_CreateArrayInstance_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "CreateListInstance", _m_CreateListInstance_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "CreateDictionaryInstance", _m_CreateDictionaryInstance_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetLuaProtoDescribe", _m_GetLuaProtoDescribe_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetPlatform", _m_GetPlatform_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SendMessage", _m_SendMessage_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ReadStringLen", _m_ReadStringLen_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetValueFromLuaTable", _m_GetValueFromLuaTable_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "AddModelListener", _m_AddModelListener_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "AddModelListenerWithParam", _m_AddModelListenerWithParam_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "RemoveModelListener", _m_RemoveModelListener_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "RemoveModelListenerWithParam", _m_RemoveModelListenerWithParam_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "InitCoroutine", _m_InitCoroutine_xlua_st_);
            
			
            // IS_OPEND is stored as a plain value (true) rather than through a getter, so Lua
            // reads a fixed constant that does not follow any C# field.
            Utils.RegisterObject(L, metaObjPool, Utils.CLS_IDX, "IS_OPEND", true);
            
			// Static getters are consulted when Lua reads these names from the class table.
			// GlobalFun has no matching setter, so of the two properties only luaenv can be
			// written from Lua.
			Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "GlobalFun", _g_get_GlobalFun);
            Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "luaenv", _g_get_luaenv);
            
			// Assigning MyXLua.luaenv in Lua routes through _s_set_luaenv and replaces the static
			// C# field.
			Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "luaenv", _s_set_luaenv);
            
			// Finishes the class registration started by BeginClassRegister; every RegisterFunc
			// and RegisterObject call for the class must come before it.
			Utils.EndClassRegister(type, L, metaObjPool);
        }

		/// <summary>
		/// The attribute lets native Lua invoke this static method as a C function on ahead-of-time
		/// compiled platforms; every callback in this class carries it for the same reason.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _CreateInstance(System.IntPtr L)
        {
			
			// Any attempt to call the class table as a function from Lua (MyXLua()) ends here and
			// raises a Lua error with this message.
			try {
			    return LuaAPI.luaL_error(L, "Assets.Scripts.com.game.module.Hotfix.MyXLua does not have a constructor!");
			    
			} catch(System.Exception gen_e) {
				// The message embeds the exception's ToString text, which includes its type,
				// message and stack trace; every callback below reports failures the same way.
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            
        }
        
		
        
		
        
        
        
        
        
        

        /// <summary>
        /// Takes no arguments, ignores anything Lua passes, and returns 0, so the Lua call yields
        /// no values.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_StartXLua_xlua_st_(System.IntPtr L)
        {
            // Any exception from StartXLua is caught and re-raised as a Lua error rather than
            // escaping into native code.
            try {
                
                Assets.Scripts.com.game.module.Hotfix.MyXLua.StartXLua(		);
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same shape as StartXLua: no arguments read, no values returned to Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ClearAllLuaMode_xlua_st_(System.IntPtr L)
        {
            try {
                
                Assets.Scripts.com.game.module.Hotfix.MyXLua.ClearAllLuaMode(		);
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Returns one Lua number. The float result is widened to a double on the push, so a value
        /// of 0.1f reaches Lua as 0.10000000149011612, not exactly 0.1.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetLuaCollectInterval_xlua_st_(System.IntPtr L)
        {
            try {
                
                    float gen_ret = Assets.Scripts.com.game.module.Hotfix.MyXLua.GetLuaCollectInterval(		);
                    LuaAPI.lua_pushnumber(L, gen_ret);
                    
                    
                    
                    return 1;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Reads the Lua table name from slot 1 and a GameObject from slot 2, then returns nothing.
        /// Unlike ReadForPType, no argument count or type check runs before the conversions.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_BaseLuaViewInit_xlua_st_(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                    // lua_tostring converts a Lua number to its string form, so passing 12 yields
                    // "12"; a nil argument gives a null string.
                    System.String _strLuaTableName = LuaAPI.lua_tostring(L, 1);
                    // The translator maps the Lua-side object in slot 2 back to the C# GameObject
                    // it wraps.
                    UnityEngine.GameObject _binderGo = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
                    
                    Assets.Scripts.com.game.module.Hotfix.MyXLua.BaseLuaViewInit( _strLuaTableName, _binderGo );
                    
                    
                    
                    return 0;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Like the other BaseLuaView* callbacks, takes only the Lua table name in slot 1 and
        /// pushes no results.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_BaseLuaViewHandleAfterOpenView_xlua_st_(System.IntPtr L)
        {
            try {
                
                    System.String _strLuaTableName = LuaAPI.lua_tostring(L, 1);
                    
                    Assets.Scripts.com.game.module.Hotfix.MyXLua.BaseLuaViewHandleAfterOpenView( _strLuaTableName );
                    
                    
                    
                    return 0;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Table name in slot 1 only; no results are returned to Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_BaseLuaViewHandleBeforeCloseView_xlua_st_(System.IntPtr L)
        {
            try {
                
                    System.String _strLuaTableName = LuaAPI.lua_tostring(L, 1);
                    
                    Assets.Scripts.com.game.module.Hotfix.MyXLua.BaseLuaViewHandleBeforeCloseView( _strLuaTableName );
                    
                    
                    
                    return 0;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Table name in slot 1 only. Lua can undo this registration through
        /// BaseLuaViewCancelUpdateHandler, which takes the same single string.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_BaseLuaViewRegisterUpdateHandler_xlua_st_(System.IntPtr L)
        {
            try {
                
                    System.String _strLuaTableName = LuaAPI.lua_tostring(L, 1);
                    
                    Assets.Scripts.com.game.module.Hotfix.MyXLua.BaseLuaViewRegisterUpdateHandler( _strLuaTableName );
                    
                    
                    
                    return 0;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Takes the table name in slot 1 and returns nothing; any exception thrown during the
        /// teardown becomes a Lua error at the call site.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_BaseLuaViewDestroy_xlua_st_(System.IntPtr L)
        {
            try {
                
                    System.String _strLuaTableName = LuaAPI.lua_tostring(L, 1);
                    
                    Assets.Scripts.com.game.module.Hotfix.MyXLua.BaseLuaViewDestroy( _strLuaTableName );
                    
                    
                    
                    return 0;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Takes the same table name argument as BaseLuaViewRegisterUpdateHandler and returns
        /// nothing.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_BaseLuaViewCancelUpdateHandler_xlua_st_(System.IntPtr L)
        {
            try {
                
                    System.String _strLuaTableName = LuaAPI.lua_tostring(L, 1);
                    
                    Assets.Scripts.com.game.module.Hotfix.MyXLua.BaseLuaViewCancelUpdateHandler( _strLuaTableName );
                    
                    
                    
                    return 0;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// The identifier arrives as a string even when Lua passes a number: CloseViewByLua(1001)
        /// hands "1001" to the C# method.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CloseViewByLua_xlua_st_(System.IntPtr L)
        {
            try {
                
                    System.String _typeId = LuaAPI.lua_tostring(L, 1);
                    
                    Assets.Scripts.com.game.module.Hotfix.MyXLua.CloseViewByLua( _typeId );
                    
                    
                    
                    return 0;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same conversion as CloseViewByLua: slot 1 is read as a string and nothing is returned.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OpenViewByLua_xlua_st_(System.IntPtr L)
        {
            try {
                
                    System.String _typeId = LuaAPI.lua_tostring(L, 1);
                    
                    Assets.Scripts.com.game.module.Hotfix.MyXLua.OpenViewByLua( _typeId );
                    
                    
                    
                    return 0;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Parameterless and returns no values; whatever drives this per-frame call only needs to
        /// invoke it with no arguments.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Tick_xlua_st_(System.IntPtr L)
        {
            try {
                
                Assets.Scripts.com.game.module.Hotfix.MyXLua.Tick(		);
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Reads the view name from slot 1 and returns exactly one Lua boolean.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ViewIsOpened_xlua_st_(System.IntPtr L)
        {
            try {
                
                    System.String viewName = LuaAPI.lua_tostring(L, 1);
                    
                        Boolean gen_ret = Assets.Scripts.com.game.module.Hotfix.MyXLua.ViewIsOpened( viewName );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// The only callback that chooses an overload: it inspects the argument count and the Lua
        /// types before converting anything, and supplies a default for the optional last argument.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ReadForPType_xlua_st_(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
                // lua_gettop gives the number of arguments Lua passed, which decides which branch
                // can match.
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Five-argument form: slot 3 may be nil (it becomes null) or a string, slots 4 and
                // 5 must be Lua numbers, and slots 1 and 2 must be convertible to BaseProto and
                // MemoryStream. A numeric string such as "7" in slot 4 fails this test, because
                // lua_type reports a string.
                if(gen_param_count == 5
                    && (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING)&& LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TNUMBER&& LuaAPI.lua_type(L, 5) == LuaTypes.LUA_TNUMBER&& translator.Assignable<Proto.BaseProto>(L, 1)&& translator.Assignable<System.IO.MemoryStream>(L, 2)) 
                {
                    Proto.BaseProto gen_param_base = (Proto.BaseProto)translator.GetObject(L, 1, typeof(Proto.BaseProto));
                    System.IO.MemoryStream gen_param_ms = (System.IO.MemoryStream)translator.GetObject(L, 2, typeof(System.IO.MemoryStream));
                    System.String gen_param_struct_label_struct_label_name = LuaAPI.lua_tostring(L, 3);
                    // Slots 4 and 5 were checked as numbers above, so these integer conversions
                    // read real numeric values.
                    int gen_param_struct_label_url = LuaAPI.xlua_tointeger(L, 4);
                    int gen_param_struct_label_list_info_type = LuaAPI.xlua_tointeger(L, 5);
                    
                    Assets.Scripts.com.game.module.Hotfix.MyXLua.ReadForPType( gen_param_base, gen_param_ms, gen_param_struct_label_struct_label_name, gen_param_struct_label_url, gen_param_struct_label_list_info_type );
                    
                    
                    
                    return 0;
                }
                // Four-argument form: the same checks without slot 5. ReadForPType(p, ms, "name",
                // 7) lands here and becomes ReadForPType(p, ms, "name", 7, -1).
                if(gen_param_count == 4
                    && (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING)&& LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TNUMBER&& translator.Assignable<Proto.BaseProto>(L, 1)&& translator.Assignable<System.IO.MemoryStream>(L, 2)) 
                {
                    Proto.BaseProto gen_param_base = (Proto.BaseProto)translator.GetObject(L, 1, typeof(Proto.BaseProto));
                    System.IO.MemoryStream gen_param_ms = (System.IO.MemoryStream)translator.GetObject(L, 2, typeof(System.IO.MemoryStream));
                    System.String gen_param_struct_label_struct_label_name = LuaAPI.lua_tostring(L, 3);
                    int gen_param_struct_label_url = LuaAPI.xlua_tointeger(L, 4);
                    
                    // The fixed -1 stands in for the fifth parameter when Lua omits it.
                    Assets.Scripts.com.game.module.Hotfix.MyXLua.ReadForPType( gen_param_base, gen_param_ms, gen_param_struct_label_struct_label_name, gen_param_struct_label_url, -1 );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                // Only exceptions thrown inside the chosen branch reach this handler; a call that
                // fails the pattern checks falls through the try without throwing.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when neither pattern matches, for example three arguments, six arguments, or
            // a table in slot 3; the Lua error names ReadForPType.
            return LuaAPI.luaL_error(L, "invalid arguments to Assets.Scripts.com.game.module.Hotfix.MyXLua.ReadForPType!");
        }
        
        /// <summary>
        /// Four fixed slots with no count or type checks: proto object, stream, instance name and
        /// type description, in that order. No values are returned.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ReadForProto_xlua_st_(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                    Proto.BaseProto _protoInfo = (Proto.BaseProto)translator.GetObject(L, 1, typeof(Proto.BaseProto));
                    System.IO.MemoryStream _ms = (System.IO.MemoryStream)translator.GetObject(L, 2, typeof(System.IO.MemoryStream));
                    System.String _instanceName = LuaAPI.lua_tostring(L, 3);
                    System.String _typeInfoDesc = LuaAPI.lua_tostring(L, 4);
                    
                    Assets.Scripts.com.game.module.Hotfix.MyXLua.ReadForProto( _protoInfo, _ms, _instanceName, _typeInfoDesc );
                    
                    
                    
                    return 0;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Reads one string argument and returns six values, so Lua receives them as multiple
        /// results: local names, goType, goIndex, isBool, isStr, total =
        /// MyXLua.BaseLuaViewGetVariables(tableName).
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_BaseLuaViewGetVariables_xlua_st_(System.IntPtr L)
        {
            try {
                
                    System.String _strLuaTableName = LuaAPI.lua_tostring(L, 1);
                    // These locals are filled by the out parameters of the call below.
                    System.String _variableNames;
                    int _gameObjectType;
                    int _gameObjectIndex;
                    bool _isBoolean;
                    bool _isString;
                    int _totalCount;
                    
                    Assets.Scripts.com.game.module.Hotfix.MyXLua.BaseLuaViewGetVariables( _strLuaTableName, out _variableNames, out _gameObjectType, out _gameObjectIndex, out _isBoolean, out _isString, out _totalCount );
                    // The push order fixes the order of the Lua results, so it must match the out
                    // parameter order that Lua callers rely on.
                    LuaAPI.lua_pushstring(L, _variableNames);
                    LuaAPI.xlua_pushinteger(L, _gameObjectType);
                    LuaAPI.xlua_pushinteger(L, _gameObjectIndex);
                    LuaAPI.lua_pushboolean(L, _isBoolean);
                    LuaAPI.lua_pushboolean(L, _isString);
                    LuaAPI.xlua_pushinteger(L, _totalCount);
                    
                    
                    
                    // The 6 must equal the number of values pushed above; a mismatch would hand
                    // Lua extra stack slots or drop results.
                    return 6;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Slot 2 must be a Lua table; the C# side receives it as an XLua.LuaTable that refers to
        /// the Lua table.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_HandleProptoMsg_xlua_st_(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                    System.String type = LuaAPI.lua_tostring(L, 1);
                    XLua.LuaTable inst = (XLua.LuaTable)translator.GetObject(L, 2, typeof(XLua.LuaTable));
                    
                    Assets.Scripts.com.game.module.Hotfix.MyXLua.HandleProptoMsg( type, inst );
                    
                    
                    
                    return 0;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Both slot 1 and slot 2 are read as plain objects, so any Lua value is accepted there;
        /// slot 3 is the command name.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Command_xlua_st_(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                    System.Object param = translator.GetObject(L, 1, typeof(System.Object));
                    System.Object target = translator.GetObject(L, 2, typeof(System.Object));
                    System.String name = LuaAPI.lua_tostring(L, 3);
                    
                        System.Object gen_ret = Assets.Scripts.com.game.module.Hotfix.MyXLua.Command( param, target, name );
                        // PushAny chooses how to push the result from its runtime type, since
                        // Command is declared to return object.
                        translator.PushAny(L, gen_ret);
                    
                    
                    
                    return 1;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// One string argument; the object result is pushed through PushAny according to its
        /// runtime type.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetDataListByType_xlua_st_(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                    System.String type = LuaAPI.lua_tostring(L, 1);
                    
                        System.Object gen_ret = Assets.Scripts.com.game.module.Hotfix.MyXLua.GetDataListByType( type );
                        translator.PushAny(L, gen_ret);
                    
                    
                    
                    return 1;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// The argument order is id first, then type name, the reverse of the (type, id) order a
        /// caller might expect from GetDataListByType.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetDataById_xlua_st_(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                    // The id is read as an unsigned 32-bit integer.
                    System.UInt32 Id = LuaAPI.xlua_touint(L, 1);
                    System.String type = LuaAPI.lua_tostring(L, 2);
                    
                        System.Object gen_ret = Assets.Scripts.com.game.module.Hotfix.MyXLua.GetDataById( Id, type );
                        translator.PushAny(L, gen_ret);
                    
                    
                    
                    return 1;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Slot 1 must hold a System.Type object, as produced in Lua by typeof(CS.System.Int32);
        /// slot 2 is the length, so (typeof(CS.System.Int32), 3) creates a three-element array.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CreateArrayInstance_xlua_st_(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                    System.Type t = (System.Type)translator.GetObject(L, 1, typeof(System.Type));
                    int length = LuaAPI.xlua_tointeger(L, 2);
                    
                        System.Array gen_ret = Assets.Scripts.com.game.module.Hotfix.MyXLua.CreateArrayInstance( t, length );
                        // The array goes back to Lua as a C# object reference rather than being
                        // copied into a Lua table.
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Takes a single System.Type in slot 1 and returns the IList that CreateListInstance
        /// builds for it.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CreateListInstance_xlua_st_(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                    System.Type gen_param_type = (System.Type)translator.GetObject(L, 1, typeof(System.Type));
                    
                        System.Collections.IList gen_ret = Assets.Scripts.com.game.module.Hotfix.MyXLua.CreateListInstance( gen_param_type );
                        translator.PushAny(L, gen_ret);
                    
                    
                    
                    return 1;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Slot 1 is the key type and slot 2 the value type, both System.Type objects; the
        /// resulting IDictionary is returned to Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CreateDictionaryInstance_xlua_st_(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                    System.Type keyType = (System.Type)translator.GetObject(L, 1, typeof(System.Type));
                    System.Type valueType = (System.Type)translator.GetObject(L, 2, typeof(System.Type));
                    
                        System.Collections.IDictionary gen_ret = Assets.Scripts.com.game.module.Hotfix.MyXLua.CreateDictionaryInstance( keyType, valueType );
                        translator.PushAny(L, gen_ret);
                    
                    
                    
                    return 1;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Takes no arguments and returns two values, filled through out parameters: the nested
        /// send-proto dictionary and the enum code-to-name dictionary.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetLuaProtoDescribe_xlua_st_(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                    System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<System.Collections.Generic.List<string>>>> dSendLuaProtoDic;
                    System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> dLuaEnumCode2NameDic;
                    
                    Assets.Scripts.com.game.module.Hotfix.MyXLua.GetLuaProtoDescribe( out dSendLuaProtoDic, out dLuaEnumCode2NameDic );
                    // Pushed in declaration order, so Lua receives them as sendDic, enumDic =
                    // MyXLua.GetLuaProtoDescribe().
                    translator.Push(L, dSendLuaProtoDic);
                    translator.Push(L, dLuaEnumCode2NameDic);
                    
                    
                    
                    return 2;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// No arguments; returns a single Lua integer.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetPlatform_xlua_st_(System.IntPtr L)
        {
            try {
                
                    int gen_ret = Assets.Scripts.com.game.module.Hotfix.MyXLua.GetPlatform(		);
                    LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    
                    
                    return 1;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Slot 1 is the message name and slot 2 a payload of any type; nothing is returned to Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SendMessage_xlua_st_(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                    System.String msgName = LuaAPI.lua_tostring(L, 1);
                    System.Object param = translator.GetObject(L, 2, typeof(System.Object));
                    
                    Assets.Scripts.com.game.module.Hotfix.MyXLua.SendMessage( msgName, param );
                    
                    
                    
                    return 0;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Reads one string and returns the integer that ReadStringLen computes for it; a number
        /// passed from Lua is first turned into its string form.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ReadStringLen_xlua_st_(System.IntPtr L)
        {
            try {
                
                    System.String strContent = LuaAPI.lua_tostring(L, 1);
                    
                        int gen_ret = Assets.Scripts.com.game.module.Hotfix.MyXLua.ReadStringLen( strContent );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    
                    
                    return 1;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Slot 1 must be a Lua table and slot 2 the property name; the object result is pushed
        /// according to its runtime type.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetValueFromLuaTable_xlua_st_(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                    XLua.LuaTable luaTable = (XLua.LuaTable)translator.GetObject(L, 1, typeof(XLua.LuaTable));
                    System.String propertyname = LuaAPI.lua_tostring(L, 2);
                    
                        System.Object gen_ret = Assets.Scripts.com.game.module.Hotfix.MyXLua.GetValueFromLuaTable( luaTable, propertyname );
                        translator.PushAny(L, gen_ret);
                    
                    
                    
                    return 1;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Slot 2 must be a Lua function; GetDelegate wraps it as a DataUpateHandler so C# code can
        /// call back into Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AddModelListener_xlua_st_(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                    Assets.Scripts.com.game.module.test.IMode gen_param_mode = (Assets.Scripts.com.game.module.test.IMode)translator.GetObject(L, 1, typeof(Assets.Scripts.com.game.module.test.IMode));
                    com.game.module.test.DataUpateHandler gen_param_handler = translator.GetDelegate<com.game.module.test.DataUpateHandler>(L, 2);
                    
                        // The delegate returned by AddModelListener is pushed back, so Lua can
                        // keep it and later pass it to RemoveModelListener.
                        com.game.module.test.DataUpateHandler gen_ret = Assets.Scripts.com.game.module.Hotfix.MyXLua.AddModelListener( gen_param_mode, gen_param_handler );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same as AddModelListener, but the Lua function in slot 2 is wrapped as a
        /// DataUpateHandlerWithParam.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AddModelListenerWithParam_xlua_st_(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                    Assets.Scripts.com.game.module.test.IMode gen_param_mode = (Assets.Scripts.com.game.module.test.IMode)translator.GetObject(L, 1, typeof(Assets.Scripts.com.game.module.test.IMode));
                    com.game.module.test.DataUpateHandlerWithParam gen_param_handler = translator.GetDelegate<com.game.module.test.DataUpateHandlerWithParam>(L, 2);
                    
                        com.game.module.test.DataUpateHandlerWithParam gen_ret = Assets.Scripts.com.game.module.Hotfix.MyXLua.AddModelListenerWithParam( gen_param_mode, gen_param_handler );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Mirrors AddModelListener: the model in slot 1 and the handler in slot 2, converted to
        /// the same delegate type; nothing is returned.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RemoveModelListener_xlua_st_(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                    Assets.Scripts.com.game.module.test.IMode gen_param_mode = (Assets.Scripts.com.game.module.test.IMode)translator.GetObject(L, 1, typeof(Assets.Scripts.com.game.module.test.IMode));
                    com.game.module.test.DataUpateHandler gen_param_handler = translator.GetDelegate<com.game.module.test.DataUpateHandler>(L, 2);
                    
                    Assets.Scripts.com.game.module.Hotfix.MyXLua.RemoveModelListener( gen_param_mode, gen_param_handler );
                    
                    
                    
                    return 0;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Mirrors AddModelListenerWithParam and returns no values.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RemoveModelListenerWithParam_xlua_st_(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                    Assets.Scripts.com.game.module.test.IMode gen_param_mode = (Assets.Scripts.com.game.module.test.IMode)translator.GetObject(L, 1, typeof(Assets.Scripts.com.game.module.test.IMode));
                    com.game.module.test.DataUpateHandlerWithParam gen_param_handler = translator.GetDelegate<com.game.module.test.DataUpateHandlerWithParam>(L, 2);
                    
                    Assets.Scripts.com.game.module.Hotfix.MyXLua.RemoveModelListenerWithParam( gen_param_mode, gen_param_handler );
                    
                    
                    
                    return 0;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Takes no arguments and returns the Coroutine_Runner object to Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_InitCoroutine_xlua_st_(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                    Assets.Scripts.com.game.module.Hotfix.MyXLua.Coroutine_Runner gen_ret = Assets.Scripts.com.game.module.Hotfix.MyXLua.InitCoroutine(		);
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        

		/// <summary>
		/// Runs when Lua reads MyXLua.GlobalFun; it pushes the current value of the static member
		/// on each read and returns one value.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_GlobalFun(System.IntPtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                translator.Push(L, Assets.Scripts.com.game.module.Hotfix.MyXLua.GlobalFun);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
		/// <summary>
		/// Runs when Lua reads MyXLua.luaenv and pushes whatever the static field holds at that
		/// moment.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_luaenv(System.IntPtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                translator.Push(L, Assets.Scripts.com.game.module.Hotfix.MyXLua.luaenv);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
		/// <summary>
		/// Runs when Lua assigns MyXLua.luaenv. The new value sits in stack slot 1 and replaces the
		/// static field; the callback returns no values.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_luaenv(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Assets.Scripts.com.game.module.Hotfix.MyXLua.luaenv = (XLua.LuaEnv)translator.GetObject(L, 1, typeof(XLua.LuaEnv));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
    }
}
