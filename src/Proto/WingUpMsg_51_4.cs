using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// Wing level raised: the status code (the new state comes as 51_2).
	/// </summary>
	public class WingUpMsg_51_4 : BaseProto
	{
		public ushort code;

		public static int getCode()
		{
			return 13060;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}
}
