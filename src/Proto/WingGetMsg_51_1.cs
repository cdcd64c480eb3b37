using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// Wing made: the status code.
	/// </summary>
	public class WingGetMsg_51_1 : BaseProto
	{
		public ushort code;

		public static int getCode()
		{
			return 13057;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}
}
