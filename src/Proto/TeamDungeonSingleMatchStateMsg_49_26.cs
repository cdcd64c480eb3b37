using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The state of the player's single match.
	/// </summary>
	public class TeamDungeonSingleMatchStateMsg_49_26 : BaseProto
	{
		public byte state;

		public static int getCode()
		{
			return 12570;
		}

		public void read(MemoryStream msdata)
		{
			state = proto_util.readUByte(msdata);
		}
	}
}
