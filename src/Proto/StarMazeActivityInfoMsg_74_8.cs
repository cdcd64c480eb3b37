using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The star mazes of the activity and the seconds it has left.
	/// </summary>
	public class StarMazeActivityInfoMsg_74_8 : BaseProto
	{
		public List<PStarMazeInfo> list = new List<PStarMazeInfo>();
		public uint remainTime;

		public static int getCode()
		{
			return 18952;
		}

		public void read(MemoryStream msdata)
		{
			PStarMazeInfo.readLoop(msdata, list);
			remainTime = proto_util.readUInt(msdata);
		}
	}
}
