/*
 * Reads the exchange offers as a counted list of PExchange. The code 4097 is 16*256+1.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The activity exchange offers.
	/// </summary>
	public class ExchangeInfoMsg_16_1 : BaseProto
	{
		public List<PExchange> list = new List<PExchange>();

		public static int getCode()
		{
			return 4097;
		}

		public void read(MemoryStream msdata)
		{
			PExchange.readLoop(msdata, list);
		}
	}
}
