/*
 * Decodes a start-match message holding one 16-bit code read from the stream; getCode returns the
 * message number.
 */
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using UnityEngine;
using System.Resources;

namespace Proto
{
    public class GuildWarStartMatchMsg_55_4 : BaseProto
    {
        public ushort code;

		public GuildWarStartMatchMsg_55_4()
		{
		}

		public static int getCode()
		{
			return 14084;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}
}
