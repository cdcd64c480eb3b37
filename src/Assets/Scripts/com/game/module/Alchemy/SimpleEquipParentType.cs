namespace Assets.Scripts.com.game.module.Alchemy
{
	/// <summary>
	/// The screen that SimpleEquipList is opened inside.
	/// </summary>
	public enum SimpleEquipParentType
	{
		Alchemy,
		Power,
		ConstellMainView,
	}
}
