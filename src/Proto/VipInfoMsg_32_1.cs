/*
 * Decodes message 8193: a byte vip, a uint exp, then a run of unsigned bytes that
 * proto_util.readLoopUByte puts into lvl.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;

public class VipInfoMsg_32_1 : BaseProto
{
	public byte vip;
	public uint exp;
	public List<byte> lvl = new List<byte>();

	public static int getCode()
	{
		return 8193;
	}

	public void read(MemoryStream msdata)
	{
		vip = proto_util.readUByte(msdata);
		exp = proto_util.readUInt(msdata);
		proto_util.readLoopUByte(msdata, lvl);
	}
}



}
