using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The cross-server boss ended; no user reads a field of it, so it carries none.
	/// </summary>
	public class CrossBossEndMsg_92_2 : BaseProto
	{

		public static int getCode()
		{
			return 23554;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
