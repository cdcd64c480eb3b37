/*
 * Decodes a boss health update as the current hp followed by the full hp value.
 */
namespace Proto {
public class GuildSlayBossHpMsg_98_4 : BaseProto {public uint hp;
public uint hpFull;
public GuildSlayBossHpMsg_98_4(){}
public static int getCode(){return 25092;}
	public void read(System.IO.MemoryStream msdata)
	{
	hp = proto_util.readUInt(msdata);
	hpFull = proto_util.readUInt(msdata);
	}
} 
} // end of namespace Proto
