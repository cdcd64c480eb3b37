/*
 * Decodes the strengthen reply, which is a single unsigned short result code.
 */
namespace Proto {
public class GuildSlayStrenMsg_98_10 : BaseProto {public ushort code;
public GuildSlayStrenMsg_98_10(){}
public static int getCode(){return 25098;}
	public void read(System.IO.MemoryStream msdata)
	{
	code = proto_util.readUShort(msdata);
	}
} 
} // end of namespace Proto
