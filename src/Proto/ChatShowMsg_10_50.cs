/*
 * Decodes a chat share message in one fixed sequence. It reads the code and chat type, the
 * sharer's role fields, then the shared item's id, goods id and transLvl, and the custom icon
 * last.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using Proto;

//19-聊天-聊天分享
public class ChatShowMsg_10_50 : BaseProto
{
	public ushort code;
	public byte chatType;
	public ulong roleId;
	public string name;
	public uint fightPoint;
	public byte sex;
	public byte job;
	public ushort lvl;
	public byte vip;
	public byte loveState;
	public uint id;
	public uint goodsId;
	public uint transLvl;
	public string customIcon;

	public ChatShowMsg_10_50() {
		this.name = string.Empty;
		this.customIcon = string.Empty;
	}

	public static int getCode() {
		return 2610;
	}
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		chatType = proto_util.readUByte(msdata);
		roleId = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		fightPoint = proto_util.readUInt(msdata);
		sex = proto_util.readUByte(msdata);
		job = proto_util.readUByte(msdata);
		lvl = proto_util.readUShort(msdata);
		vip = proto_util.readUByte(msdata);
		loveState = proto_util.readUByte(msdata);
		id = proto_util.readUInt(msdata);
		goodsId = proto_util.readUInt(msdata);
		transLvl = proto_util.readUInt(msdata);
		// Here customIcon comes after the item fields. In the rumor and dice messages it comes
		// before channel or point, so the read order must follow this class alone.
		customIcon = proto_util.readString(msdata);
	}



}


}
