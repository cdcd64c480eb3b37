/*
 * Decodes a temporary fight spirit choice result as a ushort code, followed by the chosen spirit's
 * uint id.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using Proto;

//临时战灵选择
public class FightSpiritChooseMsg_108_4 : BaseProto
{
	public ushort code;
	public uint fsId;

	public FightSpiritChooseMsg_108_4() {
	}

	public static int getCode() {
		return 27652;
	}
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		fsId = proto_util.readUInt(msdata);
	}



}


}
