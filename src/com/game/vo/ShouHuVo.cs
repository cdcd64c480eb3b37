/*
 * Holds a role value object that caches its equipment config record, reloading it from the base
 * data manager whenever the cached record's id no longer matches shouHuID.
 */
namespace com.game.vo
{
	public class ShouHuVo : BaseRoleVo
	{
		public int shouHuID;
		private com.game.data.SysEquipVo _equipVo;

		public com.game.data.SysEquipVo equipVo
		{
			get
			{
				if (this._equipVo == null || this._equipVo.id != this.shouHuID)
				{
					this._equipVo = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysEquipVo>((uint)this.shouHuID);
				}
				return this._equipVo;
			}
			set
			{
				this._equipVo = value;
			}
		}

		public com.elrinia.bases.display.character.PlayerDisplay MasterDisplay;
	}
}
