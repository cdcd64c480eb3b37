/*
 * Decodes a quit-foothold message holding one 16-bit code, which read takes from the stream;
 * getCode returns the message number.
 */
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using UnityEngine;
using System.Resources;

namespace Proto
{
    public class GuildWarQuitFootholdMsg_55_21 : BaseProto
    {
        public ushort code;

		public GuildWarQuitFootholdMsg_55_21()
		{
		}

		public static int getCode()
		{
			return 14101;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}
}
