using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// Whether the star maze activity is on (0 not).
	/// </summary>
	public class StarMazeIsInActivityMsg_74_7 : BaseProto
	{
		public byte info;

		public static int getCode()
		{
			return 18951;
		}

		public void read(MemoryStream msdata)
		{
			info = proto_util.readUByte(msdata);
		}
	}
}
