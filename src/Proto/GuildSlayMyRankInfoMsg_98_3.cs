/*
 * Decodes a rank summary: rank, damage, a one-byte badge and then personal rank; these four reads
 * have to keep this order because the stream carries no field tags.
 */
namespace Proto {
public class GuildSlayMyRankInfoMsg_98_3 : BaseProto {public ushort rank;
public uint damage;
public byte badge;
public ushort personalRank;
public GuildSlayMyRankInfoMsg_98_3(){}
public static int getCode(){return 25091;}
	public void read(System.IO.MemoryStream msdata)
	{
	rank = proto_util.readUShort(msdata);
	damage = proto_util.readUInt(msdata);
	badge = proto_util.readUByte(msdata);
	personalRank = proto_util.readUShort(msdata);
	}
} 
} // end of namespace Proto
