using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A formation: its set number, the leading companion and the assisting ones (key = position, val = companion id).
/// Wire order: set, mainId, assistList.
/// </summary>
[Serializable]
public class PTrumpSet : BaseProto
{
	public byte set;
	public uint mainId;
	public List<PKeyValue> assistList = new List<PKeyValue>();

	public void read(MemoryStream msdata)
	{
		set = proto_util.readUByte(msdata);
		mainId = proto_util.readUInt(msdata);
		PKeyValue.readLoop(msdata, assistList);
	}

	public static void readLoop(MemoryStream msdata, List<PTrumpSet> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PTrumpSet child = new PTrumpSet();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
