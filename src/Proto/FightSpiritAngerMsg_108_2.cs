/*
 * Decodes the role's anger value, a single uint that makes up the whole payload.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using Proto;

//角色怒气值
public class FightSpiritAngerMsg_108_2 : BaseProto
{
	public uint value;

	public FightSpiritAngerMsg_108_2() {
	}

	public static int getCode() {
		return 27650;
	}
	public void read(MemoryStream msdata)
	{
		value = proto_util.readUInt(msdata);
	}



}


}
