using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// One appraisal roll of an item: its attributes.
/// Wire order: list.
/// </summary>
[Serializable]
public class PEquipAppraiseArray : BaseProto
{
	public List<PEquipAppraise> list = new List<PEquipAppraise>();

	public void read(MemoryStream msdata)
	{
		PEquipAppraise.readLoop(msdata, list);
	}

	public static void readLoop(MemoryStream msdata, List<PEquipAppraiseArray> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PEquipAppraiseArray child = new PEquipAppraiseArray();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
