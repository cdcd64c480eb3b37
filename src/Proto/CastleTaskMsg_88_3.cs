using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The red tower task: the monster to kill, how many are killed of how many, and the phase reached.
	/// </summary>
	public class CastleTaskMsg_88_3 : BaseProto
	{
		public uint monId;
		public uint cur;
		public uint num;
		public byte phase;

		public static int getCode()
		{
			return 22531;
		}

		public void read(MemoryStream msdata)
		{
			monId = proto_util.readUInt(msdata);
			cur = proto_util.readUInt(msdata);
			num = proto_util.readUInt(msdata);
			phase = proto_util.readUByte(msdata);
		}
	}
}
