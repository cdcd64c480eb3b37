using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// An item in a bag, on the body or in a store; equip holds the equipment data of an equipment item.
/// Wire order: id, goodsId, count, pos, bind, expire, lvl, praise, auctionTime, equip.
/// </summary>
[Serializable]
public class PGoods : BaseProto
{
	public uint id;
	public uint goodsId;
	public ushort count;
	public byte pos;
	public byte bind;
	public uint expire;
	public ushort lvl;
	public uint praise;
	public uint auctionTime;
	public List<PEquip> equip;

	public PGoods()
	{
		equip = new List<PEquip>();
	}

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		goodsId = proto_util.readUInt(msdata);
		count = proto_util.readUShort(msdata);
		pos = proto_util.readUByte(msdata);
		bind = proto_util.readUByte(msdata);
		expire = proto_util.readUInt(msdata);
		lvl = proto_util.readUShort(msdata);
		praise = proto_util.readUInt(msdata);
		auctionTime = proto_util.readUInt(msdata);
		PEquip.readLoop(msdata, equip);
	}

	public void write(MemoryStream msdata)
	{
		proto_util.writeUInt(msdata, id);
		proto_util.writeUInt(msdata, goodsId);
		proto_util.writeUShort(msdata, count);
		proto_util.writeUByte(msdata, pos);
		proto_util.writeUByte(msdata, bind);
		proto_util.writeUInt(msdata, expire);
		proto_util.writeUShort(msdata, lvl);
		proto_util.writeUInt(msdata, praise);
		proto_util.writeUInt(msdata, auctionTime);
		PEquip.writeLoop(msdata, equip);
	}

	public static void readLoop(MemoryStream msdata, List<PGoods> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PGoods child = new PGoods();
			child.read(msdata);
			p.Add(child);
		}
	}

	/// <summary>
	/// Where the item is now (bag, body, ...), as GoodsConst.GetGoodsRepos finds it.
	/// </summary>
	public byte GetGoodsRepos()
	{
		return com.game.consts.GoodsConst.GetGoodsRepos(this);
	}

	public PGoods DeepCopy()
	{
		MemoryStream stream = new MemoryStream();
		this.write(stream);
		stream.Position = 0;
		PGoods newProto = new PGoods();
		newProto.read(stream);
		return newProto;
	}
}
}
