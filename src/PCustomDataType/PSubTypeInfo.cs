using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A left tab of a mall page: its sub type and name.
/// Wire order: subType, name.
/// </summary>
[Serializable]
public class PSubTypeInfo : BaseProto
{
	public byte subType;
	public string name = string.Empty;

	public void read(MemoryStream msdata)
	{
		subType = proto_util.readUByte(msdata);
		name = proto_util.readString(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PSubTypeInfo> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PSubTypeInfo child = new PSubTypeInfo();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
