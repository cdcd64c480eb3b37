/*
 * Decodes an equipment-show result: a ushort code, a type byte, then a goods list. PGoods.readLoop
 * fills the list that the constructor creates.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using System.Collections.Generic;
using Proto;

//聊天展示装备
public class ChatShowInfoMsg_10_4 : BaseProto
{
	public ushort code;
	public byte type;
	public List<PCustomDataType.PGoods> goodsInfo;

	public ChatShowInfoMsg_10_4() {
		this.goodsInfo = new List<PCustomDataType.PGoods>();
	}

	/// <summary>
	/// 2564 equals 10 * 256 + 4, the two numbers in the class name.
	/// </summary>
	public static int getCode() {
		return 2564;
	}
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		type = proto_util.readUByte(msdata);
		PCustomDataType.PGoods.readLoop(msdata, this.goodsInfo);
	}



}


}
