using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A polish slot of a body slot: the slot, whether it can go up, the polish attributes kept and the ones rolled but not saved (ids of SysPolishVo, 0 = none).
/// Wire order: slot, isUpgrade, polish, polishTmp.
/// </summary>
[Serializable]
public class PPolish : BaseProto
{
	public byte slot;
	public byte isUpgrade;
	public List<uint> polish = new List<uint>();
	public List<uint> polishTmp = new List<uint>();

	public void read(MemoryStream msdata)
	{
		slot = proto_util.readUByte(msdata);
		isUpgrade = proto_util.readUByte(msdata);
		proto_util.readLoopUInt(msdata, polish);
		proto_util.readLoopUInt(msdata, polishTmp);
	}

	public void write(MemoryStream msdata)
	{
		proto_util.writeUByte(msdata, slot);
		proto_util.writeUByte(msdata, isUpgrade);
		proto_util.writeLoopUInt(msdata, polish);
		proto_util.writeLoopUInt(msdata, polishTmp);
	}

	public static void readLoop(MemoryStream msdata, List<PPolish> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PPolish child = new PPolish();
			child.read(msdata);
			p.Add(child);
		}
	}

	public static void writeLoop(MemoryStream msdata, List<PPolish> p)
	{
		proto_util.writeShort(msdata, (short)p.Count);
		foreach (PPolish child in p)
		{
			child.write(msdata);
		}
	}
}
}
