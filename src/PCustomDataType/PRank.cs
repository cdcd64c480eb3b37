using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// One ranking row: its place, the ranked value(s), and the role, guild name or pet it shows.
/// Wire order: pos, data, role, guildName, trump.
/// </summary>
[Serializable]
public class PRank : BaseProto
{
	public ushort pos;
	public List<ulong> data = new List<ulong>();
	public List<PRankRole> role = new List<PRankRole>();
	public string guildName = string.Empty;
	public List<PTrump> trump = new List<PTrump>();

	public void read(MemoryStream msdata)
	{
		pos = proto_util.readUShort(msdata);
		proto_util.readLoopULong(msdata, data);
		PRankRole.readLoop(msdata, role);
		guildName = proto_util.readString(msdata);
		PTrump.readLoop(msdata, trump);
	}

	public static void readLoop(MemoryStream msdata, List<PRank> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PRank child = new PRank();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
