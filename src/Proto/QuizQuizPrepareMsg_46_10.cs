using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Push 46/10: the seconds until the quiz starts.
/// </summary>
public class QuizQuizPrepareMsg_46_10 : BaseProto
{
	public ushort remainTime;

	public static int getCode()
	{
		return 11786;
	}

	public void read(MemoryStream msdata)
	{
		remainTime = proto_util.readUShort(msdata);
	}
}
}
