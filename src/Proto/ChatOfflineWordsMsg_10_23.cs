/*
 * Decodes an offline chat reply. The player record is read first, into the PStranger object made
 * in the constructor, and the offline-words list follows it. Both objects must exist before read
 * is called.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using System.Collections.Generic;
using Proto;

//离线聊天返回
public class ChatOfflineWordsMsg_10_23 : BaseProto
{
	public PCustomDataType.PStranger player;
	public List<PCustomDataType.POfflineWords> list;

	public ChatOfflineWordsMsg_10_23() {
		this.player = new PCustomDataType.PStranger();
		this.list = new List<PCustomDataType.POfflineWords>();
	}

	public static int getCode() {
		return 2583;
	}
	public void read(MemoryStream msdata)
	{
		this.player.read(msdata);
		PCustomDataType.POfflineWords.readLoop(msdata, this.list);
	}



}


}
