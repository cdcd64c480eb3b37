/*
 * Decodes message 8195 as a ushort code followed by a uint stored in remianTime.
 */
namespace Proto
{
	using System.IO;

public class VipGetEnjoyMsg_32_3 : BaseProto
{
	public ushort code;
	public uint remianTime;

	public static int getCode()
	{
		return 8195;
	}

	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		remianTime = proto_util.readUInt(msdata);
	}
}



}
