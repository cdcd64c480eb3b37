/*
 * Decodes a private chat message in a fixed order: code, sender id, name, text, sound id, and
 * lastly a one-byte sound length.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using Proto;

//私聊房间
public class ChatPrivateChatMsg_10_2 : BaseProto
{
	public ushort code;
	public ulong roleId;
	public string roleName;
	public string content;
	public string soundId;
	/// <summary>
	/// This is read as an unsigned byte, so the sound length ranges from 0 to 255.
	/// </summary>
	public byte soundLen;

	public ChatPrivateChatMsg_10_2() {
		this.roleName = string.Empty;
		this.content = string.Empty;
		this.soundId = string.Empty;
	}

	public static int getCode() {
		return 2562;
	}
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		roleId = proto_util.readULong(msdata);
		roleName = proto_util.readString(msdata);
		content = proto_util.readString(msdata);
		soundId = proto_util.readString(msdata);
		soundLen = proto_util.readUByte(msdata);
	}



}


}
