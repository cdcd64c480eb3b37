using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The answer to entering a star maze: 0 or an error code.
	/// </summary>
	public class StarMazeEnterMsg_74_1 : BaseProto
	{
		public ushort code;

		public static int getCode()
		{
			return 18945;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}
}
