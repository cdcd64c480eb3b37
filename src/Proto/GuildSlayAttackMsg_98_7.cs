/*
 * Decodes an attack reply that holds a result code, a one-byte type and a hurt amount, read in
 * that order.
 */
namespace Proto {
public class GuildSlayAttackMsg_98_7 : BaseProto {public ushort code;
public byte type;
public uint hurt;
public GuildSlayAttackMsg_98_7(){}
/// <summary>
/// 25095 is 98 * 256 + 7, which matches the class name suffix, and every getCode in these files
/// follows the same pairing.
/// </summary>
public static int getCode(){return 25095;}
	public void read(System.IO.MemoryStream msdata)
	{
	code = proto_util.readUShort(msdata);
	type = proto_util.readUByte(msdata);
	hurt = proto_util.readUInt(msdata);
	}
} 
} // end of namespace Proto
