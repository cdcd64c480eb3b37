using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A guild's base record, as the guild lists and the guild info show it: id, name, level,
/// member count, owner, notice, and whether the player has applied to it.
/// Wire order: id, name, lvl, memberNum, ownerId, ownerName, notice, isApply.
/// </summary>
[Serializable]
public class PGuildBase : BaseProto
{
	public uint id;
	public string name;
	public byte lvl;
	public ushort memberNum;
	public ulong ownerId;
	public string ownerName;
	public string notice;
	public bool isApply;

	public PGuildBase()
	{
		name = string.Empty;
		ownerName = string.Empty;
		notice = string.Empty;
	}

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		name = proto_util.readString(msdata);
		lvl = proto_util.readUByte(msdata);
		memberNum = proto_util.readUShort(msdata);
		ownerId = proto_util.readULong(msdata);
		ownerName = proto_util.readString(msdata);
		notice = proto_util.readString(msdata);
		isApply = proto_util.readBool(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PGuildBase> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PGuildBase child = new PGuildBase();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
