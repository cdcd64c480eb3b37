using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The states of the wild bosses and the kills the player has left today.
	/// </summary>
	public class FieldBossStatusMsg_58_4 : BaseProto
	{
		public List<PFieldBossState> list = new List<PFieldBossState>();
		public int remainKillTimes;

		public static int getCode()
		{
			return 14852;
		}

		public void read(MemoryStream msdata)
		{
			PFieldBossState.readLoop(msdata, list);
			remainKillTimes = proto_util.readInt(msdata);
		}
	}
}
