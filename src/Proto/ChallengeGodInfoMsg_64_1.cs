using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Reply 64/1: one floor of the challenge-god hall (the floor shown and the highest reached, the damage bonus, clears, tries used and allowed, its defender and first clearer).
/// </summary>
public class ChallengeGodInfoMsg_64_1 : BaseProto
{
	public ushort layer;
	public uint curLayer;
	public uint buffAdd;
	public uint passNum;
	public byte count;
	public byte countMax;
	public List<PChallengeGodRole> defendRole = new List<PChallengeGodRole>();
	public List<PFirstKiller> firstKiller = new List<PFirstKiller>();

	public static int getCode()
	{
		return 16385;
	}

	public void read(MemoryStream msdata)
	{
		layer = proto_util.readUShort(msdata);
		curLayer = proto_util.readUInt(msdata);
		buffAdd = proto_util.readUInt(msdata);
		passNum = proto_util.readUInt(msdata);
		count = proto_util.readUByte(msdata);
		countMax = proto_util.readUByte(msdata);
		PChallengeGodRole.readLoop(msdata, defendRole);
		PFirstKiller.readLoop(msdata, firstKiller);
	}
}
}
