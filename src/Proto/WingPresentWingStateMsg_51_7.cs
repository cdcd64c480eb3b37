using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The state of the wings pushed by the server (wing id, state).
	/// </summary>
	public class WingPresentWingStateMsg_51_7 : BaseProto
	{
		public List<PKeyValue> list = new List<PKeyValue>();

		public static int getCode()
		{
			return 13063;
		}

		public void read(MemoryStream msdata)
		{
			PKeyValue.readLoop(msdata, list);
		}
	}
}
