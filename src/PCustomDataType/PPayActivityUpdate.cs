using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A change of a pay activity: its id, the value reached and the tiers whose state changed.
/// Wire order: id, value, state.
/// </summary>
[Serializable]
public class PPayActivityUpdate : BaseProto
{
	public uint id;
	public uint value;
	public List<PPayData> state = new List<PPayData>();

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		value = proto_util.readUInt(msdata);
		PPayData.readLoop(msdata, state);
	}

	public static void readLoop(MemoryStream msdata, List<PPayActivityUpdate> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PPayActivityUpdate child = new PPayActivityUpdate();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
