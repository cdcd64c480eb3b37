namespace com.game.module.TeamDungeon
{
	/// <summary>
	/// The team task's update codes as the task panel names them.
	/// </summary>
	public class TeamDungeonDataType
	{
		public const int ALL_UPDATE = TeamDungeonModel.UPDATE_TASK_INFO;
		public const int ACTIVE_UPDATE = TeamDungeonModel.UPDATE_MATCH_STATE;
	}
}
