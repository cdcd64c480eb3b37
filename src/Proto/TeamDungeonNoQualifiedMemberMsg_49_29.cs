using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The members who may not enter the team copy.
	/// </summary>
	public class TeamDungeonNoQualifiedMemberMsg_49_29 : BaseProto
	{
		public List<string> nameList = new List<string>();

		public static int getCode()
		{
			return 12573;
		}

		public void read(MemoryStream msdata)
		{
			int len = proto_util.readShort(msdata);
			for (int i = 0; i < len; ++i)
			{
				nameList.Add(proto_util.readString(msdata));
			}
		}
	}
}
