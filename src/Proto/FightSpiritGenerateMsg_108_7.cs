/*
 * Decodes a single fight spirit generation result. Here fsId is read as a ushort, not the uint
 * that the choose, train and advance messages use.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using Proto;

//单个战灵生成
public class FightSpiritGenerateMsg_108_7 : BaseProto
{
	public ushort code;
	public ushort fsId;

	public FightSpiritGenerateMsg_108_7() {
	}

	public static int getCode() {
		return 27655;
	}
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		fsId = proto_util.readUShort(msdata);
	}



}


}
