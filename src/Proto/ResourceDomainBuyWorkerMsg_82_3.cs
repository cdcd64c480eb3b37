using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Reply 82/3: the result of buying a worker and the worker counts.
/// </summary>
public class ResourceDomainBuyWorkerMsg_82_3 : BaseProto
{
	public ushort code;
	public byte workerNum;
	public byte totalWorkerNum;

	public static int getCode()
	{
		return 20995;
	}

	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		workerNum = proto_util.readUByte(msdata);
		totalWorkerNum = proto_util.readUByte(msdata);
	}
}
}
