using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The wild bosses of a map.
	/// </summary>
	public class FieldBossInfoMsg_58_1 : BaseProto
	{
		public List<PFieldBoss> info = new List<PFieldBoss>();

		public static int getCode()
		{
			return 14849;
		}

		public void read(MemoryStream msdata)
		{
			PFieldBoss.readLoop(msdata, info);
		}
	}
}
