using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A sub type of an auction house kind: its number and name.
/// Wire order: subtype, name.
/// </summary>
[Serializable]
public class PAuctionHouseSubtype : BaseProto
{
	public byte subtype;
	public string name = string.Empty;

	public void read(MemoryStream msdata)
	{
		subtype = proto_util.readUByte(msdata);
		name = proto_util.readString(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PAuctionHouseSubtype> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PAuctionHouseSubtype child = new PAuctionHouseSubtype();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
