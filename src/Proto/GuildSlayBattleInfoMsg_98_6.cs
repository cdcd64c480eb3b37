/*
 * Decodes battle status from the stream: attack counts, damage, star, a strengthen count and flag,
 * and then a variable-length element list that the element type reads itself.
 */
namespace Proto {
public class GuildSlayBattleInfoMsg_98_6 : BaseProto {public ushort attackTimes;
public ushort maxAttackTimes;
public uint damage;
public uint star;
public byte strenTimes;
public bool isStren;
public global::System.Collections.Generic.List<PCustomDataType.PGuildSlayElem> map = new global::System.Collections.Generic.List<PCustomDataType.PGuildSlayElem>();
public GuildSlayBattleInfoMsg_98_6(){}
public static int getCode(){return 25094;}
	public void read(System.IO.MemoryStream msdata)
	{
	attackTimes = proto_util.readUShort(msdata);
	maxAttackTimes = proto_util.readUShort(msdata);
	damage = proto_util.readUInt(msdata);
	star = proto_util.readUInt(msdata);
	strenTimes = proto_util.readUByte(msdata);
	isStren = proto_util.readBool(msdata);
	// The list is read last, so any new scalar field has to be read before it; map is created
	// together with the object, so readLoop receives an empty list, not null.
	PCustomDataType.PGuildSlayElem.readLoop(msdata,map);
	}
} 
} // end of namespace Proto
