/*
 * Decodes a fight spirit resonance result. It reads a ushort code and the role's ulong id, then
 * the PWorkFightSpirit entries into work. The list comes last, after both fixed fields are
 * consumed.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using System.Collections.Generic;
using Proto;

//战灵共鸣
public class FightSpiritWorkMsg_108_3 : BaseProto
{
	public ushort code;
	public ulong roleId;
	public List<PCustomDataType.PWorkFightSpirit> work;

	public FightSpiritWorkMsg_108_3() {
		this.work = new List<PCustomDataType.PWorkFightSpirit>();
	}

	public static int getCode() {
		return 27651;
	}
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		roleId = proto_util.readULong(msdata);
		PCustomDataType.PWorkFightSpirit.readLoop(msdata, this.work);
	}



}


}
