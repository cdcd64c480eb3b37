using System;

namespace Com.Game.Module.Manager
{
	/// <summary>
	/// Marks a member that is not exported to Lua.
	/// </summary>
	public class DoNotToLuaAttribute : Attribute
	{
	}
}
