/*
 * Decodes a ushort code, a byte type and a uint id, then a trailing list of PGoodsSimple entries.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	public class GamiGetRewardMsg_117_7 : BaseProto
	{
		public ushort code;

		public byte type;

		public uint id;

		public List<PCustomDataType.PGoodsSimple> list;

		public GamiGetRewardMsg_117_7()
		{
			// The list is created here so read can pass it straight to readLoop.
			list = new List<PCustomDataType.PGoodsSimple>();
		}

		public static int getCode()
		{
			return 29959;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			type = proto_util.readUByte(msdata);
			id = proto_util.readUInt(msdata);
			// The list is read last, so the three scalar fields sit ahead of it at fixed
			// positions.
			PCustomDataType.PGoodsSimple.readLoop(msdata, list);
		}
	}
}
