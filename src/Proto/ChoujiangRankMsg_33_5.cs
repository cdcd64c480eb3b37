/*
 * Decodes message 8453: three uints (sec, diam, wing), a string oldFirst, then a list of PDrawRank
 * entries put into rankList. Each read advances the shared stream, so the order of calls must
 * match the sender's layout.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	using PCustomDataType;

public class ChoujiangRankMsg_33_5 : BaseProto
{
	public uint sec;
	public uint diam;
	public uint wing;
	public string oldFirst = string.Empty;
	public List<PDrawRank> rankList = new List<PDrawRank>();

	public static int getCode()
	{
		return 8453;
	}

	public void read(MemoryStream msdata)
	{
		sec = proto_util.readUInt(msdata);
		diam = proto_util.readUInt(msdata);
		wing = proto_util.readUInt(msdata);
		oldFirst = proto_util.readString(msdata);
		PDrawRank.readLoop(msdata, rankList);
	}
}



}
