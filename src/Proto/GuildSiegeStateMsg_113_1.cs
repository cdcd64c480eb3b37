/*
 * Decodes four fixed fields in order: state and isShow as bytes, a ushort time and a uint
 * siegeGuild.
 */
using System.IO;

namespace Proto
{
	public class GuildSiegeStateMsg_113_1 : BaseProto
	{
		public byte state;

		public byte isShow;

		public ushort time;

		public uint siegeGuild;

		public static int getCode()
		{
			return 28929;
		}

		public void read(MemoryStream msdata)
		{
			state = proto_util.readUByte(msdata);
			// isShow is read with readUByte, not readBool.
			isShow = proto_util.readUByte(msdata);
			time = proto_util.readUShort(msdata);
			siegeGuild = proto_util.readUInt(msdata);
		}
	}
}
