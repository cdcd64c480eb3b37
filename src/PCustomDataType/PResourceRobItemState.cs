using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// The resources of the resource fight: of which kind (1 the four resources) and each resource. Wire
/// order: type, state.
/// </summary>
[Serializable]
public class PResourceRobItemState : BaseProto
{
	public byte type;
	public List<PResourceRobItemStateInfo> state = new List<PResourceRobItemStateInfo>();

	public void read(MemoryStream msdata)
	{
		type = proto_util.readUByte(msdata);
		PResourceRobItemStateInfo.readLoop(msdata, state);
	}

	public static void readLoop(MemoryStream msdata, List<PResourceRobItemState> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PResourceRobItemState child = new PResourceRobItemState();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
