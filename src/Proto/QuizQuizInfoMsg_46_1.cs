using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Push 46/1: the current question (its index in the round and SysQuizVo id) and the seconds left on it.
/// </summary>
public class QuizQuizInfoMsg_46_1 : BaseProto
{
	public byte index;
	public uint id;
	public ushort remainTime;

	public static int getCode()
	{
		return 11777;
	}

	public void read(MemoryStream msdata)
	{
		index = proto_util.readUByte(msdata);
		id = proto_util.readUInt(msdata);
		remainTime = proto_util.readUShort(msdata);
	}
}
}
