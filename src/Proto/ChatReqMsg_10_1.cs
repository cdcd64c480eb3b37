/*
 * Decodes a chat request result: a ushort code, then remCd as one unsigned byte, so remCd ranges
 * from 0 to 255.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using Proto;

//聊天请求
public class ChatReqMsg_10_1 : BaseProto
{
	public ushort code;
	public byte remCd;

	public ChatReqMsg_10_1() {
	}

	public static int getCode() {
		return 2561;
	}
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		remCd = proto_util.readUByte(msdata);
	}



}


}
