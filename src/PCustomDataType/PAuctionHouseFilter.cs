using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A filter of an auction house kind: the kind, the filter and its name.
/// Wire order: type, filter, name.
/// </summary>
[Serializable]
public class PAuctionHouseFilter : BaseProto
{
	public byte type;
	public byte filter;
	public string name = string.Empty;

	public void read(MemoryStream msdata)
	{
		type = proto_util.readUByte(msdata);
		filter = proto_util.readUByte(msdata);
		name = proto_util.readString(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PAuctionHouseFilter> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PAuctionHouseFilter child = new PAuctionHouseFilter();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
