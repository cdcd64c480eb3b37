using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A love task: its state (1 done and claimable, 2 claimed) and the partners who finished it.
/// Wire order: id, state, fininshRoles.
/// </summary>
[Serializable]
public class PLoveTask : BaseProto
{
	public byte id;
	public byte state;
	public List<ulong> fininshRoles = new List<ulong>();

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUByte(msdata);
		state = proto_util.readUByte(msdata);
		proto_util.readLoopULong(msdata, fininshRoles);
	}

	public static void readLoop(MemoryStream msdata, List<PLoveTask> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PLoveTask child = new PLoveTask();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
