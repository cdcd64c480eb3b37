/*
 * Decodes a chat share-content message from a stream. It reads a ushort code, then a goods list,
 * then an equipment-position list, in that fixed order. The constructor creates both lists so that
 * read can hand them to readLoop to fill.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using System.Collections.Generic;
using Proto;

//聊天获取分享内容
public class ChatGetShowMsg_10_51 : BaseProto
{
	public ushort code;
	public List<PCustomDataType.PGoods> goodsInfo;
	public List<PCustomDataType.PEquipPos> equipList;

	public ChatGetShowMsg_10_51() {
		this.goodsInfo = new List<PCustomDataType.PGoods>();
		this.equipList = new List<PCustomDataType.PEquipPos>();
	}

	public static int getCode() {
		return 2611;
	}
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		PCustomDataType.PGoods.readLoop(msdata, this.goodsInfo);
		PCustomDataType.PEquipPos.readLoop(msdata, this.equipList);
	}



}


}
