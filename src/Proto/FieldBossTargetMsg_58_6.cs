using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The name of the wild boss the player is fighting.
	/// </summary>
	public class FieldBossTargetMsg_58_6 : BaseProto
	{
		public string name;

		public static int getCode()
		{
			return 14854;
		}

		public void read(MemoryStream msdata)
		{
			name = proto_util.readString(msdata);
		}
	}
}
