/*
 * Decodes a guild-war ready message carrying one 16-bit code read from the stream; getCode returns
 * its number.
 */
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using UnityEngine;
using System.Resources;

namespace Proto
{
    public class GuildWarReadyMsg_55_10 : BaseProto
    {
        public ushort code;

		public GuildWarReadyMsg_55_10()
		{
		}

		public static int getCode()
		{
			return 14090;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}
}
