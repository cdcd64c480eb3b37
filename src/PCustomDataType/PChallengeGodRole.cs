using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// The defender of a challenge-god floor: the server it comes from and its robot snapshot. Wire order: serverId, robot.
/// </summary>
[Serializable]
public class PChallengeGodRole : BaseProto
{
	public uint serverId;
	public PRobot robot = new PRobot();

	public void read(MemoryStream msdata)
	{
		serverId = proto_util.readUInt(msdata);
		robot.read(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PChallengeGodRole> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PChallengeGodRole child = new PChallengeGodRole();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
