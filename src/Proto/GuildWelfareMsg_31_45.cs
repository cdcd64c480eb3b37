/*
 * Decodes message 7981: seven unsigned bytes, then a uint salary. After giftState, the bytes come
 * in pairs of a count followed by its max, for gift, box and stock in turn.
 */
namespace Proto
{
	using System.IO;

public class GuildWelfareMsg_31_45 : BaseProto
{
	public byte giftState;
	public byte giftCount;
	public byte giftCountMax;
	public byte boxCount;
	public byte boxCountMax;
	public byte stockCount;
	public byte stockCountMax;
	public uint salary;

	public static int getCode()
	{
		return 7981;
	}

	public void read(MemoryStream msdata)
	{
		giftState = proto_util.readUByte(msdata);
		giftCount = proto_util.readUByte(msdata);
		giftCountMax = proto_util.readUByte(msdata);
		boxCount = proto_util.readUByte(msdata);
		boxCountMax = proto_util.readUByte(msdata);
		stockCount = proto_util.readUByte(msdata);
		stockCountMax = proto_util.readUByte(msdata);
		// salary is the only multi-byte field and comes after all seven bytes.
		salary = proto_util.readUInt(msdata);
	}
}



}
