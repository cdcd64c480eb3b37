using com.elrinia.bases.display.character;
using com.game.data;
using com.game.manager;

namespace com.game.vo
{
	/// <summary>
	/// 守护精灵数据
	/// </summary>
	public class GuardVo : BaseRoleVo
	{
		public int guardID;

		public PlayerDisplay MasterDisplay;

		private SysSpiritSystemVo _sysSpiritvo;

		/// <summary>
		/// Loaded from guardID on first read unless set before.
		/// </summary>
		public SysSpiritSystemVo SysSpiritvo
		{
			get
			{
				if (_sysSpiritvo == null || _sysSpiritvo.id != (uint)guardID)
				{
					_sysSpiritvo = BaseDataMgr.instance.GetDataById<SysSpiritSystemVo>((uint)guardID);
				}
				return _sysSpiritvo;
			}
			set
			{
				_sysSpiritvo = value;
			}
		}
	}
}
