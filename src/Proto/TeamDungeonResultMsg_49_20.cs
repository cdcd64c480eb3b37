using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The team copy ended; no user reads a field of it, so it carries none.
	/// </summary>
	public class TeamDungeonResultMsg_49_20 : BaseProto
	{

		public static int getCode()
		{
			return 12564;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
