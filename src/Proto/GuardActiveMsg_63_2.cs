using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The answer to activating a guard sprite: 0 or an error code.
	/// </summary>
	public class GuardActiveMsg_63_2 : BaseProto
	{
		public ushort code;

		public static int getCode()
		{
			return 16130;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}
}
