using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Reply 82/4..82/7: the result of a tower action (4 refresh the stars, 5 start work, 6 finish at once, 7 collect) and the tower after it.
/// </summary>
public class ResourceDomainTowerMsg_82_4 : BaseProto
{
	public ushort code;
	public PResource info = new PResource();

	public static int getCode()
	{
		return 20996;
	}

	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		info.read(msdata);
	}
}
}
