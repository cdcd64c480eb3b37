/*
 * Decodes changed team task progress entries into updateList through PTeamTaskTrack.readLoop.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// Team task progress that changed.
	/// </summary>
	public class TeamDungeonUpdateTaskTrackMsg_49_25 : BaseProto
	{
		public List<PTeamTaskTrack> updateList = new List<PTeamTaskTrack>();

		public static int getCode()
		{
			// 12569 is 49*256+25.
			return 12569;
		}

		public void read(MemoryStream msdata)
		{
			PTeamTaskTrack.readLoop(msdata, updateList);
		}
	}
}
