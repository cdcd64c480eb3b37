// Stand-in for xLua's runtime: LuaEnv, one native Lua 5.4 state (through KeraLua) with the game's custom
// loaders for require, the C# function guard, the class tables of the generated wraps, and Tick.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using KeraLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
	public class LuaException : Exception
	{
		public LuaException(string message) : base(message)
		{
		}
	}

	public class LuaEnv : IDisposable
	{
		public delegate byte[] CustomLoader(ref string filepath);

		// Helpers kept in the registry: ERR marks a C# function's error for its guard (see LuaAPI.luaL_error).
		const string initChunk = @"
local ERR = {}
local select, error, rawget, rawset, setmetatable, tostring = select, error, rawget, rawset, setmetatable, tostring
local function check(...)
	if select('#', ...) > 0 and (...) == ERR then error((select(2, ...)), 0) end
	return ...
end
local function guard(f)
	return function(...) return check(f(...)) end
end
local function errfunc(e)
	return debug.traceback(tostring(e), 2)
end
CS = CS or {}
local function endclass(path, cls, meta, getters, setters)
	meta.__index = function(t, k) local g = getters[k] if g then return g() end end
	meta.__newindex = function(t, k, v) local s = setters[k] if s then s(v) else rawset(t, k, v) end end
	setmetatable(cls, meta)
	local t, last = CS, nil
	for name in path:gmatch('[^%.]+') do
		if last then
			local n = rawget(t, last)
			if n == nil then n = {} rawset(t, last, n) end
			t = n
		end
		last = name
	end
	rawset(t, last, cls)
end
local function addsearcher(s)
	table.insert(package.searchers, 2, s)
end
return ERR, guard, errfunc, endclass, addsearcher
";

		public IntPtr rawL;
		public ObjectTranslator translator;
		public readonly object luaEnvLock = new object();
		internal int errorFuncRef;
		internal int endClassRef;
		int errRef;
		int guardRef;
		KeraLua.Lua state;
		LuaTable _G;
		List<CustomLoader> customLoaders = new List<CustomLoader>();
		Dictionary<LuaDLL.lua_CSFunction, KeraLua.LuaFunction> nativeFunctions = new Dictionary<LuaDLL.lua_CSFunction, KeraLua.LuaFunction>();
		ConcurrentQueue<int> refQueue = new ConcurrentQueue<int>();

		public LuaEnv()
		{
			lock (luaEnvLock)
			{
				state = new KeraLua.Lua();
				rawL = state.Handle;
				translator = new ObjectTranslator(this, rawL);
				ObjectTranslatorPool.Instance.Add(rawL, translator);
				if (state.LoadString(initChunk, "@xlua_init") != LuaStatus.OK || state.PCall(0, 5, 0) != LuaStatus.OK)
				{
					throw new LuaException(state.ToString(-1, false));
				}
				int addSearcherRef = state.Ref(LuaRegistry.Index);
				endClassRef = state.Ref(LuaRegistry.Index);
				errorFuncRef = state.Ref(LuaRegistry.Index);
				guardRef = state.Ref(LuaRegistry.Index);
				errRef = state.Ref(LuaRegistry.Index);
				translator.Init(rawL);
				LuaAPI.lua_getref(rawL, addSearcherRef);
				PushCSFunction(rawL, LoadFromCustomLoaders);
				state.Call(1, 0);
				state.PushGlobalTable();
				_G = new LuaTable(state.Ref(LuaRegistry.Index), this);
				RegisterGeneratedWraps();
			}
		}

		public LuaTable Global
		{
			get { return _G; }
		}

		public void AddLoader(CustomLoader loader)
		{
			customLoaders.Add(loader);
		}

		public object[] DoString(string chunk, string chunkName = "chunk", LuaTable env = null)
		{
			return DoString(Encoding.UTF8.GetBytes(chunk), chunkName, env);
		}

		public object[] DoString(byte[] chunk, string chunkName = "chunk", LuaTable env = null)
		{
			lock (luaEnvLock)
			{
				int oldTop = LuaAPI.lua_gettop(rawL);
				int errFunc = LuaAPI.load_error_func(rawL, errorFuncRef);
				if (state.LoadBuffer(chunk, chunkName) != LuaStatus.OK)
				{
					ThrowExceptionFromError(oldTop);
				}
				if (env != null)
				{
					translator.Push(rawL, env);
					state.SetUpValue(-2, 1);
				}
				if (state.PCall(0, -1, errFunc) != LuaStatus.OK)
				{
					ThrowExceptionFromError(oldTop);
				}
				object[] ret = PopResults(errFunc, null);
				LuaAPI.lua_settop(rawL, oldTop);
				return ret;
			}
		}

		public LuaTable NewTable()
		{
			lock (luaEnvLock)
			{
				state.NewTable();
				return new LuaTable(state.Ref(LuaRegistry.Index), this);
			}
		}

		// Releases the references that C# let go of, and runs a step of Lua's garbage collector.
		public void Tick()
		{
			lock (luaEnvLock)
			{
				int reference;
				while (refQueue.TryDequeue(out reference))
				{
					state.Unref(LuaRegistry.Index, reference);
				}
				state.GarbageCollector(LuaGC.Step, 0);
			}
		}

		public void ThrowExceptionFromError(int oldTop)
		{
			object err = translator.GetObject(rawL, -1, typeof(object));
			LuaAPI.lua_settop(rawL, oldTop);
			Exception ex = err as Exception;
			if (ex != null)
			{
				throw ex;
			}
			throw new LuaException(err == null ? "Unknown Lua Error" : err.ToString());
		}

		/// <summary>
		/// This stub just closes the state. xLua's Dispose throws InvalidOperationException while
		/// C# delegates on Lua functions are still alive, and leaves the state open in that case.
		/// </summary>
		public void Dispose()
		{
			lock (luaEnvLock)
			{
				if (state == null)
				{
					return;
				}
				ObjectTranslatorPool.Instance.Remove(rawL);
				state.Close();
				state = null;
				rawL = IntPtr.Zero;
			}
		}

		internal void ReleaseRef(int reference)
		{
			refQueue.Enqueue(reference);
		}

		// Calls the function kept under reference with args; resultTypes null takes every result as object.
		internal object[] CallRef(int reference, object[] args, Type[] resultTypes)
		{
			lock (luaEnvLock)
			{
				int oldTop = LuaAPI.lua_gettop(rawL);
				int errFunc = LuaAPI.load_error_func(rawL, errorFuncRef);
				LuaAPI.lua_getref(rawL, reference);
				foreach (object arg in args)
				{
					translator.PushAny(rawL, arg);
				}
				if (LuaAPI.lua_pcall(rawL, args.Length, resultTypes == null ? -1 : resultTypes.Length, errFunc) != 0)
				{
					ThrowExceptionFromError(oldTop);
				}
				object[] ret = PopResults(errFunc, resultTypes);
				LuaAPI.lua_settop(rawL, oldTop);
				return ret;
			}
		}

		object[] PopResults(int errFunc, Type[] resultTypes)
		{
			int count = LuaAPI.lua_gettop(rawL) - errFunc;
			if (resultTypes == null && count == 0)
			{
				return null;
			}
			object[] ret = new object[count];
			for (int i = 0; i < count; i++)
			{
				Type type = resultTypes == null ? typeof(object) : resultTypes[i];
				ret[i] = ObjectTranslator.ValueOrDefault(translator.GetObject(rawL, errFunc + 1 + i, type), type);
			}
			return ret;
		}

		internal void PushCSFunction(IntPtr L, LuaDLL.lua_CSFunction function)
		{
			KeraLua.LuaFunction native;
			if (!nativeFunctions.TryGetValue(function, out native))
			{
				native = l =>
				{
					try
					{
						return function(l);
					}
					catch (Exception e)
					{
						return ReturnError(l, "c# exception:" + e);
					}
				};
				nativeFunctions[function] = native;
			}
			KeraLua.Lua s = LuaAPI.S(L);
			s.RawGetInteger(LuaRegistry.Index, guardRef);
			s.PushCFunction(native);
			s.Call(1, 1);
		}

		internal int ReturnError(IntPtr L, string message)
		{
			KeraLua.Lua s = LuaAPI.S(L);
			s.RawGetInteger(LuaRegistry.Index, errRef);
			s.PushString(message);
			return 2;
		}

		// package.searchers entry: asks each custom loader for the module, as require does with files.
		int LoadFromCustomLoaders(IntPtr L)
		{
			KeraLua.Lua s = LuaAPI.S(L);
			string name = LuaAPI.lua_tostring(L, 1);
			foreach (CustomLoader loader in customLoaders)
			{
				string filepath = name;
				byte[] bytes = loader(ref filepath);
				if (bytes != null)
				{
					if (s.LoadBuffer(bytes, "@" + filepath) != LuaStatus.OK)
					{
						return LuaAPI.luaL_error(L, "error loading module " + name + " from CustomLoader, " + s.ToString(-1, false));
					}
					s.PushString(filepath);
					return 2;
				}
			}
			s.PushString("\n\tno such file '" + name + "' in CustomLoaders!");
			return 1;
		}

		// The generated wraps (XLua.CSObjectWrap.*Wrap) put their classes under CS in this state.
		void RegisterGeneratedWraps()
		{
			string runtime = typeof(LuaEnv).Assembly.GetName().Name;
			// Every wrap found is registered at once, while the LuaEnv is constructed. xLua
			// instead loads a class's wrap the first time Lua reaches that class under CS.
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (assembly != typeof(LuaEnv).Assembly && Array.TrueForAll(assembly.GetReferencedAssemblies(), a => a.Name != runtime))
				{
					continue;
				}
				foreach (Type type in assembly.GetTypes())
				{
					MethodInfo register = type.Namespace == "XLua.CSObjectWrap" ? type.GetMethod("__Register", BindingFlags.Public | BindingFlags.Static) : null;
					if (register != null)
					{
						register.Invoke(null, new object[] { rawL });
					}
				}
			}
		}
	}
}
