using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The answer to raising a boss card: 0 or an error code, and the bosses that changed.
	/// </summary>
	public class BossHandbookUpgradeMsg_87_2 : BaseProto
	{
		public ushort code;
		public List<PBossHandbook> list = new List<PBossHandbook>();

		public static int getCode()
		{
			return 22274;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			PBossHandbook.readLoop(msdata, list);
		}
	}
}
