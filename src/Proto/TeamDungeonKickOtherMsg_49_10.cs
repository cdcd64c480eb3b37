using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// A member was put out of the team; no user reads a field of it, so it carries none.
	/// </summary>
	public class TeamDungeonKickOtherMsg_49_10 : BaseProto
	{

		public static int getCode()
		{
			return 12554;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
