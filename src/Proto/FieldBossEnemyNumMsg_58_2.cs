using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// How many enemies are around the wild boss.
	/// </summary>
	public class FieldBossEnemyNumMsg_58_2 : BaseProto
	{
		public ushort num;

		public static int getCode()
		{
			return 14850;
		}

		public void read(MemoryStream msdata)
		{
			num = proto_util.readUShort(msdata);
		}
	}
}
