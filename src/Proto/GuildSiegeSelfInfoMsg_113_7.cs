/*
 * Decodes a ushort repu followed by a uint guildScore, read in that order.
 */
using System.IO;

namespace Proto
{
	public class GuildSiegeSelfInfoMsg_113_7 : BaseProto
	{
		public ushort repu;

		public uint guildScore;

		public static int getCode()
		{
			return 28935;
		}

		public void read(MemoryStream msdata)
		{
			repu = proto_util.readUShort(msdata);
			guildScore = proto_util.readUInt(msdata);
		}
	}
}
