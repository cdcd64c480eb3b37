using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The answer to sweeping the star maze: 0 or an error code.
	/// </summary>
	public class StarMazeMopUpMsg_74_10 : BaseProto
	{
		public ushort code;

		public static int getCode()
		{
			return 18954;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}
}
