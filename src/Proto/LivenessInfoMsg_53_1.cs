using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Reply 53/1: the liveness value, every daily activity's progress and the liveness rewards taken.
/// </summary>
public class LivenessInfoMsg_53_1 : BaseProto
{
	public ushort value;
	public List<PLiveness> info = new List<PLiveness>();
	public List<ushort> rewardInfo = new List<ushort>();

	public static int getCode()
	{
		return 13569;
	}

	public void read(MemoryStream msdata)
	{
		value = proto_util.readUShort(msdata);
		PLiveness.readLoop(msdata, info);
		proto_util.readLoopUShort(msdata, rewardInfo);
	}
}
}
