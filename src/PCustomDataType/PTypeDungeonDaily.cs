using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// The daily dungeons of one type: the entries left today and its maps. Wire order: type, remain,
/// mapList.
/// </summary>
[Serializable]
public class PTypeDungeonDaily : BaseProto
{
	public byte type;
	public byte remain;
	public List<PDungeonDailyInfo> mapList = new List<PDungeonDailyInfo>();

	public void read(MemoryStream msdata)
	{
		type = proto_util.readUByte(msdata);
		remain = proto_util.readUByte(msdata);
		PDungeonDailyInfo.readLoop(msdata, mapList);
	}

	public static void readLoop(MemoryStream msdata, List<PTypeDungeonDaily> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PTypeDungeonDaily child = new PTypeDungeonDaily();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
