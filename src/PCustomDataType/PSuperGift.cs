using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A gift pack activity: id, kind (diamonds or money), tab name, text, the tier names, when it ends and its tiers.
/// Wire order: id, type, tag, desc, subdesc, endTime, data.
/// </summary>
[Serializable]
public class PSuperGift : BaseProto
{
	public uint id;
	public byte type;
	public string tag = string.Empty;
	public string desc = string.Empty;
	public string subdesc = string.Empty;
	public uint endTime;
	public List<PSuperGiftData> data = new List<PSuperGiftData>();

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		type = proto_util.readUByte(msdata);
		tag = proto_util.readString(msdata);
		desc = proto_util.readString(msdata);
		subdesc = proto_util.readString(msdata);
		endTime = proto_util.readUInt(msdata);
		PSuperGiftData.readLoop(msdata, data);
	}

	public static void readLoop(MemoryStream msdata, List<PSuperGift> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PSuperGift child = new PSuperGift();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
