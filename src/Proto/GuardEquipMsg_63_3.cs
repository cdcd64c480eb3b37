using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The answer to equipping a guard sprite: 0 or an error code, and the sprite.
	/// </summary>
	public class GuardEquipMsg_63_3 : BaseProto
	{
		public ushort code;
		public byte guardId;

		public static int getCode()
		{
			return 16131;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			guardId = proto_util.readUByte(msdata);
		}
	}
}
