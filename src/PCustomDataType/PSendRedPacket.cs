using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A red envelope this player sent: id, kind, when, the money kind and sum, how many shares and how many were taken, its state.
/// Wire order: packetId, type, time, moneyType, money, diam, packetNum, recvNum, recvState.
/// </summary>
[Serializable]
public class PSendRedPacket : BaseProto
{
	public uint packetId;
	public byte type;
	public uint time;
	public byte moneyType;
	public uint money;
	public uint diam;
	public byte packetNum;
	public byte recvNum;
	public byte recvState;

	public void read(MemoryStream msdata)
	{
		packetId = proto_util.readUInt(msdata);
		type = proto_util.readUByte(msdata);
		time = proto_util.readUInt(msdata);
		moneyType = proto_util.readUByte(msdata);
		money = proto_util.readUInt(msdata);
		diam = proto_util.readUInt(msdata);
		packetNum = proto_util.readUByte(msdata);
		recvNum = proto_util.readUByte(msdata);
		recvState = proto_util.readUByte(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PSendRedPacket> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PSendRedPacket child = new PSendRedPacket();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
