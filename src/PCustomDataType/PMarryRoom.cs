/*
 * Serializes a small record of two ushort fields and a byte state to and from a MemoryStream via
 * proto_util. The order is roomId, then time, then state, and read and write must keep it
 * identical. The loop helpers put a short count ahead of a list of rooms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
[Serializable]
public class PMarryRoom : BaseProto 
{
	public ushort roomId;
	public ushort time;
	public byte state;

	
	public void read(MemoryStream msdata)
	{
		roomId = proto_util.readUShort(msdata);
		time = proto_util.readUShort(msdata);
		state = proto_util.readUByte(msdata);
	}
	public void write(MemoryStream msdata)
	{
		proto_util.writeUShort(msdata, roomId);
		proto_util.writeUShort(msdata, time);
		proto_util.writeUByte(msdata, state);
	}
	public static void readLoop(MemoryStream msdata, List<PMarryRoom> p)
	{
		int len = proto_util.readShort(msdata);
		for(int i = 0; i < len; ++i)
		{
			PMarryRoom child = new PMarryRoom();
			child.read(msdata);
			p.Add(child);
		} 
	}
	public static void writeLoop(MemoryStream msdata, List<PMarryRoom> p)
	{
		proto_util.writeShort(msdata, (short) p.Count);
		foreach(PMarryRoom child in p)
		{
			child.write(msdata);
		} 
	}
	public PMarryRoom ShallowCopy()
    {
        return (PMarryRoom)this.MemberwiseClone();
    }
    public PMarryRoom DeepCopy()
    {
        MemoryStream stream = new MemoryStream();
        this.write(stream);
        // Without this rewind, read would begin at the end of the stream instead of at the copied
        // fields.
        stream.Position = 0;
        PMarryRoom newProto = new PMarryRoom();
        newProto.read(stream);
        return newProto;
    }

}
}
