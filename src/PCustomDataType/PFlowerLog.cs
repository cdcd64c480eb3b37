using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A flower sent to or by the player: the other role, kind, count and when.
/// Wire order: player, type, num, presentTime.
/// </summary>
[Serializable]
public class PFlowerLog : BaseProto
{
	public PFlowerRole player;
	public byte type;
	public uint num;
	public uint presentTime;

	public void read(MemoryStream msdata)
	{
		player = new PFlowerRole();
		player.read(msdata);
		type = proto_util.readUByte(msdata);
		num = proto_util.readUInt(msdata);
		presentTime = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PFlowerLog> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PFlowerLog child = new PFlowerLog();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
