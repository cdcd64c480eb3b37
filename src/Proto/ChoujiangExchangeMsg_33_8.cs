/*
 * Decodes message 8456 as a ushort code followed by two uints, goodsId then num, read in that
 * order.
 */
namespace Proto
{
	using System.IO;

public class ChoujiangExchangeMsg_33_8 : BaseProto
{
	public ushort code;
	public uint goodsId;
	public uint num;

	public static int getCode()
	{
		return 8456;
	}

	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		goodsId = proto_util.readUInt(msdata);
		num = proto_util.readUInt(msdata);
	}
}



}
