/*
 * Carries one player's result fields, such as role id, name, kill and die counts and crossCoin,
 * and serializes them to and from a MemoryStream via proto_util. read consumes the fields in
 * exactly the order write produces them, because a mismatch would shift every following field.
 * readLoop and writeLoop handle a list as a short count and its entries. DeepCopy reuses write and
 * then read on a fresh stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
[Serializable]
public class PMdResult : BaseProto 
{
	public ulong roleId;
	public string name = string.Empty;
	public byte job;
	public ushort lvl;
	public byte kill;
	public byte die;
	public uint crossCoin;
	public byte coinTimes;

	
	public void read(MemoryStream msdata)
	{
		roleId = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		job = proto_util.readUByte(msdata);
		lvl = proto_util.readUShort(msdata);
		kill = proto_util.readUByte(msdata);
		die = proto_util.readUByte(msdata);
		crossCoin = proto_util.readUInt(msdata);
		coinTimes = proto_util.readUByte(msdata);
	}
	public void write(MemoryStream msdata)
	{
		proto_util.writeULong(msdata, roleId);
		proto_util.writeString(msdata, name);
		proto_util.writeUByte(msdata, job);
		proto_util.writeUShort(msdata, lvl);
		proto_util.writeUByte(msdata, kill);
		proto_util.writeUByte(msdata, die);
		proto_util.writeUInt(msdata, crossCoin);
		proto_util.writeUByte(msdata, coinTimes);
	}
	public static void readLoop(MemoryStream msdata, List<PMdResult> p)
	{
		int len = proto_util.readShort(msdata);
		for(int i = 0; i < len; ++i)
		{
			PMdResult child = new PMdResult();
			child.read(msdata);
			p.Add(child);
		} 
	}
	public static void writeLoop(MemoryStream msdata, List<PMdResult> p)
	{
		proto_util.writeShort(msdata, (short) p.Count);
		foreach(PMdResult child in p)
		{
			child.write(msdata);
		} 
	}
	public PMdResult ShallowCopy()
    {
        return (PMdResult)this.MemberwiseClone();
    }
    public PMdResult DeepCopy()
    {
        MemoryStream stream = new MemoryStream();
        this.write(stream);
        // Resets to the start so read decodes the bytes written just above rather than starting
        // past them.
        stream.Position = 0;
        PMdResult newProto = new PMdResult();
        newProto.read(stream);
        return newProto;
    }

}
}
