/*
 * Decodes a praise update: a type byte, a uint id and a uint praise count. These are the same
 * type-then-id pair that the praise result carries after its code.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using Proto;

//更新聊天赞赏
public class ChatUpdatePraiseMsg_10_53 : BaseProto
{
	public byte type;
	public uint id;
	public uint praise;

	public ChatUpdatePraiseMsg_10_53() {
	}

	public static int getCode() {
		return 2613;
	}
	public void read(MemoryStream msdata)
	{
		type = proto_util.readUByte(msdata);
		id = proto_util.readUInt(msdata);
		praise = proto_util.readUInt(msdata);
	}



}


}
