using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A war banner (charger) and its growth.
/// Wire order: chargerId, lvl, star, exp, bless, modelId.
/// </summary>
[Serializable]
public class PCharger : BaseProto
{
	public uint chargerId;
	public byte lvl;
	public byte star;
	public uint exp;
	public uint bless;
	public uint modelId;

	public void read(MemoryStream msdata)
	{
		chargerId = proto_util.readUInt(msdata);
		lvl = proto_util.readUByte(msdata);
		star = proto_util.readUByte(msdata);
		exp = proto_util.readUInt(msdata);
		bless = proto_util.readUInt(msdata);
		modelId = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PCharger> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PCharger child = new PCharger();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
