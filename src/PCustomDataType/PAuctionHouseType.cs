using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A kind of goods on the auction house: its type, name and sub types.
/// Wire order: type, name, subtypes.
/// </summary>
[Serializable]
public class PAuctionHouseType : BaseProto
{
	public byte type;
	public string name = string.Empty;
	public List<PAuctionHouseSubtype> subtypes = new List<PAuctionHouseSubtype>();

	public void read(MemoryStream msdata)
	{
		type = proto_util.readUByte(msdata);
		name = proto_util.readString(msdata);
		PAuctionHouseSubtype.readLoop(msdata, subtypes);
	}

	public static void readLoop(MemoryStream msdata, List<PAuctionHouseType> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PAuctionHouseType child = new PAuctionHouseType();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
