using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Reply 82/1: the workers busy and owned, and every opened resource tower.
/// </summary>
public class ResourceDomainInfoMsg_82_1 : BaseProto
{
	public byte workerNum;
	public byte totalWorkerNum;
	public List<PResource> list = new List<PResource>();

	public static int getCode()
	{
		return 20993;
	}

	public void read(MemoryStream msdata)
	{
		workerNum = proto_util.readUByte(msdata);
		totalWorkerNum = proto_util.readUByte(msdata);
		PResource.readLoop(msdata, list);
	}
}
}
