using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Push 53/2: the liveness value, one activity's progress and the activity points in all.
/// </summary>
public class LivenessInfoUpdateMsg_53_2 : BaseProto
{
	public ushort value;
	public PLiveness info = new PLiveness();
	public uint gamiPoint;

	public static int getCode()
	{
		return 13570;
	}

	public void read(MemoryStream msdata)
	{
		value = proto_util.readUShort(msdata);
		info.read(msdata);
		gamiPoint = proto_util.readUInt(msdata);
	}
}
}
