using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A player in a red packet room and whether he is ready (1). Wire order: roleId, state.
/// </summary>
[Serializable]
public class PChainRole : BaseProto
{
	public ulong roleId;
	public byte state;

	public void read(MemoryStream msdata)
	{
		roleId = proto_util.readULong(msdata);
		state = proto_util.readUByte(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PChainRole> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PChainRole child = new PChainRole();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
