using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A summoned boss of the day: when it is born (bornHour:bornMin), its state, the bet on it and the
/// boss that came, the reward text and state, and the entries left. Wire order: id, bornHour, bornMin,
/// bossState, bornBoss, betRate, betBoss, rewardInfo, rewardState, restEnterTimes.
/// </summary>
[Serializable]
public class PRandomBoss : BaseProto
{
	public ushort id;
	public byte bornHour;
	public byte bornMin;
	public byte bossState;
	public uint bornBoss;
	public byte betRate;
	public List<uint> betBoss = new List<uint>();
	public string rewardInfo;
	public byte rewardState;
	public byte restEnterTimes;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUShort(msdata);
		bornHour = proto_util.readUByte(msdata);
		bornMin = proto_util.readUByte(msdata);
		bossState = proto_util.readUByte(msdata);
		bornBoss = proto_util.readUInt(msdata);
		betRate = proto_util.readUByte(msdata);
		proto_util.readLoopUInt(msdata, betBoss);
		rewardInfo = proto_util.readString(msdata);
		rewardState = proto_util.readUByte(msdata);
		restEnterTimes = proto_util.readUByte(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PRandomBoss> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PRandomBoss child = new PRandomBoss();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
