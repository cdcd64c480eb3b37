using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// The ids of one kind of display (DisplayCloseType) that the server has switched off.
/// Wire order: type, list.
/// </summary>
[Serializable]
public class PDisplayClose : BaseProto
{
	public byte type;
	public List<uint> list;

	public PDisplayClose()
	{
		list = new List<uint>();
	}

	public void read(MemoryStream msdata)
	{
		type = proto_util.readUByte(msdata);
		proto_util.readLoopUInt(msdata, list);
	}

	public static void readLoop(MemoryStream msdata, List<PDisplayClose> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PDisplayClose child = new PDisplayClose();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
