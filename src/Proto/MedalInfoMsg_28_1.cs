/*
 * Reads the medal value as one uint. The code 7169 is 28*256+1.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The player's medal.
	/// </summary>
	public class MedalInfoMsg_28_1 : BaseProto
	{
		public uint medal;

		public static int getCode()
		{
			return 7169;
		}

		public void read(MemoryStream msdata)
		{
			medal = proto_util.readUInt(msdata);
		}
	}
}
