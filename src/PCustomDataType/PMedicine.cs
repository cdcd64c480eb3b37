/*
 * Serializes one record of a type byte, a level and exp pair, and a purifyLvl and purifyExp pair
 * to and from a MemoryStream with proto_util. write and read use the same fixed order. Lists go
 * through readLoop and writeLoop with a short count in front.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
[Serializable]
public class PMedicine : BaseProto 
{
	public byte type;
	public ushort lvl;
	public uint exp;
	public byte purifyLvl;
	public uint purifyExp;

	
	public void read(MemoryStream msdata)
	{
		type = proto_util.readUByte(msdata);
		lvl = proto_util.readUShort(msdata);
		exp = proto_util.readUInt(msdata);
		purifyLvl = proto_util.readUByte(msdata);
		purifyExp = proto_util.readUInt(msdata);
	}
	public void write(MemoryStream msdata)
	{
		proto_util.writeUByte(msdata, type);
		proto_util.writeUShort(msdata, lvl);
		proto_util.writeUInt(msdata, exp);
		proto_util.writeUByte(msdata, purifyLvl);
		proto_util.writeUInt(msdata, purifyExp);
	}
	public static void readLoop(MemoryStream msdata, List<PMedicine> p)
	{
		int len = proto_util.readShort(msdata);
		for(int i = 0; i < len; ++i)
		{
			PMedicine child = new PMedicine();
			child.read(msdata);
			p.Add(child);
		} 
	}
	public static void writeLoop(MemoryStream msdata, List<PMedicine> p)
	{
		proto_util.writeShort(msdata, (short) p.Count);
		foreach(PMedicine child in p)
		{
			child.write(msdata);
		} 
	}
	public PMedicine ShallowCopy()
    {
        // All fields are value types, so this memberwise clone is already fully separate from the
        // original.
        return (PMedicine)this.MemberwiseClone();
    }
    public PMedicine DeepCopy()
    {
        MemoryStream stream = new MemoryStream();
        this.write(stream);
        // Rewinds so the read below starts at the first field.
        stream.Position = 0;
        PMedicine newProto = new PMedicine();
        newProto.read(stream);
        return newProto;
    }

}
}
