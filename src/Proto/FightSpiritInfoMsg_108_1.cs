/*
 * Decodes the role's fight spirit collection. The whole payload is a PFightSpirit sequence, which
 * readLoop fills into the list built by the constructor.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using System.Collections.Generic;
using Proto;

//角色战灵
public class FightSpiritInfoMsg_108_1 : BaseProto
{
	public List<PCustomDataType.PFightSpirit> list;

	public FightSpiritInfoMsg_108_1() {
		this.list = new List<PCustomDataType.PFightSpirit>();
	}

	public static int getCode() {
		return 27649;
	}
	public void read(MemoryStream msdata)
	{
		PCustomDataType.PFightSpirit.readLoop(msdata, this.list);
	}



}


}
