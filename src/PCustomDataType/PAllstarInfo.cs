using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A chapter's star boxes: the chapter (groupid of the copy tree) and the boxes already taken (their
/// 1-based phases). Wire order: groupid, list.
/// </summary>
[Serializable]
public class PAllstarInfo : BaseProto
{
	public uint groupid;
	public List<byte> list = new List<byte>();

	public void read(MemoryStream msdata)
	{
		groupid = proto_util.readUInt(msdata);
		proto_util.readLoopUByte(msdata, list);
	}

	public static void readLoop(MemoryStream msdata, List<PAllstarInfo> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PAllstarInfo child = new PAllstarInfo();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
