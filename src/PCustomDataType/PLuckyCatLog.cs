using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A line of the lucky cat's log: who paid how much, the rate won (times 10000), the goods and count.
/// Wire order: name, price, rate, goodsId, num.
/// </summary>
[Serializable]
public class PLuckyCatLog : BaseProto
{
	public string name = string.Empty;
	public uint price;
	public uint rate;
	public uint goodsId;
	public uint num;

	public void read(MemoryStream msdata)
	{
		name = proto_util.readString(msdata);
		price = proto_util.readUInt(msdata);
		rate = proto_util.readUInt(msdata);
		goodsId = proto_util.readUInt(msdata);
		num = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PLuckyCatLog> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PLuckyCatLog child = new PLuckyCatLog();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
