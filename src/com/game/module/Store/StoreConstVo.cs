/*
 * Plain data holders for store goods, limited goods, gold goods and refresh costs, plus a comparer
 * that orders SysVipMallVo entries by ascending queue value. StoreConstVo itself declares no
 * members.
 */
using System;
using System.Collections.Generic;
using com.game.data;

namespace com.game.module.Store
{
	public class StoreConstVo
	{
	}

	public class SelectedGoods
	{
		public uint id;
		public uint num;
		public ushort type;
		public ushort subType;
	}

	public class LimitGoods
	{
		public uint id;
		public uint sum;
		public byte pos;
		public uint price;
		public uint count;
	}

    public class GoldGoods
    {
        public uint id;
        public uint remain;
    }

    public class ICMallVo:IComparer<SysVipMallVo>
    {
        public int Compare(SysVipMallVo x,SysVipMallVo y)
        {
            return x.queue.CompareTo(y.queue);
        }
    }

    public class RefreshVo
    {
        public byte moneyType;
        public uint money;
        public ushort num;
    }
}
