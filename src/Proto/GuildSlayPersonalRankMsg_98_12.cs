/*
 * Decodes one page of a personal ranking, with page and pageSum as single bytes, followed by the
 * entries that PGuildSlayPersonalRank.readLoop reads into list.
 */
namespace Proto {
public class GuildSlayPersonalRankMsg_98_12 : BaseProto {public byte page;
public byte pageSum;
public global::System.Collections.Generic.List<PCustomDataType.PGuildSlayPersonalRank> list = new global::System.Collections.Generic.List<PCustomDataType.PGuildSlayPersonalRank>();
public GuildSlayPersonalRankMsg_98_12(){}
public static int getCode(){return 25100;}
	public void read(System.IO.MemoryStream msdata)
	{
	page = proto_util.readUByte(msdata);
	pageSum = proto_util.readUByte(msdata);
	PCustomDataType.PGuildSlayPersonalRank.readLoop(msdata,list);
	}
} 
} // end of namespace Proto
