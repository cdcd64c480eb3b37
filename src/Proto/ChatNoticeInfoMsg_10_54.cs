/*
 * Decodes a mail broadcast made up only of a list of mail notices. PMailNotice.readLoop fills them
 * into the list that the constructor creates.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using System.Collections.Generic;
using Proto;

//邮件广播
public class ChatNoticeInfoMsg_10_54 : BaseProto
{
	public List<PCustomDataType.PMailNotice> list;

	public ChatNoticeInfoMsg_10_54() {
		this.list = new List<PCustomDataType.PMailNotice>();
	}

	public static int getCode() {
		return 2614;
	}
	public void read(MemoryStream msdata)
	{
		PCustomDataType.PMailNotice.readLoop(msdata, this.list);
	}



}


}
