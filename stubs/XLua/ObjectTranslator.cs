// Stand-in for xLua's runtime: ObjectTranslator (C# values to and from the Lua stack; C# objects travel as
// userdata holding an index into this translator's object registry) and ObjectTranslatorPool.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using KeraLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
	public class ObjectTranslatorPool
	{
		public static ObjectTranslatorPool Instance = new ObjectTranslatorPool();

		Dictionary<IntPtr, ObjectTranslator> translators = new Dictionary<IntPtr, ObjectTranslator>();

		public void Add(IntPtr L, ObjectTranslator translator)
		{
			translators[L] = translator;
		}

		public ObjectTranslator Find(IntPtr L)
		{
			ObjectTranslator translator;
			if (!translators.TryGetValue(L, out translator))
			{
				translators.TryGetValue(LuaAPI.S(L).MainThread.Handle, out translator);
			}
			return translator;
		}

		public void Remove(IntPtr L)
		{
			translators.Remove(L);
		}
	}

	public class ObjectTranslator
	{
		internal LuaEnv luaEnv;
		Dictionary<int, object> objects = new Dictionary<int, object>();
		Dictionary<object, int> reverseMap = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
		Dictionary<IntPtr, Dictionary<Type, Delegate>> delegates = new Dictionary<IntPtr, Dictionary<Type, Delegate>>();
		int lastIndex;
		int cacheRef;
		int metaRef;
		Type bridgeType;

		/// <summary>
		/// This stub ignores L and builds the weak cache table and the shared metatable only when
		/// Init is called, whereas xLua's constructor builds its object cache from L itself.
		/// </summary>
		public ObjectTranslator(LuaEnv luaenv, IntPtr L)
		{
			luaEnv = luaenv;
		}

		internal void Init(IntPtr L)
		{
			KeraLua.Lua s = LuaAPI.S(L);
			s.NewTable();
			s.NewTable();
			s.PushString("v");
			s.SetField(-2, "__mode");
			s.SetMetaTable(-2);
			cacheRef = s.Ref(LuaRegistry.Index);
			// Every userdata gets this one metatable, which has only __gc and __tostring, so
			// indexing a pushed C# object from Lua finds no fields or methods; xLua instead gives
			// each type its own metatable with __index.
			s.NewTable();
			luaEnv.PushCSFunction(L, CollectObject);
			s.SetField(-2, "__gc");
			luaEnv.PushCSFunction(L, ObjectToString);
			s.SetField(-2, "__tostring");
			metaRef = s.Ref(LuaRegistry.Index);
		}

		public void Push(IntPtr L, object o)
		{
			KeraLua.Lua s = LuaAPI.S(L);
			if (o == null)
			{
				s.PushNil();
				return;
			}
			LuaBase luaBase = o as LuaBase;
			if (luaBase != null)
			{
				luaBase.push(L);
				return;
			}
			// Type.GetTypeCode of an enum gives the code of its underlying type, so this stub
			// pushes an enum value as a plain Lua integer, unlike xLua, which pushes enums as
			// userdata.
			switch (Type.GetTypeCode(o.GetType()))
			{
				case TypeCode.Boolean:
					s.PushBoolean((bool)o);
					return;
				case TypeCode.Char:
				case TypeCode.SByte:
				case TypeCode.Byte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
					s.PushInteger(Convert.ToInt64(o));
					return;
				case TypeCode.UInt64:
					LuaAPI.lua_pushuint64(L, (ulong)o);
					return;
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal:
					s.PushNumber(Convert.ToDouble(o));
					return;
				case TypeCode.String:
					s.PushString((string)o);
					return;
			}
			PushObject(s, o);
		}

		public void PushAny(IntPtr L, object o)
		{
			Push(L, o);
		}

		public void PushUnityEngineVector3(IntPtr L, UnityEngine.Vector3 val)
		{
			Push(L, val);
		}

		public void PushUnityEngineColor(IntPtr L, UnityEngine.Color val)
		{
			Push(L, val);
		}

		// A reference object keeps one userdata while Lua holds it, so Lua sees the same value each time.
		void PushObject(KeraLua.Lua s, object o)
		{
			bool cached = !o.GetType().IsValueType;
			int index;
			if (cached && reverseMap.TryGetValue(o, out index))
			{
				s.RawGetInteger(LuaRegistry.Index, cacheRef);
				if (s.RawGetInteger(-1, index) != LuaType.Nil)
				{
					s.Remove(-2);
					return;
				}
				s.Pop(2);
			}
			index = ++lastIndex;
			objects[index] = o;
			if (cached)
			{
				reverseMap[o] = index;
			}
			Marshal.WriteInt32(s.NewUserData(4), index);
			s.RawGetInteger(LuaRegistry.Index, metaRef);
			s.SetMetaTable(-2);
			if (cached)
			{
				s.RawGetInteger(LuaRegistry.Index, cacheRef);
				s.PushCopy(-2);
				s.RawSetInteger(-2, index);
				s.Pop(1);
			}
		}

		int CollectObject(IntPtr L)
		{
			int index = Marshal.ReadInt32(LuaAPI.S(L).ToUserData(1));
			object o;
			if (objects.TryGetValue(index, out o))
			{
				objects.Remove(index);
				int current;
				if (!o.GetType().IsValueType && reverseMap.TryGetValue(o, out current) && current == index)
				{
					reverseMap.Remove(o);
				}
			}
			return 0;
		}

		int ObjectToString(IntPtr L)
		{
			object o = ToObject(LuaAPI.S(L), 1);
			LuaAPI.lua_pushstring(L, o == null ? "null" : o.ToString());
			return 1;
		}

		// The C# object of a userdata made by this translator, or null.
		object ToObject(KeraLua.Lua s, int index)
		{
			if (!s.IsUserData(index) || !s.GetMetaTable(index))
			{
				return null;
			}
			s.RawGetInteger(LuaRegistry.Index, metaRef);
			bool ours = s.RawEqual(-1, -2);
			s.Pop(2);
			object o = null;
			if (ours)
			{
				objects.TryGetValue(Marshal.ReadInt32(s.ToUserData(index)), out o);
			}
			return o;
		}

		public object GetObject(IntPtr L, int index, Type type)
		{
			KeraLua.Lua s = LuaAPI.S(L);
			index = s.AbsIndex(index);
			Type underlying = Nullable.GetUnderlyingType(type) ?? type;
			switch (s.Type(index))
			{
				case LuaType.Boolean:
					return s.ToBoolean(index);
				case LuaType.Number:
					if (type == typeof(object))
					{
						if (s.IsInteger(index))
						{
							long v = s.ToInteger(index);
							return v >= int.MinValue && v <= int.MaxValue ? (object)(int)v : v;
						}
						return s.ToNumber(index);
					}
					if (type == typeof(string))
					{
						return s.ToString(index, false);
					}
					if (underlying.IsEnum)
					{
						return Enum.ToObject(underlying, LuaAPI.lua_toint64(L, index));
					}
					return ToNumber(L, index, underlying);
				case LuaType.String:
					if (type == typeof(byte[]))
					{
						return s.ToBuffer(index, false);
					}
					return s.ToString(index, false);
				case LuaType.Table:
					return TableTo(L, index, type);
				case LuaType.Function:
					if (typeof(Delegate).IsAssignableFrom(type))
					{
						return GetDelegate(L, index, type);
					}
					s.PushCopy(index);
					return new LuaFunction(s.Ref(LuaRegistry.Index), luaEnv);
				case LuaType.UserData:
					object o = ToObject(s, index);
					return o != null && type.IsInstanceOfType(o) ? o : null;
			}
			return null;
		}

		public void Get<T>(IntPtr L, int index, out T v)
		{
			object o = GetObject(L, index, typeof(T));
			v = o == null ? default(T) : (T)o;
		}

		public T GetDelegate<T>(IntPtr L, int index) where T : class
		{
			return GetDelegate(L, index, typeof(T)) as T;
		}

		public bool Assignable<T>(IntPtr L, int index)
		{
			Type type = typeof(T);
			KeraLua.Lua s = LuaAPI.S(L);
			switch (s.Type(index))
			{
				case LuaType.None:
				case LuaType.Nil:
					return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
				case LuaType.UserData:
					return type.IsInstanceOfType(ToObject(s, index));
			}
			return GetObject(L, index, type) != null;
		}

		static object ToNumber(IntPtr L, int index, Type type)
		{
			long l = LuaAPI.lua_toint64(L, index);
			double d = LuaAPI.lua_tonumber(L, index);
			unchecked
			{
				switch (Type.GetTypeCode(type))
				{
					case TypeCode.Char: return (char)l;
					case TypeCode.SByte: return (sbyte)l;
					case TypeCode.Byte: return (byte)l;
					case TypeCode.Int16: return (short)l;
					case TypeCode.UInt16: return (ushort)l;
					case TypeCode.Int32: return (int)l;
					case TypeCode.UInt32: return (uint)l;
					case TypeCode.Int64: return l;
					case TypeCode.UInt64: return (ulong)l;
					case TypeCode.Single: return (float)d;
					case TypeCode.Double: return d;
					case TypeCode.Decimal: return (decimal)d;
				}
			}
			return null;
		}

		// A Lua table as the C# type asked for: LuaTable, an array, a List or a Dictionary.
		object TableTo(IntPtr L, int index, Type type)
		{
			KeraLua.Lua s = LuaAPI.S(L);
			if (type == typeof(object) || type == typeof(LuaTable) || type == typeof(LuaBase))
			{
				s.PushCopy(index);
				return new LuaTable(s.Ref(LuaRegistry.Index), luaEnv);
			}
			Type[] args = type.IsGenericType ? type.GetGenericArguments() : null;
			if (type.IsArray || (args != null && args.Length == 1 && type.IsAssignableFrom(typeof(List<>).MakeGenericType(args))))
			{
				Type itemType = type.IsArray ? type.GetElementType() : args[0];
				IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(itemType));
				int count = s.RawLen(index);
				for (int i = 1; i <= count; i++)
				{
					s.RawGetInteger(index, i);
					list.Add(ValueOrDefault(GetObject(L, -1, itemType), itemType));
					s.Pop(1);
				}
				if (!type.IsArray)
				{
					return list;
				}
				Array array = Array.CreateInstance(itemType, count);
				list.CopyTo(array, 0);
				return array;
			}
			if (args != null && args.Length == 2 && type.IsAssignableFrom(typeof(Dictionary<,>).MakeGenericType(args)))
			{
				IDictionary dict = (IDictionary)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(args));
				s.PushNil();
				while (s.Next(index))
				{
					s.PushCopy(-2);
					object key = GetObject(L, -1, args[0]);
					s.Pop(1);
					if (key != null)
					{
						dict[key] = ValueOrDefault(GetObject(L, -1, args[1]), args[1]);
					}
					s.Pop(1);
				}
				return dict;
			}
			// Any other target type gives null in this stub, unlike xLua, which can also fill a
			// class or struct from the table's fields.
			return null;
		}

		// One delegate per Lua function and delegate type, so a handler added and later removed match.
		Delegate GetDelegate(IntPtr L, int index, Type type)
		{
			KeraLua.Lua s = LuaAPI.S(L);
			if (s.Type(index) == LuaType.UserData)
			{
				object o = ToObject(s, index);
				return type.IsInstanceOfType(o) ? (Delegate)o : null;
			}
			if (!s.IsFunction(index))
			{
				return null;
			}
			IntPtr key = s.ToPointer(index);
			Dictionary<Type, Delegate> byType;
			if (!delegates.TryGetValue(key, out byType))
			{
				byType = new Dictionary<Type, Delegate>();
				delegates[key] = byType;
			}
			Delegate d;
			if (!byType.TryGetValue(type, out d))
			{
				s.PushCopy(index);
				DelegateBridgeBase bridge = (DelegateBridgeBase)Activator.CreateInstance(BridgeType());
				bridge.Bind(s.Ref(LuaRegistry.Index), luaEnv);
				d = bridge.CreateDelegate(type);
				byType[type] = d;
			}
			return d;
		}

		// The generated DelegateBridge of the game's glue when it is loaded, else the plain base.
		Type BridgeType()
		{
			if (bridgeType == null)
			{
				bridgeType = typeof(DelegateBridgeBase);
				foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type t = assembly.GetType("XLua.DelegateBridge");
					if (t != null && t.IsSubclassOf(typeof(DelegateBridgeBase)))
					{
						bridgeType = t;
					}
				}
			}
			return bridgeType;
		}

		internal static object ValueOrDefault(object value, Type type)
		{
			if (value == null && type.IsValueType && type != typeof(void))
			{
				return Activator.CreateInstance(type);
			}
			return value;
		}
	}
}
