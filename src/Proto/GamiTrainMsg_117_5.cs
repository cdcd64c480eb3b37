/*
 * Decodes eight scalar fields, then a list of uints, then one more uint. Every value comes from
 * the same stream in sequence, so the order in read is the wire layout. Two flags use readBool,
 * and rate is a single byte.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	public class GamiTrainMsg_117_5 : BaseProto
	{
		public ushort code;

		public bool isDouble;

		public bool isAuto;

		public uint baseExp;

		public byte rate;

		public uint point;

		public ushort lvl;

		public uint exp;

		public List<uint> displayList;

		public uint activeId;

		public GamiTrainMsg_117_5()
		{
			displayList = new List<uint>();
		}

		public static int getCode()
		{
			// 29957 is 117 × 256 + 5, the pair in the class name.
			return 29957;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			isDouble = proto_util.readBool(msdata);
			isAuto = proto_util.readBool(msdata);
			baseExp = proto_util.readUInt(msdata);
			rate = proto_util.readUByte(msdata);
			point = proto_util.readUInt(msdata);
			lvl = proto_util.readUShort(msdata);
			exp = proto_util.readUInt(msdata);
			proto_util.readLoopUInt(msdata, displayList);
			// activeId follows the list, so its position depends on how many entries readLoopUInt
			// consumes.
			activeId = proto_util.readUInt(msdata);
		}
	}
}
