using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The boss handbook: each boss's card level and cards.
	/// </summary>
	public class BossHandbookInfoMsg_87_1 : BaseProto
	{
		public List<PBossHandbook> list = new List<PBossHandbook>();

		public static int getCode()
		{
			return 22273;
		}

		public void read(MemoryStream msdata)
		{
			PBossHandbook.readLoop(msdata, list);
		}
	}
}
