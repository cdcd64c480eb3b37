using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A task the role has taken: its id, whether it can be handed in (state 1), its progress
/// steps, the NPC it leads to, the seconds left and its star.
/// Wire order: taskId, state, track, npcInfo, remainTime, star.
/// </summary>
[Serializable]
public class PTaskDoing : BaseProto
{
	public uint taskId;
	public byte state;
	public List<PTaskTrack> track = new List<PTaskTrack>();
	public List<PTaskNpc> npcInfo = new List<PTaskNpc>();
	public uint remainTime;
	public uint star;

	public void read(MemoryStream msdata)
	{
		taskId = proto_util.readUInt(msdata);
		state = proto_util.readUByte(msdata);
		PTaskTrack.readLoop(msdata, track);
		PTaskNpc.readLoop(msdata, npcInfo);
		remainTime = proto_util.readUInt(msdata);
		star = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PTaskDoing> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PTaskDoing child = new PTaskDoing();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
