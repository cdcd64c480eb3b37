/*
 * Decodes a foothold-occupy message holding one 16-bit code, which read takes from the stream;
 * getCode returns its message number.
 */
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using UnityEngine;
using System.Resources;

namespace Proto
{
    public class GuildWarOccupyFootholdMsg_55_15 : BaseProto
    {
        public ushort code;

		public GuildWarOccupyFootholdMsg_55_15()
		{
		}

		public static int getCode()
		{
			return 14095;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}
}
