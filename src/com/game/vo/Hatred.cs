/*
 * Holds one hatred entry: a type, an id and an amount.
 */
using com.game.module.map;
using XLua;

namespace com.game.vo
{
	[Hotfix]
	public class Hatred
	{
		public int type;

		public ulong id;

		public ulong value;
	}
}
