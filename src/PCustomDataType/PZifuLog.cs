using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// One rune fight log line: its type (1/2 a failed fight), when, who attacked and the goods robbed. Wire order: type, time, attackInfo, robbedReward.
/// </summary>
[Serializable]
public class PZifuLog : BaseProto
{
	public byte type;
	public uint time;
	public PZifuAttack attackInfo = new PZifuAttack();
	public List<PGoodsSimple> robbedReward = new List<PGoodsSimple>();

	public void read(MemoryStream msdata)
	{
		type = proto_util.readUByte(msdata);
		time = proto_util.readUInt(msdata);
		attackInfo.read(msdata);
		PGoodsSimple.readLoop(msdata, robbedReward);
	}

	public static void readLoop(MemoryStream msdata, List<PZifuLog> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PZifuLog child = new PZifuLog();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
