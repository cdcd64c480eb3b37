using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The answer to taking the red tower reward: 0 or an error code.
	/// </summary>
	public class CastleGetRewardMsg_88_6 : BaseProto
	{
		public ushort code;

		public static int getCode()
		{
			return 22534;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}
}
