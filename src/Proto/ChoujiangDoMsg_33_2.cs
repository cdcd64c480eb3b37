/*
 * Decodes message 8450 from a stream: a ushort code, a one-byte type, then a list of PGift entries
 * that PGift.readLoop puts into reward.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	using PCustomDataType;

public class ChoujiangDoMsg_33_2 : BaseProto
{
	public ushort code;
	public byte type;
	public List<PGift> reward = new List<PGift>();

	public static int getCode()
	{
		return 8450;
	}

	public void read(MemoryStream msdata)
	{
		// Each read advances the shared stream, so the reads must keep the sender's field order.
		code = proto_util.readUShort(msdata);
		type = proto_util.readUByte(msdata);
		PGift.readLoop(msdata, reward);
	}
}



}
