using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A star maze of the activity: its level (the one to enter), name, the players in it, whether the
/// player passed it and the goods it shows. Wire order: lvl, name, curNum, isPass, showReward.
/// </summary>
[Serializable]
public class PStarMazeInfo : BaseProto
{
	public uint lvl;
	public string name;
	public uint curNum;
	public bool isPass;
	public List<uint> showReward = new List<uint>();

	public void read(MemoryStream msdata)
	{
		lvl = proto_util.readUInt(msdata);
		name = proto_util.readString(msdata);
		curNum = proto_util.readUInt(msdata);
		isPass = proto_util.readBool(msdata);
		proto_util.readLoopUInt(msdata, showReward);
	}

	public static void readLoop(MemoryStream msdata, List<PStarMazeInfo> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PStarMazeInfo child = new PStarMazeInfo();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
