/*
 * Converts one activity record to and from bytes in a MemoryStream via proto_util: first the
 * scalar fields, then the reward and list collections, each stored as a count followed by its
 * elements. read must consume fields in exactly the order write emits them, or every later field
 * is misread. DeepCopy reuses this pair as a round trip.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
[Serializable]
public class PMarryPartyActivity : BaseProto 
{
	public uint id;
	public byte type;
	public ushort condition;
	public uint startTime;
	public uint endTime;
	public byte myPos;
	public List<PGoodsSimple> reward = new List<PGoodsSimple>();
	public List<PMarryPartyPair> list = new List<PMarryPartyPair>();

	
	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		type = proto_util.readUByte(msdata);
		condition = proto_util.readUShort(msdata);
		startTime = proto_util.readUInt(msdata);
		endTime = proto_util.readUInt(msdata);
		myPos = proto_util.readUByte(msdata);
		// Appends to the existing reward list, so reading into an instance that already holds
		// items keeps the old ones in front of the new ones.
		PGoodsSimple.readLoop(msdata, reward);
		PMarryPartyPair.readLoop(msdata, list);
	}
	public void write(MemoryStream msdata)
	{
		proto_util.writeUInt(msdata, id);
		proto_util.writeUByte(msdata, type);
		proto_util.writeUShort(msdata, condition);
		proto_util.writeUInt(msdata, startTime);
		proto_util.writeUInt(msdata, endTime);
		proto_util.writeUByte(msdata, myPos);
		PGoodsSimple.writeLoop(msdata, reward);
		PMarryPartyPair.writeLoop(msdata, list);
	}
	public static void readLoop(MemoryStream msdata, List<PMarryPartyActivity> p)
	{
		int len = proto_util.readShort(msdata);
		for(int i = 0; i < len; ++i)
		{
			PMarryPartyActivity child = new PMarryPartyActivity();
			child.read(msdata);
			p.Add(child);
		} 
	}
	public static void writeLoop(MemoryStream msdata, List<PMarryPartyActivity> p)
	{
		proto_util.writeShort(msdata, (short) p.Count);
		foreach(PMarryPartyActivity child in p)
		{
			child.write(msdata);
		} 
	}
	public PMarryPartyActivity ShallowCopy()
    {
        // Copies field references only, so the copy shares the same reward and list objects with
        // this instance.
        return (PMarryPartyActivity)this.MemberwiseClone();
    }
    public PMarryPartyActivity DeepCopy()
    {
        MemoryStream stream = new MemoryStream();
        this.write(stream);
        // Rewinds so read starts at the first byte just written; without it, read would begin
        // after the written data.
        stream.Position = 0;
        PMarryPartyActivity newProto = new PMarryPartyActivity();
        newProto.read(stream);
        return newProto;
    }

}
}
