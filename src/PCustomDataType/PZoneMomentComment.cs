using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A comment on a post: its writer (and the one it answers, when it is a reply) and text.
/// Wire order: id, roleName, content.
/// </summary>
[Serializable]
public class PZoneMomentComment : BaseProto
{
	public uint id;
	public List<PZoneMomentRole> roleName = new List<PZoneMomentRole>();
	public string content = string.Empty;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		PZoneMomentRole.readLoop(msdata, roleName);
		content = proto_util.readString(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PZoneMomentComment> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PZoneMomentComment child = new PZoneMomentComment();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
