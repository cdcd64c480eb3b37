using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Push 46/12: the quiz ended (no fields are read).
/// </summary>
public class QuizQuizEndMsg_46_12 : BaseProto
{

	public static int getCode()
	{
		return 11788;
	}

	public void read(MemoryStream msdata)
	{
	}
}
}
