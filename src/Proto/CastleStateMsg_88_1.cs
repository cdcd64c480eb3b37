using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The red tower (castle) activity: its state (0 closed) and the seconds it has left.
	/// </summary>
	public class CastleStateMsg_88_1 : BaseProto
	{
		public byte state;
		public uint time;

		public static int getCode()
		{
			return 22529;
		}

		public void read(MemoryStream msdata)
		{
			state = proto_util.readUByte(msdata);
			time = proto_util.readUInt(msdata);
		}
	}
}
