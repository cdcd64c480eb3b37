using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A private line sent while the player was offline (10_23), as a private talk keeps it
/// (PrivChatRecord): when, the text, and a voice line's stored key and length.
/// Wire order: time, content, soundId, soundLen.
/// </summary>
[Serializable]
public class POfflineWords : BaseProto
{
	public uint time;
	public string content = string.Empty;
	public string soundId = string.Empty;
	public byte soundLen;

	public void read(MemoryStream msdata)
	{
		time = proto_util.readUInt(msdata);
		content = proto_util.readString(msdata);
		soundId = proto_util.readString(msdata);
		soundLen = proto_util.readUByte(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<POfflineWords> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			POfflineWords child = new POfflineWords();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
