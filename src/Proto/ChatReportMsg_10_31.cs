/*
 * Decodes a chat report result that carries only a ushort code.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using Proto;

//玩家聊天举报
public class ChatReportMsg_10_31 : BaseProto
{
	public ushort code;

	public ChatReportMsg_10_31() {
	}

	public static int getCode() {
		return 2591;
	}
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
	}



}


}
