/*
 * Decodes message 8451: uint todayId, uint weekHot, then a run of uints that
 * proto_util.readLoopUInt puts into todayHot.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;

public class ChoujiangSoulChestInfoMsg_33_3 : BaseProto
{
	public uint todayId;
	public uint weekHot;
	public List<uint> todayHot = new List<uint>();

	public static int getCode()
	{
		return 8451;
	}

	public void read(MemoryStream msdata)
	{
		todayId = proto_util.readUInt(msdata);
		weekHot = proto_util.readUInt(msdata);
		proto_util.readLoopUInt(msdata, todayHot);
	}
}



}
