/*
 * Decodes a dice-roll chat message. It reads a result code and the chat type, then the roller's
 * role details, and finally the rolled point as one byte.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using Proto;

//摇骰子
public class ChatRollDiceMsg_10_21 : BaseProto
{
	public ushort code;
	public byte chatType;
	public ulong roleId;
	public string roleName;
	public byte roleJob;
	public ushort roleLvl;
	public byte roleSex;
	public byte roleVip;
	public byte loveState;
	public string customIcon;
	/// <summary>
	/// Because it is read as an unsigned byte, point can hold 0 to 255; read does not check for any
	/// narrower range.
	/// </summary>
	public byte point;

	public ChatRollDiceMsg_10_21() {
		this.roleName = string.Empty;
		this.customIcon = string.Empty;
	}

	/// <summary>
	/// 2581 equals 10 * 256 + 21, the two numbers in the class name.
	/// </summary>
	public static int getCode() {
		return 2581;
	}
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		chatType = proto_util.readUByte(msdata);
		roleId = proto_util.readULong(msdata);
		roleName = proto_util.readString(msdata);
		roleJob = proto_util.readUByte(msdata);
		roleLvl = proto_util.readUShort(msdata);
		roleSex = proto_util.readUByte(msdata);
		roleVip = proto_util.readUByte(msdata);
		loveState = proto_util.readUByte(msdata);
		customIcon = proto_util.readString(msdata);
		point = proto_util.readUByte(msdata);
	}



}


}
