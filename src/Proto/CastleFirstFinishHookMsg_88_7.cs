using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// A player first finished a red tower floor: who, the floor and the score.
	/// </summary>
	public class CastleFirstFinishHookMsg_88_7 : BaseProto
	{
		public ulong roleId;
		public string name;
		public uint hook;
		public uint score;

		public static int getCode()
		{
			return 22535;
		}

		public void read(MemoryStream msdata)
		{
			roleId = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
			hook = proto_util.readUInt(msdata);
			score = proto_util.readUInt(msdata);
		}
	}
}
