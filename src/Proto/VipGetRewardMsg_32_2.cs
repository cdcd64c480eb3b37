/*
 * Decodes message 8194 as a ushort code followed by one unsigned byte stored in vip.
 */
namespace Proto
{
	using System.IO;

public class VipGetRewardMsg_32_2 : BaseProto
{
	public ushort code;
	public byte vip;

	public static int getCode()
	{
		return 8194;
	}

	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		vip = proto_util.readUByte(msdata);
	}
}



}
