/*
 * Reads the tower's spirit soul value as one uint. The code 2071 follows the class name: 8*256+23.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The tower's spirit soul.
	/// </summary>
	public class DungeonSpiritSoulMsg_8_23 : BaseProto
	{
		public uint spiritSoul;

		public static int getCode()
		{
			return 2071;
		}

		public void read(MemoryStream msdata)
		{
			spiritSoul = proto_util.readUInt(msdata);
		}
	}
}
