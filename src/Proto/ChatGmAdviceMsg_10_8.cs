/*
 * Decodes a GM feedback result: a ushort code, then a reply string, read in that order. The reply
 * field is empty, not null, until read runs.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using Proto;

//GM反馈
public class ChatGmAdviceMsg_10_8 : BaseProto
{
	public ushort code;
	public string reply;

	public ChatGmAdviceMsg_10_8() {
		this.reply = string.Empty;
	}

	public static int getCode() {
		return 2568;
	}
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		reply = proto_util.readString(msdata);
	}



}


}
