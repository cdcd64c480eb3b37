/*
 * Decodes the reply to buying round times, which holds only an unsigned short result code.
 */
namespace Proto {
public class GuildSlayBuyRoundTimesMsg_98_5 : BaseProto {public ushort code;
public GuildSlayBuyRoundTimesMsg_98_5(){}
public static int getCode(){return 25093;}
	public void read(System.IO.MemoryStream msdata)
	{
	code = proto_util.readUShort(msdata);
	}
} 
} // end of namespace Proto
