/*
 * Decodes a system announcement made of two strings: the content, then httpLink. Swapping the two
 * reads would put each value into the other field.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using Proto;

//系统传闻
public class ChatSysAnounceMsg_10_6 : BaseProto
{
	public string content;
	public string httpLink;

	public ChatSysAnounceMsg_10_6() {
		this.content = string.Empty;
		this.httpLink = string.Empty;
	}

	public static int getCode() {
		return 2566;
	}
	public void read(MemoryStream msdata)
	{
		content = proto_util.readString(msdata);
		httpLink = proto_util.readString(msdata);
	}



}


}
