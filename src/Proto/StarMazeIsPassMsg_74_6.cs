using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// Whether the star maze was passed (0 not).
	/// </summary>
	public class StarMazeIsPassMsg_74_6 : BaseProto
	{
		public byte info;

		public static int getCode()
		{
			return 18950;
		}

		public void read(MemoryStream msdata)
		{
			info = proto_util.readUByte(msdata);
		}
	}
}
