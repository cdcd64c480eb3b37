using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Reply 29/73: the blood moon task now, its state and progress.
/// </summary>
public class GiftBloodmoonInfoMsg_29_73 : BaseProto
{
	public byte id;
	public byte state;
	public byte num;

	public static int getCode()
	{
		return 7497;
	}

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUByte(msdata);
		state = proto_util.readUByte(msdata);
		num = proto_util.readUByte(msdata);
	}
}
}
