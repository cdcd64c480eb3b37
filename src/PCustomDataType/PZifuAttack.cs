using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A rune owner one may attack (or who attacked): role, level, rune level, job, guild, the reward on offer and the team. Wire order: roleId, name, job, lvl, zifuLvl, guildName, reward, trumpList.
/// </summary>
[Serializable]
public class PZifuAttack : BaseProto
{
	public ulong roleId;
	public string name = string.Empty;
	public byte job;
	public ushort lvl;
	public ushort zifuLvl;
	public string guildName = string.Empty;
	public List<PGoodsSimple> reward = new List<PGoodsSimple>();
	public List<PTrumpSetSnapshot> trumpList = new List<PTrumpSetSnapshot>();

	public void read(MemoryStream msdata)
	{
		roleId = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		job = proto_util.readUByte(msdata);
		lvl = proto_util.readUShort(msdata);
		zifuLvl = proto_util.readUShort(msdata);
		guildName = proto_util.readString(msdata);
		PGoodsSimple.readLoop(msdata, reward);
		PTrumpSetSnapshot.readLoop(msdata, trumpList);
	}

	public static void readLoop(MemoryStream msdata, List<PZifuAttack> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PZifuAttack child = new PZifuAttack();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
