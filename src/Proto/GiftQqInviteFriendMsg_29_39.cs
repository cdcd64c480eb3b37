/*
 * Reads an invite text, then a counted list of PGoodsSimple. The constructor sets both fields so
 * they are never null before read is called.
 */
namespace Proto
{
using System.Collections.Generic;
using System.IO;

//QQ邀请好友: the invite's text and its reward goods
public class GiftQqInviteFriendMsg_29_39 : BaseProto
{
	public string content;
	public List<PCustomDataType.PGoodsSimple> goodsList;

	public GiftQqInviteFriendMsg_29_39() {
		content = string.Empty;
		goodsList = new List<PCustomDataType.PGoodsSimple>();
	}

	/// <summary>
	/// 29*256+39 = 7463.
	/// </summary>
	public static int getCode() {
		return 7463;
	}
	public void read(MemoryStream msdata)
	{
		// The string comes before the goods list on the wire, so this order must be kept.
		content = proto_util.readString(msdata);
		PCustomDataType.PGoodsSimple.readLoop(msdata, goodsList);
	}
}
}
