using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// The appraisal rolls of an item not yet saved.
/// Wire order: id, attr.
/// </summary>
[Serializable]
public class PEquipAppraiseList : BaseProto
{
	public uint id;
	public List<PEquipAppraiseArray> attr = new List<PEquipAppraiseArray>();

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		PEquipAppraiseArray.readLoop(msdata, attr);
	}

	public static void readLoop(MemoryStream msdata, List<PEquipAppraiseList> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PEquipAppraiseList child = new PEquipAppraiseList();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
