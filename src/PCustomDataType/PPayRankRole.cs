using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A rank of the pay ranking: the rank, the role, its server and name, the diamonds paid, the least to add, and the goods of the rank and the extra ones.
/// Wire order: rank, id, serverId, name, payDiam, addMin, reward, addReward.
/// </summary>
[Serializable]
public class PPayRankRole : BaseProto
{
	public byte rank;
	public ulong id;
	public uint serverId;
	public string name = string.Empty;
	public uint payDiam;
	public uint addMin;
	public List<PGoodsSimple> reward = new List<PGoodsSimple>();
	public List<PGoodsSimple> addReward = new List<PGoodsSimple>();

	public void read(MemoryStream msdata)
	{
		rank = proto_util.readUByte(msdata);
		id = proto_util.readULong(msdata);
		serverId = proto_util.readUInt(msdata);
		name = proto_util.readString(msdata);
		payDiam = proto_util.readUInt(msdata);
		addMin = proto_util.readUInt(msdata);
		PGoodsSimple.readLoop(msdata, reward);
		PGoodsSimple.readLoop(msdata, addReward);
	}

	public static void readLoop(MemoryStream msdata, List<PPayRankRole> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PPayRankRole child = new PPayRankRole();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
