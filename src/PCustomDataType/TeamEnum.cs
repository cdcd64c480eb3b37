namespace PCustomDataType
{
	/// <summary>
	/// Places in a team (PTeamMember.pos): 1 the leader.
	/// </summary>
	public enum TeamEnum
	{
		EPosDirector = 1
	}
}
