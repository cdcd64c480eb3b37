/*
 * Describes a trap role whose config record is looked up by TrapId on first access and then kept.
 */
namespace com.game.vo
{
	public class TrapVo : BaseRoleVo
	{
		private com.game.data.SysTrapVo _sysTrapVo;

		public TrapVo()
		{
			this.NeedControlScript = true;
		}

		public com.game.data.SysTrapVo SysTrapVo
		{
			get
			{
				// Only a null cache triggers the lookup, so a TrapId changed after the first read
				// still returns the earlier record.
				if (this._sysTrapVo == null)
				{
					this._sysTrapVo = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysTrapVo>(this.TrapId);
				}
				return this._sysTrapVo;
			}
		}

		public uint TrapId;
		public float delay;
		public bool NeedControlScript;

		public enum TrapVoIdType
		{
			TYPE_SOLID = 1,
			TYPE_LOCK,
			TYPE_THING,
			TYPE_BUFF,
			TYPE_CANDY,
			TYPE_COLLECTION,
			TYPE_SKYDROPITEM,
			TYPE_RESOURCE_FIGHT,
			TYPE_CRYSTA,
			TYPE_MTASK,
			TYPE_GUILDWAR,
			TYPE_STARWAR,
			TYPE_GUILD_SIEGE
		}
	}
}
