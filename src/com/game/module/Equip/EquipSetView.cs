using com.game.module.test;

namespace Com.Game.Module.Equip
{
	/// <summary>
	/// The equipment set screen: while it is open, equipment put on goes to the set it shows.
	/// </summary>
	public class EquipSetView : BaseView<EquipSetView>
	{
		public byte curEquipSet = 1;
	}
}
