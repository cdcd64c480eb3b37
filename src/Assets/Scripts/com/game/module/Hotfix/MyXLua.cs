/*
 * Connects the game's C# side to an xLua Lua VM, held in one static LuaEnv. StartXLua must run
 * first: it creates the VM, installs a script loader, runs LuaMain, then reads the
 * garbage-collection tick interval from Lua. C#-to-Lua calls look up functions on the Lua global
 * table GlobalFun and keep the delegates in static fields after first use. Methods marked
 * LuaCallCSharp give Lua access to views, proto decoding, data tables, vector math, generic
 * collections and model listeners. Tick paces luaenv.Tick by that interval, and Coroutine_Runner
 * lets Lua wait on Unity coroutines.
 */
namespace Assets.Scripts.com.game.module.Hotfix
{

using Assets.Scripts.com.game.module.test;
using global::com.game.manager;
using global::com.game.module.test;
using Proto;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using XLua;

    public static class MyXLua
    {
        private static VoidDelegate1 ClearAllMode;
        /// <summary>
        /// Each delegate field stays null until its wrapper first looks it up in GlobalFun. Every
        /// later call reuses the cached delegate, and nothing here resets these fields, so the Lua
        /// function found on first use stays bound.
        /// </summary>
        private static BaseViewInit BaseViewInitFun;
        private static VoidDelegate2 BaseViewHandleAfterOpenView;
        private static VoidDelegate2 BaseViewHandleBeforeCloseView;
        private static VoidDelegate2 BaseViewRegisterUpdateHandler;
        private static VoidDelegate2 BaseViewCancelUpdateHandler;
        private static VoidDelegate2 BaseLuaViewDestroyFun;
        private static GetViewVariables BaseLuaViewGetVariablesFun;
        private static VoidDelegate3 HandleProptoMsgFun;
        private static VoidDelegate4 destoryInstance;
        /// <summary>
        /// Backing field for the GlobalFun property, cached on first access.
        /// </summary>
        private static LuaTable globalFun;
        public const bool IS_OPEND = true;
        /// <summary>
        /// Created at most once by InitLuaEnv; every wrapper below assumes it already exists.
        /// </summary>
        public static LuaEnv luaenv;

        public static void StartXLua()
        {
            Debug.Log("启动Lua...");
            // The order matters: the VM must exist before the loader is added, and
            // GetLuaCollectInterval reads through GlobalFun, which is found in the Lua globals, so
            // it runs only after LuaMain has been executed.
            InitLuaEnv();
            LoadLuaFile();
            // Stored for Tick; a value of 0 makes Tick call luaenv.Tick on every call.
            colletInterval = GetLuaCollectInterval();
            Debug.Log("获取Lua Tick 时间：" + colletInterval + "秒");
        }

        public static void ClearAllLuaMode()
        {
            // Unlike the view wrappers, this lookup is repeated on every call rather than cached.
            VoidDelegate1 func = GlobalFun.Get<VoidDelegate1>("ClearAllMode");
            func();
        }

        public static float GetLuaCollectInterval()
        {
            Delegate1 func = GlobalFun.Get<Delegate1>("GetLuaCollectInterval");
            return func();
        }

        private static void LoadLuaFile()
        {
            float startTime = Time.realtimeSinceStartup;
            Debug.Log("加载LuaMain...");
            // The loader is registered before the require so that LuaMain and every module it
            // requires are resolved through CustomLoader.
            luaenv.AddLoader(new LuaEnv.CustomLoader(CustomLoader));
            // "chunk" is passed as the chunk name for this snippet, and no environment table is
            // supplied.
            luaenv.DoString("require 'LuaMain'", "chunk", null);
            Debug.Log("LuaMain 加载完毕 耗时：" + (Time.realtimeSinceStartup - startTime) + " s");
        }

        public static void BaseLuaViewInit(string viewName, GameObject go)
        {
            if (BaseViewInitFun == null)
            {
                BaseViewInitFun = GlobalFun.Get<BaseViewInit>("BaseViewInit");
            }
            BaseViewInitFun(viewName, go);
        }

        public static LuaTable GlobalFun
        {
            get
            {
                // Needs luaenv to be created already; once found, the table reference is kept for
                // the rest of the run.
                if (globalFun == null)
                {
                    globalFun = luaenv.Global.Get<LuaTable>("GlobalFun");
                }
                return globalFun;
            }
        }

        public static void BaseLuaViewHandleAfterOpenView(string viewName)
        {
            if (BaseViewHandleAfterOpenView == null)
            {
                BaseViewHandleAfterOpenView = GlobalFun.Get<VoidDelegate2>("BaseViewHandleAfterOpenView");
            }
            BaseViewHandleAfterOpenView(viewName);
        }

        public static void BaseLuaViewHandleBeforeCloseView(string viewName)
        {
            if (BaseViewHandleBeforeCloseView == null)
            {
                BaseViewHandleBeforeCloseView = GlobalFun.Get<VoidDelegate2>("BaseViewHandleBeforeCloseView");
            }
            BaseViewHandleBeforeCloseView(viewName);
        }

        public static void BaseLuaViewRegisterUpdateHandler(string viewName)
        {
            if (BaseViewRegisterUpdateHandler == null)
            {
                BaseViewRegisterUpdateHandler = GlobalFun.Get<VoidDelegate2>("BaseViewRegisterUpdateHandler");
            }
            BaseViewRegisterUpdateHandler(viewName);
        }

        public static void BaseLuaViewDestroy(string viewName)
        {
            if (BaseLuaViewDestroyFun == null)
            {
                BaseLuaViewDestroyFun = GlobalFun.Get<VoidDelegate2>("BaseLuaViewDestroy");
            }
            BaseLuaViewDestroyFun(viewName);
        }

        public static void BaseLuaViewCancelUpdateHandler(string viewName)
        {
            if (BaseViewCancelUpdateHandler == null)
            {
                BaseViewCancelUpdateHandler = GlobalFun.Get<VoidDelegate2>("BaseViewCancelUpdateHandler");
            }
            BaseViewCancelUpdateHandler(viewName);
        }

        [LuaCallCSharp(GenFlag.No)]
        public static void CloseViewByLua(string viewName)
        {
            // Lets Lua scripts close a view by name through BaseLuaView.
            global::com.game.module.test.BaseLuaView.CloseByLua(viewName);
        }

        [LuaCallCSharp(GenFlag.No)]
        public static void OpenViewByLua(string viewName)
        {
            // Lets Lua scripts open a view by name through BaseLuaView.
            global::com.game.module.test.BaseLuaView.OpenByLua(viewName);
        }

        private static void InitLuaEnv()
        {
            // Repeated calls keep the existing environment.
            if (luaenv == null)
            {
                luaenv = new LuaEnv();
            }
        }

        public static void Tick()
        {
            // Does nothing until StartXLua has created the VM.
            if (luaenv != null)
            {
                if (colletInterval == 0f)
                {
                    luaenv.Tick();
                }
                else if ((Time.time - collectTime) > colletInterval)
                {
                    luaenv.Tick();
                    collectTime = Time.time;
                }
            }
        }

        [LuaCallCSharp(GenFlag.No)]
        public static bool ViewIsOpened(string viewName)
        {
            return global::com.game.module.test.BaseLuaView.CheckIsOpened(viewName);
        }

        [LuaCallCSharp(GenFlag.No)]
        public static void ReadForPType(BaseProto proto, MemoryStream msData, string typeStr, int fromIndex, int end = -1)
        {
            // Decodes a run of fields from msData in descriptor order, so the stream must be
            // positioned at the field for descriptor fromIndex.
            Describe[] d = DataUtil.GetPTypeDesc(typeStr);
            int len = end;
            // end is exclusive, and -1 means "to the last descriptor". Example: with 5
            // descriptors, fromIndex 2 and end -1, indices 2, 3 and 4 are read in order and each
            // is stored under its descriptor name.
            if (end == -1)
            {
                len = d.Length;
            }
            for (int i = fromIndex; i < len; i++)
            {
                Describe dd = d[i];
                proto.SetExData(dd.name, DataUtil.ReadObject(dd.type, msData));
            }
        }

        [LuaCallCSharp(GenFlag.No)]
        public static void ReadForProto(BaseProto proto, MemoryStream msData, string name, string typeStr)
        {
            // The int type code is cast to DataType before a single value is read and stored under
            // name.
            int type = DataUtil.GetDataType(typeStr);
            proto.SetExData(name, DataUtil.ReadObject((DataType)type, msData));
        }

        public static void BaseLuaViewGetVariables(string viewname, out string url, out int layerType, out int viewType, out bool isDestory, out bool isShowMoney, out int panelId)
        {
            if (BaseLuaViewGetVariablesFun == null)
            {
                BaseLuaViewGetVariablesFun = GlobalFun.Get<GetViewVariables>("BaseLuaViewGetVariables");
            }
            // The Lua function supplies every out value; xLua maps them from the Lua function's
            // return values.
            BaseLuaViewGetVariablesFun(viewname, out url, out layerType, out viewType, out isDestory, out isShowMoney, out panelId);
        }

        public static void HandleProptoMsg(string cmd, LuaTable msg)
        {
            if (HandleProptoMsgFun == null)
            {
                HandleProptoMsgFun = GlobalFun.Get<VoidDelegate3>("HandleProptoMsg");
            }
            HandleProptoMsgFun(cmd, msg);
        }

        [LuaCallCSharp(GenFlag.No)]
        public static object Command(object a, object b, string operate)
        {
            // Gives Lua operator support for Unity value types. Any pairing or operator not
            // matched below returns null.
            object result = null;
            if ((a is Vector3) && (b is Vector3))
            {
                if (operate == "+")
                {
                    result = ((Vector3)a) + ((Vector3)b);
                }
                else if (operate == "-")
                {
                    result = ((Vector3)a) - ((Vector3)b);
                }
            }
            else if ((a is Vector3) && ((b is float) || (b is int)))
            {
                if (operate == "*")
                {
                    result = ((Vector3)a) * Convert.ToSingle(b);
                }
                else if (operate == "/")
                {
                    result = ((Vector3)a) / Convert.ToSingle(b);
                }
            }
            else if ((a is Matrix4x4) && (b is Vector3))
            {
                if (operate == "*")
                {
                    // The implicit Vector3-to-Vector4 conversion sets w to 0, so the matrix's
                    // translation column does not affect the result, and the result is a Vector4,
                    // not a Vector3.
                    result = ((Matrix4x4)a) * ((Vector4)((Vector3)b));
                }
            }
            else if ((a is Matrix4x4) && (b is Matrix4x4) && (operate == "*"))
            {
                result = ((Matrix4x4)a) * ((Matrix4x4)b);
            }
            return result;
        }

        [LuaCallCSharp(GenFlag.No)]
        public static object GetDataListByType(string type)
        {
            return BaseDataMgr.instance.GetDataListByType(type);
        }

        [LuaCallCSharp(GenFlag.No)]
        public static object GetDataById(uint id, string type)
        {
            // BaseDataMgr takes the type first and the id second, the reverse of this method's
            // parameters.
            return BaseDataMgr.instance.GetDataById(type, id);
        }

        [LuaCallCSharp(GenFlag.No)]
        public static bool IsDestroyed(this UnityEngine.Object o)
        {
            // UnityEngine.Object overloads ==, so this returns true both for a null reference and
            // for an object that has been destroyed but is still referenced.
            return o == null;
        }

        [LuaCallCSharp(GenFlag.No)]
        public static Array CreateArrayInstance(Type itemType, int itemCount)
        {
            // Gives Lua a typed one-dimensional array; a negative itemCount makes
            // Array.CreateInstance throw.
            return Array.CreateInstance(itemType, itemCount);
        }

        [LuaCallCSharp(GenFlag.No)]
        public static IList CreateListInstance(Type itemType)
        {
            // Builds List<itemType> through reflection and calls its parameterless constructor, so
            // Lua can create a typed list from a Type it holds at runtime.
            Type listType = typeof(List<>);
            Type constructedListType = listType.MakeGenericType(new Type[]
            {
                itemType
            });
            var constructor = constructedListType.GetConstructor(new Type[] { });
            return (IList)constructor.Invoke(new object[] { });
        }

        [LuaCallCSharp(GenFlag.No)]
        public static IDictionary CreateDictionaryInstance(Type keyType, Type valueType)
        {
            // Same approach as CreateListInstance, producing Dictionary<keyType, valueType> with
            // no initial entries.
            Type listType = typeof(Dictionary<,>);
            Type constructedListType = listType.MakeGenericType(new Type[]
            {
                keyType,
                valueType
            });
            var constructor = constructedListType.GetConstructor(new Type[] { });
            return (IDictionary)constructor.Invoke(new object[] { });
        }

        public static void GetLuaProtoDescribe(out Dictionary<int, Dictionary<string, List<List<string>>>> mod, out Dictionary<string, List<string>> pType)
        {
            // Looked up fresh on each call; the Lua function returns the module description and
            // fills pType through the out parameter.
            GetProtoDescribe func = GlobalFun.Get<GetProtoDescribe>("GetProtoDescribe");
            mod = func(out pType);
        }

        [LuaCallCSharp(GenFlag.No)]
        public static int GetPlatform()
        {
            return 2;
        }

        /// <summary>
        /// Shared zero-length result returned whenever no script source is found.
        /// </summary>
        private static byte[] emptyBytes = new byte[0];
        private static byte[] CustomLoader(ref string filename)
        {
            // Module names map to paths by replacing dots with slashes. Example: "ui.main" becomes
            // "LuaScripts/ui/main", tried first as persistentDataPath/LuaScripts/ui/main.bytes,
            // then as .lua in the same folder, and finally as a Resources asset.
            filename = "LuaScripts/" + filename.Replace('.', '/');
            var filepath = AssetManager.persistentDataPath + '/' + filename + ".bytes";
            if (!File.Exists(filepath))
            {
                filepath = AssetManager.persistentDataPath + '/' + filename + ".lua";
                if (!File.Exists(filepath))
                {
                    // Resources.Load takes a path without extension, so the rewritten module path
                    // is used directly.
                    var asset = (TextAsset)Resources.Load(filename);
                    if (asset != null)
                    {
                        var bytes = asset.bytes;
                        // The bytes are taken before the asset is unloaded, so the returned array
                        // remains usable.
                        Resources.UnloadAsset(asset);
                        return bytes;
                    }
                    Debug.LogWarning("Resources加载lua文件失败:" + filename);
                    return emptyBytes;
                }
            }

            // The ref parameter is overwritten with the full path of the file that was found, so
            // the caller sees that path rather than the module name.
            filename = filepath;
            if (!File.Exists(filename))
            {
                Debug.LogWarning("加载lua文件失败:" + filename);
                return emptyBytes;
            }
            return File.ReadAllBytes(filename);
        }

        [LuaCallCSharp(GenFlag.No)]
        public static void SendMessage(string cmd, object obj)
        {
            // Forwards Lua's outgoing messages to the BaseLuaControl singleton.
            global::com.game.module.test.Singleton<global::com.game.module.test.BaseLuaControl>.Instance.SendMessage(cmd, obj);
        }

        [LuaCallCSharp(GenFlag.No)]
        public static int ReadStringLen(string str)
        {
            // Null and empty both give 0; otherwise the count is in UTF-16 chars, not bytes.
            if (string.IsNullOrEmpty(str))
            {
                return 0;
            }
            return str.Length;
        }

        [LuaCallCSharp(GenFlag.No)]
        public static object GetValueFromLuaTable(LuaTable tbl, string key)
        {
            // Reads a string-keyed entry as a boxed object, so Lua-side values reach C# without a
            // fixed type.
            return tbl.Get<string, object>(key);
        }

        [LuaCallCSharp(GenFlag.No)]
        public static DataUpateHandler AddModelListener(IMode mode, DataUpateHandler handler)
        {
            mode.AddListener(handler);
            // Returns the same delegate instance, so Lua can keep it and later pass that exact
            // instance to RemoveModelListener.
            return handler;
        }
  
        [LuaCallCSharp(GenFlag.No)]
        public static DataUpateHandlerWithParam AddModelListenerWithParam(IMode mode, DataUpateHandlerWithParam handler)
        {
            // Returns the registered instance for the same reason as AddModelListener, for use
            // with RemoveModelListenerWithParam.
            mode.AddListenerWithParam(handler);
            return handler;
        }

        [LuaCallCSharp(GenFlag.No)]
        public static void RemoveModelListener(IMode mode, DataUpateHandler handler)
        {
            mode.RemoveListener(handler); 
        }
 
        [LuaCallCSharp(GenFlag.No)]
        public static void RemoveModelListenerWithParam(IMode mode, DataUpateHandlerWithParam handler)
        {
            mode.RemoveListenerWithParam(handler);
        }

        /// <summary>
        /// Time.time of the last interval-based luaenv.Tick; starts at 0, so the first tick comes
        /// once Time.time passes the interval.
        /// </summary>
        private static float collectTime = 0f;
        private static float colletInterval = 0f;

        [LuaCallCSharp(GenFlag.No)]
        public class Coroutine_Runner : MonoBehaviour
        {
            /// <summary>
            /// Starts the wait on this component, so it runs only while the runner's GameObject is
            /// active.
            /// </summary>
            public void YieldAndCallback(object to_yield, Action callback)
            {
                StartCoroutine(CoBody(to_yield, callback));
            }

            IEnumerator CoBody(object to_yield, Action callback)
            {
                // A nested IEnumerator is started as its own coroutine and waited on to
                // completion. Other values, such as a YieldInstruction or null, are yielded once,
                // and the callback runs afterwards in both cases.
                if (to_yield is IEnumerator)
                {
                    yield return StartCoroutine((IEnumerator)to_yield);
                }
                else
                {
                    yield return to_yield;
                }
                callback();
            }
        }
        private static Coroutine_Runner coroutine_runner = null;
        public static Coroutine_Runner InitCoroutine()
        {
            // The runner is created once; DontDestroyOnLoad keeps its GameObject, and so running
            // coroutines, alive across scene loads.
            if (MyXLua.coroutine_runner == null)
            {
                var go = TaskManager.CreateCoroutineGameObject();
                GameObject.DontDestroyOnLoad(go);
                coroutine_runner = go.AddComponent<Coroutine_Runner>();
            }
            return coroutine_runner;
        }

        /// <summary>
        /// The CSharpCallLua delegates below are the shapes xLua converts Lua functions into when
        /// GlobalFun entries are read as delegates.
        /// </summary>
        [CSharpCallLua]
        public delegate void VoidDelegate1();

        [CSharpCallLua]
        public delegate void VoidDelegate(GameObject go);
        [CSharpCallLua]
        public delegate void VoidDelegate2(string viewname);

        [CSharpCallLua]
        public delegate float Delegate1();

        [CSharpCallLua]
        public delegate void BaseViewInit(string viewname, GameObject go);

        /// <summary>
        /// A Lua function bound to this delegate supplies the six out values in order.
        /// </summary>
        [CSharpCallLua]
        public delegate void GetViewVariables(string viewname, out string url, out int layerType, out int viewType, out bool isDestory, out bool isShowMoney, out int panelId);

        /// <summary>
        /// The return value carries the module description, and pType is filled as an extra out
        /// value.
        /// </summary>
        [CSharpCallLua]
        public delegate Dictionary<int, Dictionary<string, List<List<string>>>> GetProtoDescribe(out Dictionary<string, List<string>> pType);

        [CSharpCallLua]
        public delegate void VoidDelegate3(string cmd, LuaTable msg);

        [CSharpCallLua]
        public delegate void VoidDelegate4(Type data);

        [CSharpCallLua]
        public delegate void VoidDelegate5(global::com.elrinia.bases.display.BaseDisplay obj);

        [CSharpCallLua]
        public delegate void VoidDelegate6(GameObject go, bool val);
    }
}
