/*
 * Decodes the praise notice: getCode gives its message number 12561, and read takes the praiser's
 * name as the body's only field.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// A member praised the player.
	/// </summary>
	public class TeamDungeonRecvPraiseMsg_49_17 : BaseProto
	{
		public string name;

		public static int getCode()
		{
			return 12561;
		}

		public void read(MemoryStream msdata)
		{
			name = proto_util.readString(msdata);
		}
	}
}
