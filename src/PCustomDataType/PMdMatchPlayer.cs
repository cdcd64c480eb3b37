/*
 * Encodes one entry of position, role id, name and job to and from a MemoryStream through
 * proto_util, with write and read using the same field order. A list is written as a short count
 * followed by each entry. readLoop rebuilds the list by creating and reading that many new
 * instances.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
[Serializable]
public class PMdMatchPlayer : BaseProto 
{
	public byte pos;
	public ulong roleId;
	public string name = string.Empty;
	public byte job;

	
	public void read(MemoryStream msdata)
	{
		pos = proto_util.readUByte(msdata);
		roleId = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		job = proto_util.readUByte(msdata);
	}
	public void write(MemoryStream msdata)
	{
		proto_util.writeUByte(msdata, pos);
		proto_util.writeULong(msdata, roleId);
		proto_util.writeString(msdata, name);
		proto_util.writeUByte(msdata, job);
	}
	public static void readLoop(MemoryStream msdata, List<PMdMatchPlayer> p)
	{
		// A count of zero or below leaves p unchanged; otherwise the new entries are appended
		// after its current contents.
		int len = proto_util.readShort(msdata);
		for(int i = 0; i < len; ++i)
		{
			PMdMatchPlayer child = new PMdMatchPlayer();
			child.read(msdata);
			p.Add(child);
		} 
	}
	public static void writeLoop(MemoryStream msdata, List<PMdMatchPlayer> p)
	{
		proto_util.writeShort(msdata, (short) p.Count);
		foreach(PMdMatchPlayer child in p)
		{
			child.write(msdata);
		} 
	}
	public PMdMatchPlayer ShallowCopy()
    {
        return (PMdMatchPlayer)this.MemberwiseClone();
    }
    public PMdMatchPlayer DeepCopy()
    {
        MemoryStream stream = new MemoryStream();
        this.write(stream);
        stream.Position = 0;
        PMdMatchPlayer newProto = new PMdMatchPlayer();
        newProto.read(stream);
        return newProto;
    }

}
}
