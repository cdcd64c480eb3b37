using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The added evolve success rate of each mount (key = mount, val = rate).
	/// </summary>
	public class MountEvolveAddRateMsg_66_9 : BaseProto
	{
		public List<PKeyValue> list = new List<PKeyValue>();

		public static int getCode()
		{
			return 16905;
		}

		public void read(MemoryStream msdata)
		{
			PKeyValue.readLoop(msdata, list);
		}
	}
}
