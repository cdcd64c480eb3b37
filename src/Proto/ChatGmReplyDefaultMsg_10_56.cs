/*
 * Decodes an auto-reply message that holds one string. The content field is empty rather than null
 * until read fills it.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using Proto;

//自动回复消息
public class ChatGmReplyDefaultMsg_10_56 : BaseProto
{
	public string content;

	public ChatGmReplyDefaultMsg_10_56() {
		this.content = string.Empty;
	}

	public static int getCode() {
		return 2616;
	}
	public void read(MemoryStream msdata)
	{
		content = proto_util.readString(msdata);
	}



}


}
