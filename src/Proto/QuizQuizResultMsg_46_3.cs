using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Push 46/3: the round's right answers and the gold earned in all.
/// </summary>
public class QuizQuizResultMsg_46_3 : BaseProto
{
	public byte bingoNum;
	public uint gold;

	public static int getCode()
	{
		return 11779;
	}

	public void read(MemoryStream msdata)
	{
		bingoNum = proto_util.readUByte(msdata);
		gold = proto_util.readUInt(msdata);
	}
}
}
