using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A power (force) item: its instance id, the power id of its kind, the count, where it lies (0 the power bag, else a part), and the fight value it adds.
/// Wire order: id, powerId, count, repos, fight.
/// </summary>
[Serializable]
public class PPower : BaseProto
{
	public uint id;
	public uint powerId;
	public uint count;
	public byte repos;
	public uint fight;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		powerId = proto_util.readUInt(msdata);
		count = proto_util.readUInt(msdata);
		repos = proto_util.readUByte(msdata);
		fight = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PPower> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PPower child = new PPower();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
