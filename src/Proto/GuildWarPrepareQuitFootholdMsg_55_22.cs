/*
 * Decodes a prepare-quit-foothold message whose only field, time, is read as one unsigned byte,
 * which limits it to 0 through 255.
 */
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using UnityEngine;
using System.Resources;

namespace Proto
{
    public class GuildWarPrepareQuitFootholdMsg_55_22 : BaseProto
    {
        public byte time;

		public GuildWarPrepareQuitFootholdMsg_55_22()
		{
		}

		public static int getCode()
		{
			return 14102;
		}

		public void read(MemoryStream msdata)
		{
			time = proto_util.readUByte(msdata);
		}
	}
}
