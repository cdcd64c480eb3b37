/*
 * Decodes a battle result: damage and star as unsigned ints, followed by a reward list of
 * key-value entries.
 */
namespace Proto {
public class GuildSlayBattleResultMsg_98_8 : BaseProto {public uint damage;
public uint star;
public global::System.Collections.Generic.List<PCustomDataType.PKeyValue> reward = new global::System.Collections.Generic.List<PCustomDataType.PKeyValue>();
public GuildSlayBattleResultMsg_98_8(){}
public static int getCode(){return 25096;}
	public void read(System.IO.MemoryStream msdata)
	{
	damage = proto_util.readUInt(msdata);
	star = proto_util.readUInt(msdata);
	// reward starts as an empty list created with the object, and PKeyValue.readLoop consumes the
	// rest of this message's entries into it.
	PCustomDataType.PKeyValue.readLoop(msdata,reward);
	}
} 
} // end of namespace Proto
