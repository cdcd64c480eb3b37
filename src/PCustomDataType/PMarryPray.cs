/*
 * Reads and writes one player entry, including a name string and an online flag, as a fixed
 * sequence of proto_util calls on a MemoryStream. readLoop and writeLoop carry a whole list
 * prefixed by its count. DeepCopy builds a separate instance by writing to a fresh stream and
 * reading it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
[Serializable]
public class PMarryPray : BaseProto 
{
	public ulong roleId;
	public byte job;
	public ushort level;
	public string name = string.Empty;
	public byte type;
	public uint time;
	public bool isOnline;

	
	public void read(MemoryStream msdata)
	{
		roleId = proto_util.readULong(msdata);
		job = proto_util.readUByte(msdata);
		level = proto_util.readUShort(msdata);
		name = proto_util.readString(msdata);
		type = proto_util.readUByte(msdata);
		time = proto_util.readUInt(msdata);
		isOnline = proto_util.readBool(msdata);
	}
	public void write(MemoryStream msdata)
	{
		proto_util.writeULong(msdata, roleId);
		proto_util.writeUByte(msdata, job);
		proto_util.writeUShort(msdata, level);
		proto_util.writeString(msdata, name);
		proto_util.writeUByte(msdata, type);
		proto_util.writeUInt(msdata, time);
		proto_util.writeBool(msdata, isOnline);
	}
	public static void readLoop(MemoryStream msdata, List<PMarryPray> p)
	{
		int len = proto_util.readShort(msdata);
		for(int i = 0; i < len; ++i)
		{
			PMarryPray child = new PMarryPray();
			child.read(msdata);
			p.Add(child);
		} 
	}
	public static void writeLoop(MemoryStream msdata, List<PMarryPray> p)
	{
		// The count is cast to short before writing, and readLoop reads that same short back to
		// learn how many entries follow.
		proto_util.writeShort(msdata, (short) p.Count);
		foreach(PMarryPray child in p)
		{
			child.write(msdata);
		} 
	}
	public PMarryPray ShallowCopy()
    {
        return (PMarryPray)this.MemberwiseClone();
    }
    public PMarryPray DeepCopy()
    {
        MemoryStream stream = new MemoryStream();
        this.write(stream);
        // Rewinding is required so that read starts at the first written byte.
        stream.Position = 0;
        PMarryPray newProto = new PMarryPray();
        newProto.read(stream);
        return newProto;
    }

}
}
