using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A look in the wardrobe (fashion, wing or god form): whether it is worn, when it expires (0 = never), its strengthening, enchantments and infusion.
/// Wire order: id, type, isEquip, expire, strenLvl, strenExp, enchantAttr, pourList.
/// </summary>
[Serializable]
public class PWardrobe : BaseProto
{
	public uint id;
	public byte type;
	public bool isEquip;
	public uint expire;
	public byte strenLvl;
	public uint strenExp;
	public List<PWardrobeEnchant> enchantAttr = new List<PWardrobeEnchant>();
	public List<ushort> pourList = new List<ushort>();

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		type = proto_util.readUByte(msdata);
		isEquip = proto_util.readBool(msdata);
		expire = proto_util.readUInt(msdata);
		strenLvl = proto_util.readUByte(msdata);
		strenExp = proto_util.readUInt(msdata);
		PWardrobeEnchant.readLoop(msdata, enchantAttr);
		proto_util.readLoopUShort(msdata, pourList);
	}

	public static void readLoop(MemoryStream msdata, List<PWardrobe> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PWardrobe child = new PWardrobe();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
