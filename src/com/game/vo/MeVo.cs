/*
 * The own character's data, kept as the single static MeVo.instance, adding account, currency and
 * social fields to PlayerVo. DataUpdate calls the base handler and then raises DataUpdated, so
 * both the delegate field and the event subscribers hear every code. Helpers read currency by shop
 * money type and report the love state.
 */
using System;
using System.Collections.Generic;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using com.game.consts;
using com.game.data;
using com.game.Public.Message;
using PCustomDataType;
using UnityEngine;

namespace com.game.vo
{
	/// <summary>
	/// 自己的角色数据; 数据变化通过 DataUpdated 通知界面
	/// </summary>
	public class MeVo : PlayerVo
	{
		/// <summary>
		/// Created when the type loads; BaseRoleVo.IsMeditation compares roles against this
		/// reference.
		/// </summary>
		public static MeVo instance = new MeVo();

		public const int DataHpMpUpdate = 1;
		public const int DataMyPetHpUpdate = 2;
		public const int DataMyPetSummon = 3;
		public const int DataLoveStatusUpdata = 4;

		public event MeDataUpateHandler DataUpdated;

		public string accountName;
		public uint serverId;
		public uint servId;
		public uint regTime;
		public bool showWelcome;

		public uint gold;
		public uint diamond;
		public uint bindingDiamond;
		public uint magicCrystal;
		public uint consumeDiam;
		public uint livenessCoin;
		public uint arenaCoin;
		public uint ctdCoin;
		public uint expedition;
		public uint DiamNeedForVigour;

		public ulong exp;
		public ulong expFull;
		public uint refinePoint;

		public byte EquipSet;
		public byte monWave;
		public int pkMode = 1;
		public uint Evil;
		public SysRedCostVo RedCostVo;
		public int NowAddition;
		public int Collect;
		public byte MarryTitleId;
		public bool loveOnline;
		public PlayerDisplay FollowLove;
		public bool TeamFollowState;
		public bool IsStoryAwake;
		public string custom_icon;
		public uint qqZoneId;
		public Vector3 PointPos;

		public List<PFightSpirit> FightAwakeList = new List<PFightSpirit>();

		/// <summary>
		/// 变身卡: 模型加载完后再套用 buff 造型
		/// </summary>
		public Action<BaseDisplay> BuffList;

		public string DiamondStr
		{
			get { return diamond.ToString(); }
		}

		public string BindingDiamondStr
		{
			get { return bindingDiamond.ToString(); }
		}

		public string DiamStr
		{
			get { return (diamond + bindingDiamond).ToString(); }
		}

		public bool IsSingleDog
		{
			get { return loveState == LoveState.SingleDog; }
		}

		public bool IsLover
		{
			get { return loveState == LoveState.Love; }
		}

		public bool IsMarry
		{
			get { return loveState == LoveState.Married; }
		}

		public override void DataUpdate(int code)
		{
			// The base call comes first, so DataUpdatedHandler runs before the DataUpdated event.
			base.DataUpdate(code);
			if (DataUpdated != null)
			{
				DataUpdated(this, code);
			}
		}

		/// <summary>
		/// Diam_Bind_First: 先用绑钻, 不够再用钻石, 所以是两者之和
		/// </summary>
		public uint GetMoneyByType(StoreShopConst.MoneyType type)
		{
			switch (type)
			{
				case StoreShopConst.MoneyType.Gold:
					return gold;
				case StoreShopConst.MoneyType.Diamond:
					return diamond;
				case StoreShopConst.MoneyType.Diam_Bind:
					return bindingDiamond;
				case StoreShopConst.MoneyType.Diam_Bind_First:
					return bindingDiamond + diamond;
			}
			// Any money type not listed above gives 0.
			return 0;
		}

		/// <summary>
		/// 组队跟随中; showTips 时提示玩家
		/// </summary>
		public bool CheckTeamFollowState(bool showTips = false)
		{
			// The tip is shown only when asked for and following; the state is returned either
			// way.
			if (TeamFollowState && showTips)
			{
				MessageManager.Show(LanguageManager.GetWord("MeVo_100"));
			}
			return TeamFollowState;
		}

		public void SetTitleActive(bool visible)
		{
			// Does nothing while the map has no own display.
			if (AppMap.Instance.me != null)
			{
				AppMap.Instance.me.SetTitleVisible(visible);
			}
		}
	}
}
