using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A role the player follows; isFollowMe is 1 when it follows back.
/// Wire order: roleId, name, servId, job, customIcon, isFollowMe.
/// </summary>
[Serializable]
public class PZoneMomentFollow : BaseProto
{
	public ulong roleId;
	public string name = string.Empty;
	public ushort servId;
	public byte job;
	public string customIcon = string.Empty;
	public byte isFollowMe;

	public void read(MemoryStream msdata)
	{
		roleId = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		servId = proto_util.readUShort(msdata);
		job = proto_util.readUByte(msdata);
		customIcon = proto_util.readString(msdata);
		isFollowMe = proto_util.readUByte(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PZoneMomentFollow> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PZoneMomentFollow child = new PZoneMomentFollow();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
