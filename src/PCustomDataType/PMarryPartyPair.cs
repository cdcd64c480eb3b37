/*
 * Encodes one ranked pair entry (two ids, two names and a few small fields) to and from a
 * MemoryStream through proto_util. write emits fields in the same order read consumes them, so a
 * new field must be added at the same position in both. Lists of entries, as PMarryPartyActivity
 * uses, go through readLoop and writeLoop as a short count followed by that many entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
[Serializable]
public class PMarryPartyPair : BaseProto 
{
	public byte rank;
	public ulong idA;
	public string nameA = string.Empty;
	public ulong idB;
	public string nameB = string.Empty;
	public ushort serverId;
	public byte theme;
	public byte type;

	
	public void read(MemoryStream msdata)
	{
		rank = proto_util.readUByte(msdata);
		idA = proto_util.readULong(msdata);
		nameA = proto_util.readString(msdata);
		idB = proto_util.readULong(msdata);
		nameB = proto_util.readString(msdata);
		serverId = proto_util.readUShort(msdata);
		theme = proto_util.readUByte(msdata);
		type = proto_util.readUByte(msdata);
	}
	public void write(MemoryStream msdata)
	{
		proto_util.writeUByte(msdata, rank);
		proto_util.writeULong(msdata, idA);
		proto_util.writeString(msdata, nameA);
		proto_util.writeULong(msdata, idB);
		proto_util.writeString(msdata, nameB);
		proto_util.writeUShort(msdata, serverId);
		proto_util.writeUByte(msdata, theme);
		proto_util.writeUByte(msdata, type);
	}
	public static void readLoop(MemoryStream msdata, List<PMarryPartyPair> p)
	{
		// The count is read as a short, and a zero or negative value skips the loop. Entries are
		// added after anything p already holds.
		int len = proto_util.readShort(msdata);
		for(int i = 0; i < len; ++i)
		{
			PMarryPartyPair child = new PMarryPartyPair();
			child.read(msdata);
			p.Add(child);
		} 
	}
	public static void writeLoop(MemoryStream msdata, List<PMarryPartyPair> p)
	{
		proto_util.writeShort(msdata, (short) p.Count);
		foreach(PMarryPartyPair child in p)
		{
			child.write(msdata);
		} 
	}
	public PMarryPartyPair ShallowCopy()
    {
        return (PMarryPartyPair)this.MemberwiseClone();
    }
    public PMarryPartyPair DeepCopy()
    {
        MemoryStream stream = new MemoryStream();
        this.write(stream);
        stream.Position = 0;
        PMarryPartyPair newProto = new PMarryPartyPair();
        newProto.read(stream);
        return newProto;
    }

}
}
