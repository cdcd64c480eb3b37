using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The player's team for a team copy: the team, its copy and its members.
	/// </summary>
	public class TeamDungeonTeamInfoMsg_49_5 : BaseProto
	{
		public uint teamId;
		public uint mapId;
		public List<PTeamMember> list = new List<PTeamMember>();

		public static int getCode()
		{
			return 12549;
		}

		public void read(MemoryStream msdata)
		{
			teamId = proto_util.readUInt(msdata);
			mapId = proto_util.readUInt(msdata);
			PTeamMember.readLoop(msdata, list);
		}
	}
}
