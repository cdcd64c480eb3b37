using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The answer to refreshing the exchange: 0 or an error code, and the goods to exchange.
	/// </summary>
	public class StarMazeRefreshExchangeMsg_74_5 : BaseProto
	{
		public ushort code;
		public List<PKeyValue> info = new List<PKeyValue>();

		public static int getCode()
		{
			return 18949;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			PKeyValue.readLoop(msdata, info);
		}
	}
}
