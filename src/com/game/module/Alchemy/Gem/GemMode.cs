/*
 * Answers yes/no questions about a gem item by loading its SysItemVo record by goods id and
 * testing its type, value and goods_price fields.
 */
using Com.Game.Module.Manager;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;

namespace com.game.module.Alchemy.Gem
{
	internal class GemMode : BaseMode<GemMode>
	{
		public const byte UPDATE_CUT = 1;

		public GemMode()
		{
		}

		public bool canCut(PCustomDataType.PGoods goods)
		{
			return this.canCut(BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId));
		}

		public bool canCut(SysItemVo itemVo)
		{
			// The null check runs first, and byte.Parse on value runs only once type is 3, so
			// other item types are rejected without parsing.
			return itemVo != null && itemVo.type == 3 && byte.Parse(itemVo.value) >= 7 && itemVo.goods_price < 4;
		}

		public bool IsPerfect(PCustomDataType.PGoods goods)
		{
			SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId);
			return dataById.goods_price == 4;
		}

		public bool IsPerfect(uint goodsId)
		{
			return BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId).goods_price == 4;
		}
	}
}
