using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// Wing put on: the status code.
	/// </summary>
	public class WingOnMsg_51_5 : BaseProto
	{
		public ushort code;

		public static int getCode()
		{
			return 13061;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}
}
