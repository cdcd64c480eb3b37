/*
 * Holds client state for marks (a wakan counter, remainTime and price) and derives values from
 * configuration tables read through BaseDataMgr. State changes go through setWakanValue and the
 * success methods, which raise DataUpdate with UPDATE_WAKAN, UPDATE_ALL or UPDATE_RED so observers
 * can refresh.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using PCustomDataType;

namespace Com.Game.Module.Trump
{
	class TrumpMarkMode : BaseMode<TrumpMarkMode>
	{
		public readonly int UPDATE_ALL = 13;
		public readonly int UPDATE_WAKAN = 18;
		public readonly int UPDATE_RED = 1;

		private uint mGnd;

		public ushort remainTime;
		public ushort price;
		
		public override bool ShowTips
		{
			get { return base.ShowTips; }
			set { base.ShowTips = value; }
		}
		
		public bool isMarkFree
		{
			// A mark is free only when price is zero and the open-state check for 100 also passes.
			get { return this.price == 0 && OpenLevelLimitManager.CheckOpenState(100, false); }
		}

		public uint wakan
		{
			get { return this.mGnd; }
			private set { this.mGnd = value; }
		}

		public void setWakanValue(uint value)
		{
			this.wakan = value;
			this.DataUpdate(this.UPDATE_WAKAN);
		}

		/**召唤印记成功*/
		public void summomMarkSucced(uint id,ushort markId)
		{
			TrumpVo vo = Singleton<TrumpMode>.Instance.GetTrumpById(id);
			vo.setUnEmbedMarks(markId);
			
			// Two notifications are raised in order: UPDATE_ALL first, then UPDATE_RED.
			this.DataUpdate(UPDATE_ALL);
			this.DataUpdate(UPDATE_RED);
		}

		public void markUpSucced()
		{
			this.DataUpdate(UPDATE_ALL);
		}

		/**升级需要魔印*/
		public int getMarkUpNeedWakan(PTrumpMark pMark)
		{
			SysTrumpMarkVo sysVo = BaseDataMgr.instance.GetDataById<SysTrumpMarkVo>(pMark.markId);
			SysTrumpMarkGrowUpVo growUpVo = BaseDataMgr.instance.GetDataById<SysTrumpMarkGrowUpVo>(pMark.lvl);
			// Any quality outside 1 to 4 falls to quality_4, so a quality of 5 costs the same as a
			// quality of 4.
			switch (sysVo.quality)
			{
				case 1:
				{
					return growUpVo.quality_1;
				}
				case 2:
				{
					return growUpVo.quality_2;
				}
				case 3:
				{
					return growUpVo.quality_3;
				}
				case 4:
				{
					return growUpVo.quality_4;
				}
				default:
				{
					return growUpVo.quality_4;
				}
			}
		}

		/** 0，1，2，3 　从等级排序，代表页签
		 * */
		public int getMarkOpenLv(byte holeIndex)
		{
			// The table id is 100 plus holeIndex; holeIndex 0 reads id 100, and holeIndex 3 reads
			// id 103.
			SysGuideLimitVo vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(101u + holeIndex - 1u);
			return vo.lvl;
		}

		/**
		 * 获取印记颜色名称
		 */
		public string getMarkNameWithColor(SysTrumpMarkVo sysMark)
		{
			// The color level is one above the mark's quality, so quality 2 is passed as 3.
			return ColorUtils.GetEquipColor(sysMark.quality + 1, sysMark.name);
		}
	}
}
