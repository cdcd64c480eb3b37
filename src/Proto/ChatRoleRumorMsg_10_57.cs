/*
 * Decodes a player rumor message, with every field read in sequence from one stream. It reads a
 * block of role fields (id, name, fight point, sex, job, level, vip, love state, custom icon),
 * then the channel and the rumor id.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using System.Collections.Generic;
using Proto;

//玩家传闻
public class ChatRoleRumorMsg_10_57 : BaseProto
{
	public ulong roleId;
	public string name;
	public uint fightPoint;
	public byte sex;
	public byte job;
	public ushort lvl;
	public byte vip;
	public byte loveState;
	public string customIcon;
	public byte channel;
	public uint rumorId;
	public List<PCustomDataType.PRumor> list;

	public ChatRoleRumorMsg_10_57() {
		this.name = string.Empty;
		this.customIcon = string.Empty;
		this.list = new List<PCustomDataType.PRumor>();
	}

	public static int getCode() {
		return 2617;
	}
	public void read(MemoryStream msdata)
	{
		roleId = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		fightPoint = proto_util.readUInt(msdata);
		sex = proto_util.readUByte(msdata);
		job = proto_util.readUByte(msdata);
		lvl = proto_util.readUShort(msdata);
		vip = proto_util.readUByte(msdata);
		loveState = proto_util.readUByte(msdata);
		customIcon = proto_util.readString(msdata);
		channel = proto_util.readUByte(msdata);
		rumorId = proto_util.readUInt(msdata);
		// The rumor list is read last, after rumorId, so every fixed field must already be
		// consumed before readLoop starts.
		PCustomDataType.PRumor.readLoop(msdata, this.list);
	}



}


}
