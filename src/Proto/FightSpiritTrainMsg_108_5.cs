/*
 * Decodes a fight spirit training result: code, spirit id, star byte, total exp, added exp and a
 * multiplier byte. It has the same layout as the advance message, with star and exp in place of
 * level and bless.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using Proto;

//战灵培养
public class FightSpiritTrainMsg_108_5 : BaseProto
{
	public ushort code;
	public uint fsId;
	public byte star;
	public uint exp;
	public uint addExp;
	public byte multi;

	public FightSpiritTrainMsg_108_5() {
	}

	public static int getCode() {
		return 27653;
	}
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		fsId = proto_util.readUInt(msdata);
		star = proto_util.readUByte(msdata);
		exp = proto_util.readUInt(msdata);
		addExp = proto_util.readUInt(msdata);
		multi = proto_util.readUByte(msdata);
	}



}


}
