using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The answer to stepping into a star maze portal: 0 or an error code.
	/// </summary>
	public class StarMazeEnterPortalMsg_74_2 : BaseProto
	{
		public ushort code;

		public static int getCode()
		{
			return 18946;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}
}
