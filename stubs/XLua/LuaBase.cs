// Stand-in for xLua's runtime: LuaBase and its kinds (LuaTable, LuaFunction, DelegateBridgeBase), C#
// handles on Lua values kept in the registry of a LuaEnv.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using KeraLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
	public abstract class LuaBase : IDisposable
	{
		protected bool disposed;
		protected int luaReference;
		protected LuaEnv luaEnv;

		protected LuaBase()
		{
		}

		public LuaBase(int reference, LuaEnv luaenv)
		{
			luaReference = reference;
			luaEnv = luaenv;
		}

		~LuaBase()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Here every release, even from an explicit Dispose, is only queued through
		/// LuaEnv.ReleaseRef and freed at the next LuaEnv.Tick. xLua frees the reference at once
		/// when disposeManagedResources is true and queues it only from the finalizer.
		/// </summary>
		public virtual void Dispose(bool disposeManagedResources)
		{
			if (!disposed)
			{
				if (luaEnv != null && luaReference != 0)
				{
					luaEnv.ReleaseRef(luaReference);
				}
				disposed = true;
			}
		}

		internal void push(IntPtr L)
		{
			LuaAPI.lua_getref(L, luaReference);
		}
	}

	public class LuaTable : LuaBase
	{
		public LuaTable(int reference, LuaEnv luaenv) : base(reference, luaenv)
		{
		}

		public T Get<T>(string key)
		{
			T value;
			Get(key, out value);
			return value;
		}

		public TValue Get<TKey, TValue>(TKey key)
		{
			TValue value;
			Get(key, out value);
			return value;
		}

		public void Get<TKey, TValue>(TKey key, out TValue value)
		{
			lock (luaEnv.luaEnvLock)
			{
				IntPtr L = luaEnv.rawL;
				int oldTop = LuaAPI.lua_gettop(L);
				push(L);
				luaEnv.translator.PushAny(L, key);
				LuaAPI.S(L).GetTable(-2);
				luaEnv.translator.Get(L, -1, out value);
				LuaAPI.lua_settop(L, oldTop);
			}
		}

		public void Set<TKey, TValue>(TKey key, TValue value)
		{
			lock (luaEnv.luaEnvLock)
			{
				IntPtr L = luaEnv.rawL;
				int oldTop = LuaAPI.lua_gettop(L);
				push(L);
				luaEnv.translator.PushAny(L, key);
				luaEnv.translator.PushAny(L, value);
				LuaAPI.S(L).SetTable(-3);
				LuaAPI.lua_settop(L, oldTop);
			}
		}

		public override string ToString()
		{
			return "table :" + luaReference;
		}
	}

	public class LuaFunction : LuaBase
	{
		public LuaFunction(int reference, LuaEnv luaenv) : base(reference, luaenv)
		{
		}

		public object[] Call(params object[] args)
		{
			return luaEnv.CallRef(luaReference, args, null);
		}

		public override string ToString()
		{
			return "function :" + luaReference;
		}
	}

	// A C# delegate on a Lua function. The generated DelegateBridge adds one method per delegate shape
	// (__Gen_Delegate_ImpN); a delegate type whose shape it lacks calls Invoke.
	public class DelegateBridgeBase : LuaBase
	{
		protected int errorFuncRef;

		public DelegateBridgeBase()
		{
		}

		public DelegateBridgeBase(int reference, LuaEnv luaenv) : base(reference, luaenv)
		{
			errorFuncRef = luaenv.errorFuncRef;
		}

		internal void Bind(int reference, LuaEnv luaenv)
		{
			luaReference = reference;
			luaEnv = luaenv;
			errorFuncRef = luaenv.errorFuncRef;
		}

		internal object[] Invoke(object[] args, Type[] resultTypes)
		{
			return luaEnv.CallRef(luaReference, args, resultTypes);
		}

		// A call made one typed parameter at a time (InvokeSessionStart, InParam…, Invoke, InvokeSessionEnd).
		private List<object> sessionArgs;

		public void InvokeSessionStart()
		{
			sessionArgs = new List<object>();
		}

		public void InParam<T>(T p)
		{
			sessionArgs.Add(p);
		}

		/// <summary>
		/// This stub ignores nRet, asks Lua for no results and drops whatever the function returns.
		/// xLua keeps nRet results on the stack for the session's OutParam and
		/// InvokeSessionEndWithResult calls.
		/// </summary>
		public void Invoke(int nRet)
		{
			luaEnv.CallRef(luaReference, sessionArgs.ToArray(), new Type[0]);
		}

		public void InvokeSessionEnd()
		{
			sessionArgs = null;
		}

		// Lua gives a function's results first, then its out/ref parameters in order.
		internal Delegate CreateDelegate(Type delegateType)
		{
			MethodInfo invoke = delegateType.GetMethod("Invoke");
			ParameterInfo[] ps = invoke.GetParameters();
			foreach (MethodInfo method in GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			{
				if (method.Name.StartsWith("__Gen_Delegate_Imp") && method.ReturnType == invoke.ReturnType && SameParameters(method.GetParameters(), ps))
				{
					return Delegate.CreateDelegate(delegateType, this, method);
				}
			}
			ParameterExpression[] parameters = new ParameterExpression[ps.Length];
			List<Expression> args = new List<Expression>();
			List<ParameterExpression> outs = new List<ParameterExpression>();
			List<Type> resultTypes = new List<Type>();
			if (invoke.ReturnType != typeof(void))
			{
				resultTypes.Add(invoke.ReturnType);
			}
			for (int i = 0; i < ps.Length; i++)
			{
				parameters[i] = Expression.Parameter(ps[i].ParameterType, ps[i].Name);
				if (!ps[i].IsOut)
				{
					args.Add(Expression.Convert(parameters[i], typeof(object)));
				}
				if (ps[i].ParameterType.IsByRef)
				{
					outs.Add(parameters[i]);
					resultTypes.Add(parameters[i].Type);
				}
			}
			ParameterExpression results = Expression.Variable(typeof(object[]), "results");
			List<Expression> body = new List<Expression>();
			body.Add(Expression.Assign(results, Expression.Call(Expression.Constant(this), typeof(DelegateBridgeBase).GetMethod("Invoke", BindingFlags.NonPublic | BindingFlags.Instance),
				Expression.NewArrayInit(typeof(object), args), Expression.Constant(resultTypes.ToArray()))));
			int first = invoke.ReturnType == typeof(void) ? 0 : 1;
			for (int i = 0; i < outs.Count; i++)
			{
				body.Add(Expression.Assign(outs[i], Expression.Convert(Expression.ArrayIndex(results, Expression.Constant(first + i)), outs[i].Type)));
			}
			if (first == 1)
			{
				body.Add(Expression.Convert(Expression.ArrayIndex(results, Expression.Constant(0)), invoke.ReturnType));
			}
			return Expression.Lambda(delegateType, Expression.Block(invoke.ReturnType, new[] { results }, body), parameters).Compile();
		}

		static bool SameParameters(ParameterInfo[] a, ParameterInfo[] b)
		{
			if (a.Length != b.Length)
			{
				return false;
			}
			for (int i = 0; i < a.Length; i++)
			{
				if (a[i].ParameterType != b[i].ParameterType || a[i].IsOut != b[i].IsOut)
				{
					return false;
				}
			}
			return true;
		}
	}
}
