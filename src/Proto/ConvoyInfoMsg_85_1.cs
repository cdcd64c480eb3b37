using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Reply 85/1: the escort state (1 escorting), seconds left, free refreshes, escorts and robs left, the fairy and the destination map.
/// </summary>
public class ConvoyInfoMsg_85_1 : BaseProto
{
	public byte state;
	public uint restTime;
	public byte freeTimes;
	public byte restConvoyTimes;
	public byte restRobTimes;
	public byte fairy;
	public uint desMapid;

	public static int getCode()
	{
		return 21761;
	}

	public void read(MemoryStream msdata)
	{
		state = proto_util.readUByte(msdata);
		restTime = proto_util.readUInt(msdata);
		freeTimes = proto_util.readUByte(msdata);
		restConvoyTimes = proto_util.readUByte(msdata);
		restRobTimes = proto_util.readUByte(msdata);
		fairy = proto_util.readUByte(msdata);
		desMapid = proto_util.readUInt(msdata);
	}
}
}
