/*
 * Decodes round availability as an available count, a countdown time and a bought count.
 */
namespace Proto {
public class GuildSlayInfoMsg_98_2 : BaseProto {public ushort availRoundTimes;
public uint countdownTime;
public ushort buyRoundTimes;
public GuildSlayInfoMsg_98_2(){}
public static int getCode(){return 25090;}
	public void read(System.IO.MemoryStream msdata)
	{
	availRoundTimes = proto_util.readUShort(msdata);
	countdownTime = proto_util.readUInt(msdata);
	// buyRoundTimes is read after the uint countdown, not next to the other ushort, so the reads
	// must follow the stream's order.
	buyRoundTimes = proto_util.readUShort(msdata);
	}
} 
} // end of namespace Proto
