using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A role named on a post (a like, a comment's writer or addressee) with its server.
/// Wire order: id, name, servId.
/// </summary>
[Serializable]
public class PZoneMomentRole : BaseProto
{
	public ulong id;
	public string name = string.Empty;
	public ushort servId;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		servId = proto_util.readUShort(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PZoneMomentRole> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PZoneMomentRole child = new PZoneMomentRole();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
