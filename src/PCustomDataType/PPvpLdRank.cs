/*
 * Decodes a melee ranking row in the order pos, name, score, kill, and a counted list of rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>One row of the melee ranking: place, name, score, kills.</summary>
[Serializable]
public class PPvpLdRank : BaseProto
{
	public ushort pos;
	public string name;
	public uint score;
	public uint kill;

	public void read(MemoryStream msdata)
	{
		pos = proto_util.readUShort(msdata);
		name = proto_util.readString(msdata);
		score = proto_util.readUInt(msdata);
		kill = proto_util.readUInt(msdata);
	}

	/// <summary>
	/// Each new row is appended to p, and earlier contents of p are kept.
	/// </summary>
	public static void readLoop(MemoryStream msdata, List<PPvpLdRank> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PPvpLdRank child = new PPvpLdRank();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
