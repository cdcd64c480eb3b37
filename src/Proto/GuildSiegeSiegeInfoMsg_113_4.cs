/*
 * Decodes a uint union value and then a list of PKeyString entries, which that type's readLoop
 * fills.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	public class GuildSiegeSiegeInfoMsg_113_4 : BaseProto
	{
		public uint union;

		public List<PCustomDataType.PKeyString> list;

		public GuildSiegeSiegeInfoMsg_113_4()
		{
			list = new List<PCustomDataType.PKeyString>();
		}

		public static int getCode()
		{
			// 28932 is 113 × 256 + 4.
			return 28932;
		}

		public void read(MemoryStream msdata)
		{
			union = proto_util.readUInt(msdata);
			PCustomDataType.PKeyString.readLoop(msdata, list);
		}
	}
}
