using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// The resource fight's draw info: the draws left and the resources a draw needs. Wire order: count, needResource.
/// </summary>
[Serializable]
public class PResourceRob : BaseProto
{
	public byte count;
	public List<PResourceRobItem> needResource = new List<PResourceRobItem>();

	public void read(MemoryStream msdata)
	{
		count = proto_util.readUByte(msdata);
		PResourceRobItem.readLoop(msdata, needResource);
	}

	public static void readLoop(MemoryStream msdata, List<PResourceRob> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PResourceRob child = new PResourceRob();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
