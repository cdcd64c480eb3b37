/*
 * Fills a list of PRobot from a counted list in the stream. The code 2109 is 8*256+61.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The tower opponent's data.
	/// </summary>
	public class DungeonTowerMirrorMsg_8_61 : BaseProto
	{
		public List<PRobot> list = new List<PRobot>();

		public static int getCode()
		{
			return 2109;
		}

		public void read(MemoryStream msdata)
		{
			PRobot.readLoop(msdata, list);
		}
	}
}
