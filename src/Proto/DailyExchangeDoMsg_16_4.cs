using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// A magic crystal exchange done: the code, the category and the offer as it stands now.
	/// </summary>
	public class DailyExchangeDoMsg_16_4 : BaseProto
	{
		public ushort code;
		public ushort type;
		public PDailyExchange info = new PDailyExchange();

		public static int getCode()
		{
			return 4100;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			type = proto_util.readUShort(msdata);
			info.read(msdata);
		}
	}
}
