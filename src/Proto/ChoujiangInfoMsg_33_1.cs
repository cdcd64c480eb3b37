/*
 * Decodes message 8449 as a ushort goldFreeTimes followed by two uint values, goldFreeCd and
 * diamFreeCd, in that fixed order.
 */
namespace Proto
{
	using System.IO;

public class ChoujiangInfoMsg_33_1 : BaseProto
{
	public ushort goldFreeTimes;
	public uint goldFreeCd;
	public uint diamFreeCd;

	public static int getCode()
	{
		return 8449;
	}

	public void read(MemoryStream msdata)
	{
		goldFreeTimes = proto_util.readUShort(msdata);
		goldFreeCd = proto_util.readUInt(msdata);
		diamFreeCd = proto_util.readUInt(msdata);
	}
}



}
