using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A line of the server's limited-buy log: who bought which goods, how many, and when.
/// Wire order: name, goodsId, num, buyTime.
/// </summary>
[Serializable]
public class PBuyLog : BaseProto
{
	public string name = string.Empty;
	public uint goodsId;
	public uint num;
	public uint buyTime;

	public void read(MemoryStream msdata)
	{
		name = proto_util.readString(msdata);
		goodsId = proto_util.readUInt(msdata);
		num = proto_util.readUInt(msdata);
		buyTime = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PBuyLog> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PBuyLog child = new PBuyLog();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
