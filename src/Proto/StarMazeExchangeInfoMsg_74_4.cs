using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The goods to exchange (id, price).
	/// </summary>
	public class StarMazeExchangeInfoMsg_74_4 : BaseProto
	{
		public List<PKeyValue> info = new List<PKeyValue>();

		public static int getCode()
		{
			return 18948;
		}

		public void read(MemoryStream msdata)
		{
			PKeyValue.readLoop(msdata, info);
		}
	}
}
