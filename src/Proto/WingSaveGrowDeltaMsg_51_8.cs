using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// Training result kept: the status code.
	/// </summary>
	public class WingSaveGrowDeltaMsg_51_8 : BaseProto
	{
		public ushort code;

		public static int getCode()
		{
			return 13064;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}
}
