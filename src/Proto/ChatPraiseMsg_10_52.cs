/*
 * Decodes a praise result as a ushort code, a type byte and a uint id, read in that order.
 * Reordering the reads would misalign the later fields.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using Proto;

//对聊天内容赞赏
public class ChatPraiseMsg_10_52 : BaseProto
{
	public ushort code;
	public byte type;
	public uint id;

	public ChatPraiseMsg_10_52() {
	}

	public static int getCode() {
		return 2612;
	}
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		type = proto_util.readUByte(msdata);
		id = proto_util.readUInt(msdata);
	}



}


}
