/*
 * Decodes a start-fight message whose only field, time, is an unsigned 32-bit value read from the
 * stream; getCode returns the message number.
 */
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using UnityEngine;
using System.Resources;

namespace Proto
{
    public class GuildWarStartFightMsg_55_11 : BaseProto
    {
        public uint time;

		public GuildWarStartFightMsg_55_11()
		{
		}

		public static int getCode()
		{
			return 14091;
		}

		public void read(MemoryStream msdata)
		{
			time = proto_util.readUInt(msdata);
		}
	}
}
