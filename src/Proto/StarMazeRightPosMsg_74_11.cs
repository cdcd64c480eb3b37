using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The right portal's place (0 none).
	/// </summary>
	public class StarMazeRightPosMsg_74_11 : BaseProto
	{
		public byte pos;

		public static int getCode()
		{
			return 18955;
		}

		public void read(MemoryStream msdata)
		{
			pos = proto_util.readUByte(msdata);
		}
	}
}
