/*
 * Decodes a room id, alone or as a counted list that readLoop appends to p.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// An open red packet room. Wire order: roomId.
/// </summary>
[Serializable]
public class PChainRoom : BaseProto
{
	public ushort roomId;

	public void read(MemoryStream msdata)
	{
		roomId = proto_util.readUShort(msdata);
	}

	/// <summary>
	/// The count is read as a signed short, so one list holds at most 32767 rooms.
	/// </summary>
	public static void readLoop(MemoryStream msdata, List<PChainRoom> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PChainRoom child = new PChainRoom();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
