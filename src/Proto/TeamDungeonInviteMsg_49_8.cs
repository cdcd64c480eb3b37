using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// An invitation to a team copy: the team, its copy and leader, the channel (1 friends, 2 guild and
	/// near) and the leader's fighting power.
	/// </summary>
	public class TeamDungeonInviteMsg_49_8 : BaseProto
	{
		public uint teamId;
		public uint mapId;
		public ulong leaderId;
		public byte channel;
		public uint myFight;

		public static int getCode()
		{
			return 12552;
		}

		public void read(MemoryStream msdata)
		{
			teamId = proto_util.readUInt(msdata);
			mapId = proto_util.readUInt(msdata);
			leaderId = proto_util.readULong(msdata);
			channel = proto_util.readUByte(msdata);
			myFight = proto_util.readUInt(msdata);
		}
	}
}
