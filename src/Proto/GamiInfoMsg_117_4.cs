/*
 * Decodes a ushort lvl and a uint exp, then a list of uint display entries read by
 * proto_util.readLoopUInt.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	public class GamiInfoMsg_117_4 : BaseProto
	{
		public ushort lvl;

		public uint exp;

		public List<uint> displayList;

		public GamiInfoMsg_117_4()
		{
			// displayList starts empty, so read has a list to fill.
			displayList = new List<uint>();
		}

		public static int getCode()
		{
			return 29956;
		}

		public void read(MemoryStream msdata)
		{
			lvl = proto_util.readUShort(msdata);
			exp = proto_util.readUInt(msdata);
			proto_util.readLoopUInt(msdata, displayList);
		}
	}
}
