using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Push 46/11: the quiz started; the seconds it runs.
/// </summary>
public class QuizQuizStartMsg_46_11 : BaseProto
{
	public ushort remainTime;

	public static int getCode()
	{
		return 11787;
	}

	public void read(MemoryStream msdata)
	{
		remainTime = proto_util.readUShort(msdata);
	}
}
}
