/*
 * Decodes a one-byte place followed by a nested PKwFinalRole, which reads its own fields from the
 * same stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>A finalist with the place they took.</summary>
[Serializable]
public class PKwRankRole : BaseProto
{
	public byte rank;
	/// <summary>
	/// Created at construction so read can fill it in place.
	/// </summary>
	public PKwFinalRole role = new PKwFinalRole();

	public void read(MemoryStream msdata)
	{
		rank = proto_util.readUByte(msdata);
		role.read(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PKwRankRole> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PKwRankRole child = new PKwRankRole();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
