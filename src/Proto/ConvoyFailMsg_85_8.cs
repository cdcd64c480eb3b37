using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Push 85/8: the escort failed (no fields are read).
/// </summary>
public class ConvoyFailMsg_85_8 : BaseProto
{

	public static int getCode()
	{
		return 21768;
	}

	public void read(MemoryStream msdata)
	{
	}
}
}
