using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A role that sent or got flowers.
/// Wire order: roleId, name, job.
/// </summary>
[Serializable]
public class PFlowerRole : BaseProto
{
	public ulong roleId;
	public string name = string.Empty;
	public byte job;

	public void read(MemoryStream msdata)
	{
		roleId = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		job = proto_util.readUByte(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PFlowerRole> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PFlowerRole child = new PFlowerRole();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
