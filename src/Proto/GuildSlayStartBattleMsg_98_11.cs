/*
 * Decodes the start-battle reply, which holds only an unsigned short result code.
 */
namespace Proto {
public class GuildSlayStartBattleMsg_98_11 : BaseProto {public ushort code;
public GuildSlayStartBattleMsg_98_11(){}
public static int getCode(){return 25099;}
	public void read(System.IO.MemoryStream msdata)
	{
	code = proto_util.readUShort(msdata);
	}
} 
} // end of namespace Proto
