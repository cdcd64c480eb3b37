using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The damage of each member in the team copy.
	/// </summary>
	public class TeamDungeonMemberDamageMsg_49_7 : BaseProto
	{
		public List<PMemberDamage> list = new List<PMemberDamage>();

		public static int getCode()
		{
			return 12551;
		}

		public void read(MemoryStream msdata)
		{
			PMemberDamage.readLoop(msdata, list);
		}
	}
}
