using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// One condition of the realm level: its reward type (1..5), whether it was claimed, and the reached value.
/// Wire order: type, state, value.
/// </summary>
[Serializable]
public class PLevelType : BaseProto
{
	public byte type;
	public byte state;
	public uint value;

	public void read(MemoryStream msdata)
	{
		type = proto_util.readUByte(msdata);
		state = proto_util.readUByte(msdata);
		value = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PLevelType> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PLevelType child = new PLevelType();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
