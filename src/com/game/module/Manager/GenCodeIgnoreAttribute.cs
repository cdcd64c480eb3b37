using System;

namespace Com.Game.Module.Manager
{
	/// <summary>
	/// Marks a member the code generators (Lua glue) must leave out.
	/// </summary>
	public class GenCodeIgnoreAttribute : Attribute
	{
	}
}
