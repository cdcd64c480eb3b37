using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A fight spirit the role owns: level and blessing, training stars and exp, whether it is the
/// chosen one, its skills and the imprints set into it.
/// Wire order: fsId, lvl, bless, star, exp, state, skills, imprint.
/// </summary>
[Serializable]
public class PFightSpirit : BaseProto
{
	public uint fsId;
	public byte lvl;
	public uint bless;
	public byte star;
	public uint exp;
	public byte state;
	public List<uint> skills = new List<uint>();
	public List<PImprint> imprint = new List<PImprint>();

	public void read(MemoryStream msdata)
	{
		fsId = proto_util.readUInt(msdata);
		lvl = proto_util.readUByte(msdata);
		bless = proto_util.readUInt(msdata);
		star = proto_util.readUByte(msdata);
		exp = proto_util.readUInt(msdata);
		state = proto_util.readUByte(msdata);
		proto_util.readLoopUInt(msdata, skills);
		PImprint.readLoop(msdata, imprint);
	}

	public static void readLoop(MemoryStream msdata, List<PFightSpirit> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PFightSpirit child = new PFightSpirit();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
