/*
 * Decodes a role id, name and job byte in that order, singly or as a counted list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>The role met in a duel fight.</summary>
[Serializable]
public class PBattleRole : BaseProto
{
	public ulong roleId;
	public string name;
	public byte job;

	public void read(MemoryStream msdata)
	{
		roleId = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		job = proto_util.readUByte(msdata);
	}

	/// <summary>
	/// The count is a signed short, and items are appended to p, so pass an empty list to get only
	/// this message's roles.
	/// </summary>
	public static void readLoop(MemoryStream msdata, List<PBattleRole> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PBattleRole child = new PBattleRole();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
