/*
 * Decodes a state update as a one-byte state followed by an unsigned rest time.
 */
namespace Proto {
public class GuildSlayStateMsg_98_1 : BaseProto {public byte state;
public uint restTime;
public GuildSlayStateMsg_98_1(){}
public static int getCode(){return 25089;}
	public void read(System.IO.MemoryStream msdata)
	{
	state = proto_util.readUByte(msdata);
	restTime = proto_util.readUInt(msdata);
	}
} 
} // end of namespace Proto
