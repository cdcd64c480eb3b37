/*
 * Convoy elf data on top of player data: id, rob count and robbers, a lazily cached convoy row,
 * and an HP setter that notifies convoy views for the local player's elf.
 */
using System.Collections.Generic;
using com.game.data;
using System.Xml.Serialization;
using XLua;
using com.game.manager;
using com.game.module.test;
using com.game.module.Convoy;
using com.game.module.main;

namespace com.game.vo
{
	// 精灵数据
	internal class ElfVo : PlayerVo
	{
		private ConvoyVo convoyVo;

		public uint ElfId;

		public byte RobbedTimes;

		public List<ulong> robRoles = new List<ulong>();

		public ConvoyVo ConvoyVo
		{
			[DoNotGen]
			get
			{
				// Reloads the row when none is cached or ElfId has changed since the last lookup.
				if (this.convoyVo == null || this.ElfId != this.convoyVo.id)
				{
					this.convoyVo = BaseDataMgr.instance.GetDataById<ConvoyVo>(this.ElfId, 0U);
				}
				return this.convoyVo;
			}
		}

		public override ulong CurHp
		{
			[DoNotGen]
			get
			{
				return base.CurHp;
			}
			set
			{
				if (this.Id == MeVo.instance.Id) 
				{
					// Saves the old HP before it is overwritten; the hit effect shows only on a
					// drop in a wild or wild-boss map.
					Singleton<ConvoyMode>.Instance.MyElfLastHp = base.CurHp;
					if (base.CurHp > value && (MapParser.Instance.IsWildBoss || MapParser.Instance.IsWildMap)) 
					{
						Singleton<MainView>.Instance.ShowBeAttackEffect();
					}
				}
				base.CurHp = value;
				if (this.Id == MeVo.instance.Id)
				{
					Singleton<ConvoyMode>.Instance.DataUpdate(6);
				}
				base.DataUpdate(BaseRoleVo.DATA_HP_UPDATE);
			}
		}
	}
}
