/*
 * Decodes message 7984: a ushort code, the bytes count and roll, a uint gold, then a list of
 * PGoodsSimple entries put into gift.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	using PCustomDataType;

public class GuildShakeMsg_31_48 : BaseProto
{
	public ushort code;
	public byte count;
	public byte roll;
	public uint gold;
	public List<PGoodsSimple> gift = new List<PGoodsSimple>();

	public static int getCode()
	{
		return 7984;
	}

	public void read(MemoryStream msdata)
	{
		// The reads follow the wire layout, so swapping any two would shift every field after
		// them.
		code = proto_util.readUShort(msdata);
		count = proto_util.readUByte(msdata);
		roll = proto_util.readUByte(msdata);
		gold = proto_util.readUInt(msdata);
		PGoodsSimple.readLoop(msdata, gift);
	}
}



}
