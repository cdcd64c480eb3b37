using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// One adventure stage's opponent: stage id, its status (ENAdventureStatus), the reward chest state, and the opponent's name, sex, job, level, guild and team. Wire order: adventureId, status, rewardState, name, sex, job, level, guildName, trumps.
/// </summary>
[Serializable]
public class PAdventureInfo : BaseProto
{
	public uint adventureId;
	public byte status;
	public byte rewardState;
	public string name = string.Empty;
	public byte sex;
	public byte job;
	public ushort level;
	public string guildName = string.Empty;
	public List<PTrumpSetSnapshot> trumps = new List<PTrumpSetSnapshot>();

	public void read(MemoryStream msdata)
	{
		adventureId = proto_util.readUInt(msdata);
		status = proto_util.readUByte(msdata);
		rewardState = proto_util.readUByte(msdata);
		name = proto_util.readString(msdata);
		sex = proto_util.readUByte(msdata);
		job = proto_util.readUByte(msdata);
		level = proto_util.readUShort(msdata);
		guildName = proto_util.readString(msdata);
		PTrumpSetSnapshot.readLoop(msdata, trumps);
	}

	public static void readLoop(MemoryStream msdata, List<PAdventureInfo> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PAdventureInfo child = new PAdventureInfo();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
