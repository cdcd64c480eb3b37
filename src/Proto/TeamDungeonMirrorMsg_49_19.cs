using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The robot teammates of a team copy.
	/// </summary>
	public class TeamDungeonMirrorMsg_49_19 : BaseProto
	{
		public List<PRobot> list = new List<PRobot>();

		public static int getCode()
		{
			return 12563;
		}

		public void read(MemoryStream msdata)
		{
			PRobot.readLoop(msdata, list);
		}
	}
}
