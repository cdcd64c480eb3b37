/*
 * Decodes module 7, action 1: a list of PAdventureInfo followed by four scalar fields.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using System.Collections.Generic;
using Proto;

//历练场信息
public class AdventureInfoMsg_7_1 : BaseProto
{
	public List<PCustomDataType.PAdventureInfo> adventures;
	public byte restTimes;
	public uint price;
	public uint curHp;
	public uint remainTime;

	public AdventureInfoMsg_7_1() {
		this.adventures = new List<PCustomDataType.PAdventureInfo>();
	}

	/// <summary>
	/// 7*256+1 = 1793.
	/// </summary>
	public static int getCode() {
		return 1793;
	}
	public void read(MemoryStream msdata)
	{
		// The list comes first on the wire. PAdventureInfo.readLoop must consume it fully before
		// the scalars can be read from the right offset.
		PCustomDataType.PAdventureInfo.readLoop(msdata, this.adventures);
		restTimes = proto_util.readUByte(msdata);
		price = proto_util.readUInt(msdata);
		curHp = proto_util.readUInt(msdata);
		remainTime = proto_util.readUInt(msdata);
	}
}


}
