using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A red envelope that reached this player: id, kind, sender, when it was sent, the money kind and sum, how many shares and how many were taken, the claim state and what this player got (diam).
/// Wire order: packetId, type, roleId, job, name, isChangedName, time, moneyType, money, packetNum, recvNum, recvState, diam.
/// </summary>
[Serializable]
public class PRecvRedPacket : BaseProto
{
	public uint packetId;
	public byte type;
	public ulong roleId;
	public byte job;
	public string name = string.Empty;
	public bool isChangedName;
	public uint time;
	public byte moneyType;
	public uint money;
	public byte packetNum;
	public byte recvNum;
	public byte recvState;
	public uint diam;

	public void read(MemoryStream msdata)
	{
		packetId = proto_util.readUInt(msdata);
		type = proto_util.readUByte(msdata);
		roleId = proto_util.readULong(msdata);
		job = proto_util.readUByte(msdata);
		name = proto_util.readString(msdata);
		isChangedName = proto_util.readBool(msdata);
		time = proto_util.readUInt(msdata);
		moneyType = proto_util.readUByte(msdata);
		money = proto_util.readUInt(msdata);
		packetNum = proto_util.readUByte(msdata);
		recvNum = proto_util.readUByte(msdata);
		recvState = proto_util.readUByte(msdata);
		diam = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PRecvRedPacket> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PRecvRedPacket child = new PRecvRedPacket();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
