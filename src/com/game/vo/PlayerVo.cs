/*
 * Player-level role data on top of BaseRoleVo: identity, guild, love and follow state, skills and
 * pets. The constructor makes LingBaoGroupMode.groupNum empty pet groups. Pets are kept one per
 * Id, with this player set as their master. UpdateTitleInfo pushes titleList to the player's
 * display on the map.
 */
using System.Collections.Generic;
using com.elrinia.bases.display.character;
using com.game.data;
using com.game.manager;
using com.game.module.fight.arpg;
using PCustomDataType;

namespace com.game.vo
{
	/// <summary>
	/// 玩家数据 (自己、其他玩家、机器人、镜像)
	/// </summary>
	public class PlayerVo : BaseRoleVo
	{
		public byte sex;
		public uint vip;
		public uint guildId;
		public string guildName;
		public byte guildPosition;
		public byte fightCamp;
		public ushort stageLevel;
		public uint medalID;
		public byte FameTitleId;
		public byte AchieveLvl;
		public List<uint> titleList = new List<uint>();
		public uint curHateId;
		/// <summary>
		/// Separate from BaseRoleVo.FightPoint, which setAttrByPBase fills.
		/// </summary>
		public ulong fightPoint;

		public ulong loveId;
		public string loveName;
		public LoveState loveState;
		public bool IsFollowLove;
		public ulong followMasterId;
		public float followEndTime;

		public bool isRobot;
		public bool isMachine;

		public PWorkFightSpirit FightSpirit;
		public GuardVo guardVO;
		public MaidVo maidVo;
		public ShouHuVo shouHuVO;
		public CacheDamageVo CacheDamageVo;

		/// <summary>
		/// 外观展示用 (王者之战雕像)
		/// </summary>
		public byte Job { get { return job; } set { job = value; } }
		public byte Sex { get { return sex; } set { sex = value; } }
		public uint mTypeID;
		public uint[] EquipIconNew;

		public List<uint> skills = new List<uint>();
		public List<uint> equipSkillList = new List<uint>();
		public List<uint> refineSkills = new List<uint>();

		public List<TrumpVo> lingBaoList = new List<TrumpVo>();
		public Dictionary<ulong, TrumpVo> battleTrumpDic = new Dictionary<ulong, TrumpVo>();
		public List<List<TrumpVo>> groupTrumpList = new List<List<TrumpVo>>();
		public int currTrumpGroup;

		public PlayerVo()
		{
			for (int i = 0; i < LingBaoGroupMode.groupNum; i++)
			{
				// Every group list exists from construction, so a group index below groupNum never
				// meets null.
				groupTrumpList.Add(new List<TrumpVo>());
			}
		}

		/// <summary>
		/// 精灵: the elf's id when this figure is a convoy elf, 0 for players
		/// </summary>
		public uint fairy
		{
			get
			{
				ElfVo elf = this as ElfVo;
				// Only an ElfVo has an elf id; any other player gives 0.
				return elf == null ? 0 : elf.ElfId;
			}
		}

		public uint GamiID
		{
			get { return GamiId; }
		}

		public SysRoleBaseInfoVo SysRoleBaseInfo
		{
			get { return BaseDataMgr.instance.GetSysRoleBaseInfo(job); }
		}

		public void SetSkillList(List<uint> list)
		{
			skills.Clear();
			skills.AddRange(list);
		}

		public void AddLingBaoVO(TrumpVo vo)
		{
			// Replaces any pet with the same Id, so the list holds one entry per Id.
			lingBaoList.RemoveAll(t => t.Id == vo.Id);
			lingBaoList.Add(vo);
			// the pet's owner: its name over the pet, which side it stands on in a rune fight
			vo.MasterVo = this;
		}

		public TrumpVo GetLingBaoVO(uint id)
		{
			return lingBaoList.Find(t => (uint)t.Id == id);
		}

		public void ClearLingBaoList()
		{
			lingBaoList.Clear();
		}

		public bool HasLegendPet()
		{
			return lingBaoList.Count > 0;
		}

		public bool IsFollow()
		{
			return followMasterId != 0;
		}

		/// <summary>
		/// 满血时不吃血
		/// </summary>
		public bool isNouseHp()
		{
			// Hp is the full value from AllAtts, so this is true at or above full health.
			return CurHp >= Hp;
		}

		public bool isNouseMp()
		{
			return CurMp >= Mp;
		}

		public uint GetCurHateID()
		{
			return curHateId;
		}

		/// <summary>
		/// 称号变化后刷新头顶称号
		/// </summary>
		public void UpdateTitleInfo(bool hide)
		{
			// The display is looked up by the id as a string; a player not on the map is skipped.
			PlayerDisplay display = AppMap.Instance.GetPlayer(Id.ToString());
			if (display == null)
			{
				return;
			}
			display.SetTitleId(titleList);
			// hide can only hide the title; false leaves its visibility as it was.
			if (hide)
			{
				display.SetTitleVisible(false);
			}
		}
	}
}
