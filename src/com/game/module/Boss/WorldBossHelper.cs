namespace Com.Game.Module.Boss
{
	/// <summary>
	/// The boss maps the death handling tells apart by id: the world boss map (its fight's tips view
	/// revives the player), the crusade room and the demon gate (no fallback failure screen).
	/// </summary>
	public class WorldBossHelper
	{
		public enum MapType : uint
		{
			worldBoss = 97001,
			taofaRoom = 97103,
			demonGate = 97104
		}
	}
}
