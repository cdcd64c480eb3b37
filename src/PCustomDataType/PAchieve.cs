using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// Progress of one achievement kind (type, subtype): the count reached, the ids ready to claim and the ids claimed.
/// Wire order: type, subtype, n, doList, doneList.
/// </summary>
[Serializable]
public class PAchieve : BaseProto
{
	public byte type;
	public byte subtype;
	public uint n;
	public List<uint> doList = new List<uint>();
	public List<uint> doneList = new List<uint>();

	public void read(MemoryStream msdata)
	{
		type = proto_util.readUByte(msdata);
		subtype = proto_util.readUByte(msdata);
		n = proto_util.readUInt(msdata);
		proto_util.readLoopUInt(msdata, doList);
		proto_util.readLoopUInt(msdata, doneList);
	}

	public static void readLoop(MemoryStream msdata, List<PAchieve> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PAchieve child = new PAchieve();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
