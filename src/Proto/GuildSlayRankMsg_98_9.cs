/*
 * Decodes one page of a ranking with the same layout as the personal ranking: page, pageSum, and
 * then PGuildSlayRank entries.
 */
namespace Proto {
public class GuildSlayRankMsg_98_9 : BaseProto {public byte page;
public byte pageSum;
public global::System.Collections.Generic.List<PCustomDataType.PGuildSlayRank> list = new global::System.Collections.Generic.List<PCustomDataType.PGuildSlayRank>();
public GuildSlayRankMsg_98_9(){}
public static int getCode(){return 25097;}
	public void read(System.IO.MemoryStream msdata)
	{
	page = proto_util.readUByte(msdata);
	pageSum = proto_util.readUByte(msdata);
	// list begins empty with each new object, so the entries it holds after read come from this
	// stream.
	PCustomDataType.PGuildSlayRank.readLoop(msdata,list);
	}
} 
} // end of namespace Proto
