using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The magic crystal exchange offers of one category.
	/// </summary>
	public class DailyExchangeInfoMsg_16_3 : BaseProto
	{
		public ushort type;
		public List<PDailyExchange> list = new List<PDailyExchange>();

		public static int getCode()
		{
			return 4099;
		}

		public void read(MemoryStream msdata)
		{
			type = proto_util.readUShort(msdata);
			PDailyExchange.readLoop(msdata, list);
		}
	}
}
