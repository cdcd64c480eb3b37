using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Reply 64/3: the result code of buying a try and the new try limit.
/// </summary>
public class ChallengeGodBuyNumMsg_64_3 : BaseProto
{
	public ushort code;
	public byte countMax;

	public static int getCode()
	{
		return 16387;
	}

	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		countMax = proto_util.readUByte(msdata);
	}
}
}
