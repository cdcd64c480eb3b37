/*
 * Fills a list of PTrialInfo through that type's readLoop. The code 2089 is 8*256+41.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The five refine copies.
	/// </summary>
	public class DungeonTrialInfoMsg_8_41 : BaseProto
	{
		public List<PTrialInfo> info = new List<PTrialInfo>();

		public static int getCode()
		{
			return 2089;
		}

		public void read(MemoryStream msdata)
		{
			PTrialInfo.readLoop(msdata, info);
		}
	}
}
