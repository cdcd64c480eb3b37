using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A five refine (trial) copy: its map, the best grade, the wave reached of how many, and the energy a
/// sweep costs. Wire order: mapid, grade, wave, waveSum, energy.
/// </summary>
[Serializable]
public class PTrialInfo : BaseProto
{
	public uint mapid;
	public byte grade;
	public ushort wave;
	public ushort waveSum;
	public int energy;

	public void read(MemoryStream msdata)
	{
		mapid = proto_util.readUInt(msdata);
		grade = proto_util.readUByte(msdata);
		wave = proto_util.readUShort(msdata);
		waveSum = proto_util.readUShort(msdata);
		energy = proto_util.readInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PTrialInfo> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PTrialInfo child = new PTrialInfo();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
