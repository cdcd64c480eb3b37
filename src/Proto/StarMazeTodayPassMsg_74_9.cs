using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// Whether the player passed a star maze today (0 not).
	/// </summary>
	public class StarMazeTodayPassMsg_74_9 : BaseProto
	{
		public byte state;

		public static int getCode()
		{
			return 18953;
		}

		public void read(MemoryStream msdata)
		{
			state = proto_util.readUByte(msdata);
		}
	}
}
