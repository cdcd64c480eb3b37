/*
 * Holds one monster's data on the client: monsterId picks a SysMonsterVo table row, which
 * MonsterVO caches and reloads when the id changes, and that row gives the fallback level and the
 * skill list.
 */
using com.game.data;
using com.game.manager;

namespace com.game.vo
{
	/// <summary>
	/// 怪物数据
	/// </summary>
	public class MonsterVo : BaseRoleVo
	{
		public uint monsterId;

		public int CurSheldDef;

		public bool SheldLock;

		public bool NoAi;

		public bool isRobot;

		public bool isProtectTaskNpc;

		/// <summary>
		/// 帮派怪所属帮派, 0 为普通怪
		/// </summary>
		public uint guildId;

		private SysMonsterVo _monsterVO;

		public SysMonsterVo MonsterVO
		{
			get
			{
				// Reloads whenever the cached row's id differs from monsterId, so a changed
				// monsterId takes effect on the next read.
				if (_monsterVO == null || _monsterVO.id != (int)monsterId)
				{
					_monsterVO = BaseDataMgr.instance.GetDataById<SysMonsterVo>(monsterId);
				}
				return _monsterVO;
			}
		}

		/// <summary>
		/// Level sent by the server, or the table level when none was sent.
		/// </summary>
		public int RealLevel
		{
			get
			{
				return Level > 0 ? Level : MonsterVO.lvl;
			}
		}

		public static uint long2int(ulong id)
		{
			return (uint)id;
		}

		public bool isMyGuildMonster(MeVo me)
		{
			// A guildId of 0 never matches, even when me.guildId is also 0.
			return guildId != 0 && guildId == me.guildId;
		}

		public bool isNoUseSkill()
		{
			return NoAi || string.IsNullOrEmpty(MonsterVO.skill_ids) || MonsterVO.skill_ids == "[]";
		}

		public void CreatSpecialBuffEffect(int effectId)
		{
			if (Controller != null)
			{
				Controller.SetBuffEffect(effectId, true, true);
			}
		}
	}
}
