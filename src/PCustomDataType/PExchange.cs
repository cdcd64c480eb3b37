using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// An activity exchange offer: its id and name, the limit kind, how many are left and the cap of
/// one exchange, the seconds it still runs, what it costs, what it gives and the tabs (key) it
/// stands on with its order there (val).
/// Wire order: id, name, type, count, sum, countdown, costList, targeList, classifyList.
/// </summary>
[Serializable]
public class PExchange : BaseProto
{
	public ushort id;
	public string name;
	public byte type;
	public ushort count;
	public ushort sum;
	public uint countdown;
	public List<PGoodsSimple> costList = new List<PGoodsSimple>();
	public List<PGoodsSimple> targeList = new List<PGoodsSimple>();
	public List<PKeyValue> classifyList = new List<PKeyValue>();

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUShort(msdata);
		name = proto_util.readString(msdata);
		type = proto_util.readUByte(msdata);
		count = proto_util.readUShort(msdata);
		sum = proto_util.readUShort(msdata);
		countdown = proto_util.readUInt(msdata);
		PGoodsSimple.readLoop(msdata, costList);
		PGoodsSimple.readLoop(msdata, targeList);
		PKeyValue.readLoop(msdata, classifyList);
	}

	public static void readLoop(MemoryStream msdata, List<PExchange> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PExchange child = new PExchange();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
