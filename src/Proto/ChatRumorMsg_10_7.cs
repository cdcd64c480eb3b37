/*
 * Decodes a rumor broadcast. It reads a channel byte, a uint type id and a show-type byte, then
 * the PRumor entries, which readLoop places into the content list.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using System.Collections.Generic;
using Proto;

//传闻
public class ChatRumorMsg_10_7 : BaseProto
{
	public byte channel;
	public uint typeId;
	public byte showType;
	public List<PCustomDataType.PRumor> content;

	public ChatRumorMsg_10_7() {
		this.content = new List<PCustomDataType.PRumor>();
	}

	/// <summary>
	/// 2567 equals 10 * 256 + 7, the two numbers in the class name.
	/// </summary>
	public static int getCode() {
		return 2567;
	}
	public void read(MemoryStream msdata)
	{
		channel = proto_util.readUByte(msdata);
		typeId = proto_util.readUInt(msdata);
		showType = proto_util.readUByte(msdata);
		PCustomDataType.PRumor.readLoop(msdata, this.content);
	}



}


}
