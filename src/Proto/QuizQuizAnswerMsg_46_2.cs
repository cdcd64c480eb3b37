using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Reply 46/2: whether the answer was right and the gold it earned.
/// </summary>
public class QuizQuizAnswerMsg_46_2 : BaseProto
{
	public bool result;
	public uint gold;

	public static int getCode()
	{
		return 11778;
	}

	public void read(MemoryStream msdata)
	{
		result = proto_util.readBool(msdata);
		gold = proto_util.readUInt(msdata);
	}
}
}
