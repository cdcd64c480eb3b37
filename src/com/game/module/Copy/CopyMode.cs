using System.Collections.Generic;
using System.IO;
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Map;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Proto;

namespace Com.Game.Module.Copy
{
	/// <summary>
	/// The copies outside the main line: the tabs of the material, challenge and team copy screens
	/// (their SysGuideLimitVo rows), what to open again once a copy is left, the copy's star boxes,
	/// its rewards as configured, and the requests to leave a copy or start its next wave.
	/// </summary>
	public class CopyMode : BaseMode<CopyMode>
	{
		/// <summary>
		/// The panel ids of the team copy screen's tabs, and the love copy's map (LoveMap).
		/// </summary>
		public enum PanalID
		{
			TeamCopy = 62,
			LoveMap = 43000,
			Gold = 137,
			Love = 206,
			RefinePalace = 321,
			GoldPalace = 323,
			TeamGuaJi = 332
		}

		public readonly int UPDATE_ALLSTARS_REWARD = 1;
		public readonly int UPDATE_LOVE_COPY_FLAG = 2;
		public readonly int UPDATE_LOVE_STATE = 3;
		public readonly int UPDATE_MONSTER_MODEL_IN_HOOK_SHOW = 4;
		public readonly int UPDATE_MONSTER_MODEL_IN_HOOK_CLOSE = 5;

		/// <summary>
		/// The tabs of the material copy screen (strengthen, mount, relic, wing, trump, fight awake,
		/// maid), of the challenge screen (tower, guard) and of the team copy screen, in toggle order.
		/// </summary>
		private static readonly int[] materialIds = { 53, 320, 326, 322, 318, 319, 324 };
		private static readonly int[] challengeIds = { OpenLevelLimitManager.OPEN_CHALLENGE_TOWER, OpenLevelLimitManager.OPEN_CHALLENGE_MONSTERCOME };
		private static readonly int[] subTeamIds = { (int)PanalID.Love, (int)PanalID.TeamCopy, (int)PanalID.Gold, (int)PanalID.TeamGuaJi, (int)PanalID.RefinePalace, (int)PanalID.GoldPalace };

		private List<SysGuideLimitVo> materialCopyList;
		private List<SysGuideLimitVo> challengeCopyList;
		private List<SysGuideLimitVo> subTeamCopyList;

		/// <summary>
		/// The panel to open again when the copy is left, and whether to.
		/// </summary>
		public int LastPanalID;
		public bool isOpenViewAfterCopy;
		public object LastPanalParam;

		/// <summary>
		/// The level above which the five refine reward opens its guide.
		/// </summary>
		public int OpenPanelLevel;

		public uint NowTeamToMap;
		public bool isChangeMap = true;
		public bool IsRunOpenCopy;
		public bool isShowGuardHhhd;
		public bool loveCopyState;
		public uint RewardGroupid;

		public List<SysGuideLimitVo> MaterialCopyList
		{
			get
			{
				if (materialCopyList == null)
				{
					materialCopyList = GetGuideLimits(materialIds);
				}
				return materialCopyList;
			}
		}

		public List<SysGuideLimitVo> ChallengeCopyList
		{
			get
			{
				if (challengeCopyList == null)
				{
					challengeCopyList = GetGuideLimits(challengeIds);
				}
				return challengeCopyList;
			}
		}

		public List<SysGuideLimitVo> SubTeamCopyList
		{
			get
			{
				if (subTeamCopyList == null)
				{
					subTeamCopyList = GetGuideLimits(subTeamIds);
				}
				return subTeamCopyList;
			}
		}

		private static List<SysGuideLimitVo> GetGuideLimits(int[] ids)
		{
			List<SysGuideLimitVo> list = new List<SysGuideLimitVo>();
			foreach (int id in ids)
			{
				list.Add(BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)id));
			}
			return list;
		}

		public bool IsOpenMaterialCopy(bool isShowTips)
		{
			return OpenLevelLimitManager.CheckOpenState(materialIds[0], isShowTips);
		}

		public bool IsOpenChallengeCopy(bool isShowTips)
		{
			return OpenLevelLimitManager.CheckOpenState(challengeIds[0], isShowTips);
		}

		public bool IsOpenTeamCopy(bool isShowTips)
		{
			return OpenLevelLimitManager.CheckOpenState((int)PanalID.TeamCopy, isShowTips);
		}

		/// <summary>
		/// Remembers the panel to open once the copy is left (CopyControl opens it on the leave reply).
		/// </summary>
		public void SetAfterExitCopyOpenPanel(int panelId, object param = null)
		{
			LastPanalID = panelId;
			LastPanalParam = param;
			isOpenViewAfterCopy = true;
		}

		/// <summary>
		/// Asks to leave the copy (the server answers 8_4 and moves the player). Every caller passes
		/// the defaults; the request carries none of them.
		/// </summary>
		public void ApplyQuitCopy(bool isShowTips = false, uint mapId = 0, int x = 0, int y = 0)
		{
			AppNet.gameNet.send(Module_8.write_8_4());
		}

		/// <summary>
		/// Asks for the result of the copy just ended (the server answers 8_5).
		/// </summary>
		public void RequestResult(int type)
		{
			AppNet.gameNet.send(Module_8.write_8_5((byte)type));
		}

		/// <summary>
		/// Asks the server for the next wave of monsters (8_44).
		/// </summary>
		public void StartCopyMonsterBorn()
		{
			AppNet.gameNet.send(Module_8.write_8_44());
		}

		public void ApplyGetAllstarsReward(uint groupId, byte phase)
		{
			AppNet.gameNet.send(Module_8.write_8_26(groupId, phase));
		}

		/// <summary>
		/// A chapter's star box was taken (8_26): the chapter view refreshes its boxes.
		/// </summary>
		public void UpdateAllstarsReward(uint groupId)
		{
			RewardGroupid = groupId;
			DataUpdate(UPDATE_ALLSTARS_REWARD);
		}

		public void UpdateLoveCopyFlag(byte isPass)
		{
			loveCopyState = isPass == 1;
			DataUpdate(UPDATE_LOVE_COPY_FLAG);
		}

		/// <summary>
		/// The copy screen was opened: its red dots are worked out again.
		/// </summary>
		public void isShowTipsEvent()
		{
			ShowTips = Singleton<CopyPointMode>.Instance.ShowTips || isShowGuardHhhd;
		}

		public static bool isCopyMap(SysMapVo vo)
		{
			return vo != null && vo.type == (int)EnumMapType.COMMON_COPY;
		}

		/// <summary>
		/// The first pass reward of a copy as id, count pairs (first_goods of its reward row), at
		/// most max goods.
		/// </summary>
		public static int[] GetFirstGoodsRewards(uint mapId, int max)
		{
			SysDungeonRewardVo vo = BaseDataMgr.instance.GetSysDungeonReward(mapId);
			if (vo == null)
			{
				return new int[0];
			}
			int[] goods = StringUtils.GetStringToInt(vo.first_goods);
			if (goods.Length > max * 2)
			{
				System.Array.Resize(ref goods, max * 2);
			}
			return goods;
		}

		/// <summary>
		/// The goods a copy may drop for the player's job (goods_reward3 of its reward row), at most max.
		/// </summary>
		public static uint[] GetGoodsRewards(uint mapId, int max)
		{
			SysDungeonRewardVo vo = BaseDataMgr.instance.GetSysDungeonReward(mapId);
			return vo == null ? new uint[0] : GetJobGoods(vo.goods_reward3, max);
		}

		public uint[] GetGoodsRewards2(uint[][][] goodsReward, int max)
		{
			return GetJobGoods(goodsReward, max);
		}

		/// <summary>
		/// The goods ids of the player's job's row ([job][i] = {id, count}), at most max.
		/// </summary>
		private static uint[] GetJobGoods(uint[][][] goodsReward, int max)
		{
			List<uint> list = new List<uint>();
			int jobIndex = MeVo.instance.job - 1;
			if (goodsReward != null && jobIndex >= 0 && jobIndex < goodsReward.Length)
			{
				foreach (uint[] goods in goodsReward[jobIndex])
				{
					if (list.Count >= max)
					{
						break;
					}
					list.Add(goods[0]);
				}
			}
			return list.ToArray();
		}

		/// <summary>
		/// The copies that drop a goods, at most max, of one map subtype (0 any).
		/// </summary>
		public static int[] GetGoodsCopySource(uint goodsId, int max, int subType)
		{
			List<int> list = new List<int>();
			foreach (SysDungeonRewardVo vo in BaseDataMgr.instance.GetDataListByType<SysDungeonRewardVo>())
			{
				if (list.Count >= max)
				{
					break;
				}
				SysMapVo mapVo = BaseDataMgr.instance.GetMapVo((uint)vo.map_id);
				if (mapVo == null || (subType != 0 && mapVo.subtype != subType))
				{
					continue;
				}
				if (System.Array.IndexOf(GetJobGoods(vo.goods_reward3, int.MaxValue), goodsId) >= 0)
				{
					list.Add(vo.map_id);
				}
			}
			return list.ToArray();
		}
	}
}
