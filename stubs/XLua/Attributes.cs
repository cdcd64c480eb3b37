// Stand-in for xLua's runtime: the attributes the game marks its classes with. Plain markers; nothing
// reads them (no code generation or IL patching happens here).
using System;

namespace XLua
{
	public enum HotfixFlag
	{
		Stateless = 0,
	}

	public enum GenFlag
	{
		No = 0,
	}

	public class HotfixAttribute : Attribute
	{
		public HotfixAttribute(HotfixFlag flag = HotfixFlag.Stateless)
		{
		}
	}

	public class GenHotfixAttribute : Attribute
	{
	}

	public class XLuaHotfixAttribute : Attribute
	{
	}

	public class LuaCallCSharpAttribute : Attribute
	{
		public LuaCallCSharpAttribute(GenFlag flag = GenFlag.No)
		{
		}
	}

	public class CSharpCallLuaAttribute : Attribute
	{
	}

	public class BlackListAttribute : Attribute
	{
	}

	public class DoNotGenAttribute : Attribute
	{
	}

	public class MonoPInvokeCallbackAttribute : Attribute
	{
		public MonoPInvokeCallbackAttribute(Type type)
		{
		}
	}
}
