/*
 * Holds one PTrumpSnapshot and reads it from the stream; readLoop builds a list of these by
 * reading a short count and then one snapshot per entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A pet of another role's battle group.
/// Wire order: petSnapshot.
/// </summary>
[Serializable]
public class PTrumpSetSnapshot : BaseProto
{
	public PTrumpSnapshot petSnapshot;

	public PTrumpSetSnapshot()
	{
		// Created here because read fills this snapshot in place, so it must exist before read is
		// called.
		petSnapshot = new PTrumpSnapshot();
	}

	public void read(MemoryStream msdata)
	{
		petSnapshot.read(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PTrumpSetSnapshot> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PTrumpSetSnapshot child = new PTrumpSetSnapshot();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
