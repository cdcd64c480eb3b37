/*
 * Decodes the list of chat partners. The whole payload is a PStranger sequence, which
 * PStranger.readLoop fills into the list made by the constructor.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using System.Collections.Generic;
using Proto;

//获取聊天对象
public class ChatStangerMsg_10_22 : BaseProto
{
	public List<PCustomDataType.PStranger> list;

	public ChatStangerMsg_10_22() {
		this.list = new List<PCustomDataType.PStranger>();
	}

	public static int getCode() {
		return 2582;
	}
	public void read(MemoryStream msdata)
	{
		PCustomDataType.PStranger.readLoop(msdata, this.list);
	}



}


}
