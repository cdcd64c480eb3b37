/*
 * Decodes a fight spirit advance result. It reads the code, spirit id, level byte, bless total,
 * added bless and a multiplier byte, in that order.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using Proto;

//战灵进阶
public class FightSpiritAdvanceMsg_108_6 : BaseProto
{
	public ushort code;
	public uint fsId;
	public byte lvl;
	public uint bless;
	public uint addBless;
	public byte multi;

	public FightSpiritAdvanceMsg_108_6() {
	}

	public static int getCode() {
		// 27654 equals 108 * 256 + 6, the two numbers in the class name.
		return 27654;
	}
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		fsId = proto_util.readUInt(msdata);
		lvl = proto_util.readUByte(msdata);
		bless = proto_util.readUInt(msdata);
		addBless = proto_util.readUInt(msdata);
		multi = proto_util.readUByte(msdata);
	}



}


}
