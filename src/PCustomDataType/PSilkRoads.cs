using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A role's caravan run: the role, the run's status and its boxes. Wire order: roleId, status, boxes.
/// </summary>
[Serializable]
public class PSilkRoads : BaseProto
{
	public ulong roleId;
	public byte status;
	public List<PSilkRoadsBox> boxes = new List<PSilkRoadsBox>();

	public void read(MemoryStream msdata)
	{
		roleId = proto_util.readULong(msdata);
		status = proto_util.readUByte(msdata);
		PSilkRoadsBox.readLoop(msdata, boxes);
	}

	public static void readLoop(MemoryStream msdata, List<PSilkRoads> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PSilkRoads child = new PSilkRoads();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
