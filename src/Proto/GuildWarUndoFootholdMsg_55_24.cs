/*
 * Decodes an undo-foothold message holding one 16-bit code read from the stream; getCode returns
 * the message number.
 */
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using UnityEngine;
using System.Resources;

namespace Proto
{
    public class GuildWarUndoFootholdMsg_55_24 : BaseProto
    {
        public ushort code;

		public GuildWarUndoFootholdMsg_55_24()
		{
		}

		public static int getCode()
		{
			return 14104;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}
}
