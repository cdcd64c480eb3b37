namespace Proto
{
using System.Collections.Generic;
using System.IO;

//当前地图分线: the line the player is on and the lines the map has
public class MapLineInfoMsg_4_32 : BaseProto
{
	public uint instance;
	public List<uint> list;

	public MapLineInfoMsg_4_32() {
		list = new List<uint>();
	}

	/// <summary>
	/// 4*256+32 = 1056.
	/// </summary>
	public static int getCode() {
		return 1056;
	}
	public void read(MemoryStream msdata)
	{
		instance = proto_util.readUInt(msdata);
		proto_util.readLoopUInt(msdata, list);
	}
}
}
