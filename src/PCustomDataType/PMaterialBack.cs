/*
 * Holds three byte fields and moves them through a MemoryStream with proto_util in the order type,
 * id, state. readLoop appends as many entries as the leading short count says, and writeLoop
 * writes the list size as that count before the entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
[Serializable]
public class PMaterialBack : BaseProto 
{
	public byte type;
	public byte id;
	public byte state;

	
	public void read(MemoryStream msdata)
	{
		type = proto_util.readUByte(msdata);
		id = proto_util.readUByte(msdata);
		state = proto_util.readUByte(msdata);
	}
	public void write(MemoryStream msdata)
	{
		proto_util.writeUByte(msdata, type);
		proto_util.writeUByte(msdata, id);
		proto_util.writeUByte(msdata, state);
	}
	public static void readLoop(MemoryStream msdata, List<PMaterialBack> p)
	{
		int len = proto_util.readShort(msdata);
		for(int i = 0; i < len; ++i)
		{
			PMaterialBack child = new PMaterialBack();
			child.read(msdata);
			p.Add(child);
		} 
	}
	public static void writeLoop(MemoryStream msdata, List<PMaterialBack> p)
	{
		proto_util.writeShort(msdata, (short) p.Count);
		foreach(PMaterialBack child in p)
		{
			child.write(msdata);
		} 
	}
	public PMaterialBack ShallowCopy()
    {
        // All fields are value types, so this memberwise copy is already independent of the
        // original and gives the same result as DeepCopy without the stream round trip.
        return (PMaterialBack)this.MemberwiseClone();
    }
    public PMaterialBack DeepCopy()
    {
        MemoryStream stream = new MemoryStream();
        this.write(stream);
        stream.Position = 0;
        PMaterialBack newProto = new PMaterialBack();
        newProto.read(stream);
        return newProto;
    }

}
}
