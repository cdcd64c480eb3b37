using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The first team to clear a team copy: the copy, when, and its members.
	/// </summary>
	public class TeamDungeonFirstKillerMsg_49_11 : BaseProto
	{
		public uint mapId;
		public uint unixtime;
		public List<PFirstKiller> killerList = new List<PFirstKiller>();

		public static int getCode()
		{
			return 12555;
		}

		public void read(MemoryStream msdata)
		{
			mapId = proto_util.readUInt(msdata);
			unixtime = proto_util.readUInt(msdata);
			PFirstKiller.readLoop(msdata, killerList);
		}
	}
}
