namespace com.game.consts
{
	/// <summary>
	/// Which upgrade EquipmentUpAlert compares: strengthening, or any other.
	/// </summary>
	public enum EquipmentUpType
	{
		Strengthen = 0,
	}
}
