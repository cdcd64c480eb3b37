/*
 * Item data that builds a colored count string for UI.
 */
using XLua;

namespace com.game.vo
{
	[Hotfix]
	public class ItemVo
	{
		public byte itemType = 1;

		public string icon;

		public uint num;

        public string getNumStr(int need)
		{
			string format = "{0}";
			if (need > this.num)
			{
				format = "[ee0001]{0}[-]";
			}
			else
			{
				format = "[FFFFFF]{0}[-]";
			}
			// Red when need exceeds num; type 1 shows only need, others held/need, e.g. num 3,
			// need 5 gives red 3/5.
			if (this.itemType == 1)
			{
				return string.Format(format, need);
			}
			return string.Format(format, this.num + "/" + need);
		}
	}
}
