using System.Collections.Generic;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
	/// <summary>
	/// Gems set into the equipment slots: their attributes, the total gem level of a slot and the
	/// bonus ratio the gem targets (SysGemTarget) give for it, the bag gems that fit an item, and
	/// the red dot for a slot that has a free unlocked socket and a fitting gem in the bag.
	/// </summary>
	public class RuneMode : BaseMode<RuneMode>
	{
		public const int CHECK_RED_TIPS_GEM = 8;//红点检测
		public readonly int UPDATE_RED_TIPS = CHECK_RED_TIPS_GEM;//红点更新
		public readonly int UPDATE_GEM = 1;//宝石镶嵌/升级/卸下

		/// <summary>
		/// The player level that opens each of the five sockets.
		/// </summary>
		public static int[] slotUnLockLvl = { 1, 20, 40, 60, 80 };

		public bool isShowGem = false;
		private bool _showTips;
		private bool _needReCheckTips = true;

		public bool NeedReCheckTips
		{
			get { return _needReCheckTips; }
			set { _needReCheckTips = value; }
		}

		/// <summary>
		/// Cached until NeedReCheckTips is set again (a bag change of gems sets it).
		/// </summary>
		public override bool ShowTips
		{
			get
			{
				if (NeedReCheckTips)
				{
					_showTips = false;
					foreach (PEquipPos equipPos in Singleton<RoleMode>.Instance.equipPos)
					{
						if (CheckEquiptGemShowTip(equipPos))
						{
							_showTips = true;
							break;
						}
					}
					NeedReCheckTips = false;
				}
				return _showTips;
			}
			set
			{
				_showTips = value;
			}
		}

		public void SetRedTips()
		{
			isShowGem = ShowTips;
			DataUpdate(CHECK_RED_TIPS_GEM);
		}

		/// <summary>
		/// A gem was set, upgraded, taken off or merged: the tips are checked again and the gem
		/// screen rebuilt.
		/// </summary>
		public void runeUpSuccse()
		{
			NeedReCheckTips = true;
			DataUpdate(UPDATE_GEM);
			SetRedTips();
		}

		/// <summary>
		/// True when the slot holds an item, one of its unlocked sockets is empty and the bag has a
		/// gem of the item's gem types.
		/// </summary>
		public bool CheckEquiptGemShowTip(PEquipPos equipPos)
		{
			if (equipPos == null)
			{
				return false;
			}
			PGoods goods = Singleton<RoleMode>.Instance.getEquipByPos(equipPos.pos, MeVo.instance.EquipSet);
			if (goods == null)
			{
				return false;
			}
			SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
			if (vo == null)
			{
				return false;
			}
			for (int i = 0; i < slotUnLockLvl.Length; i++)
			{
				if (slotUnLockLvl[i] > MeVo.instance.Level)
				{
					break;
				}
				if (equipPos.gemList.Count <= i || equipPos.gemList[i] == 0)
				{
					return GetGemListByPart(vo.gem_type).Count > 0;
				}
			}
			return false;
		}

		/// <summary>
		/// Bag gems (item type 3) whose subtype is one of the given gem types.
		/// </summary>
		public List<PGoods> GetGemListByPart(int[] gemTypes)
		{
			List<PGoods> list = new List<PGoods>();
			List<int> types = new List<int>(gemTypes);
			foreach (PGoods goods in Singleton<GoodsMode>.Instance.GetPGoodsByType(GoodsMode.GoodsType.Gem))
			{
				SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId);
				if (itemVo != null && types.Contains(itemVo.subtype))
				{
					list.Add(goods);
				}
			}
			return list;
		}

		/// <summary>
		/// The sum of the levels (SysItemVo.value) of the gems set in the slot.
		/// </summary>
		public int getEquipTotalRuneLv(PEquipPos equipPos)
		{
			int total = 0;
			if (equipPos == null)
			{
				return total;
			}
			foreach (uint gemId in equipPos.gemList)
			{
				SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(gemId);
				if (gemId != 0 && itemVo != null)
				{
					total += int.Parse(itemVo.value);
				}
			}
			return total;
		}

		/// <summary>
		/// The bonus of the highest gem target reached by the total level, as a fraction (attr is in
		/// ten-thousandths); 0 below the first target.
		/// </summary>
		public float getRuneAttrAddRatio(int totalLv)
		{
			uint attr = 0;
			uint reached = 0;
			foreach (SysGemTarget target in BaseDataMgr.instance.GetDataListByType<SysGemTarget>())
			{
				if (target.lvl <= totalLv && target.lvl >= reached)
				{
					reached = target.lvl;
					attr = target.attr;
				}
			}
			return attr / 10000f;
		}

		/// <summary>
		/// The level of the next gem target above the total level, 0 when every target is reached.
		/// </summary>
		public int getRuneNextLvl(int totalLv)
		{
			int next = 0;
			foreach (SysGemTarget target in BaseDataMgr.instance.GetDataListByType<SysGemTarget>())
			{
				if (target.lvl > totalLv && (next == 0 || target.lvl < next))
				{
					next = (int)target.lvl;
				}
			}
			return next;
		}

		/// <summary>
		/// The attributes of the gems set in the slot (attr is "property id,value"), raised by the
		/// slot's gem target ratio.
		/// </summary>
		public Dictionary<PropertyConst, int> getEquiptGemProperDic(PEquipPos equipPos)
		{
			Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
			if (equipPos == null)
			{
				return dic;
			}
			foreach (uint gemId in equipPos.gemList)
			{
				SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(gemId);
				if (gemId == 0 || itemVo == null)
				{
					continue;
				}
				int[] attr = StringUtils.GetArrayStringToInt(itemVo.attr);
				PropertyConst key = (PropertyConst)attr[0];
				if (dic.ContainsKey(key))
				{
					dic[key] += attr[1];
				}
				else
				{
					dic.Add(key, attr[1]);
				}
			}
			float ratio = getRuneAttrAddRatio(getEquipTotalRuneLv(equipPos));
			foreach (PropertyConst key in new List<PropertyConst>(dic.Keys))
			{
				dic[key] = (int)(dic[key] * (1 + ratio));
			}
			return dic;
		}

		/// <summary>
		/// The fighting power of the gems of every slot.
		/// </summary>
		public uint GetAllEquipGemFightPoint()
		{
			Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
			foreach (PEquipPos equipPos in Singleton<RoleMode>.Instance.equipPos)
			{
				foreach (KeyValuePair<PropertyConst, int> item in getEquiptGemProperDic(equipPos))
				{
					if (dic.ContainsKey(item.Key))
					{
						dic[item.Key] += item.Value;
					}
					else
					{
						dic.Add(item.Key, item.Value);
					}
				}
			}
			return GoodsConst.CalcFightPoint(dic, false);
		}
	}
}
