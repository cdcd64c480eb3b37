using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A guest of the player's wedding: whether they came in.
/// Wire order: roleId, name, job, level, isEnter.
/// </summary>
[Serializable]
public class PMarryGuest : BaseProto
{
	public ulong roleId;
	public string name = string.Empty;
	public byte job;
	public ushort level;
	public bool isEnter;

	public void read(MemoryStream msdata)
	{
		roleId = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		job = proto_util.readUByte(msdata);
		level = proto_util.readUShort(msdata);
		isEnter = proto_util.readBool(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PMarryGuest> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PMarryGuest child = new PMarryGuest();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
