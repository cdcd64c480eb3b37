/*
 * A maid's role data with its master. SysMaidvo caches the config row for maidId and reloads it
 * whenever maidId no longer matches the cached row's id.
 */
using com.elrinia.bases.display.character;
using com.game.data;
using com.game.manager;

namespace com.game.vo
{
	/// <summary>
	/// 侍从数据
	/// </summary>
	public class MaidVo : BaseRoleVo
	{
		public int maidId;

		public PlayerDisplay MasterDisplay;

		public PlayerVo MasterVo;

		private SysMaidSystemVo _sysMaidvo;

		public SysMaidSystemVo SysMaidvo
		{
			get
			{
				if (_sysMaidvo == null || _sysMaidvo.id != (uint)maidId)
				{
					_sysMaidvo = BaseDataMgr.instance.GetDataById<SysMaidSystemVo>((uint)maidId);
				}
				return _sysMaidvo;
			}
		}
	}
}
