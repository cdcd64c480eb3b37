using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The player's red tower score.
	/// </summary>
	public class CastleScoreMsg_88_4 : BaseProto
	{
		public uint score;

		public static int getCode()
		{
			return 22532;
		}

		public void read(MemoryStream msdata)
		{
			score = proto_util.readUInt(msdata);
		}
	}
}
