using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The guard sprites: the one equipped and the ones activated.
	/// </summary>
	public class GuardInfoMsg_63_1 : BaseProto
	{
		public byte equippedId;
		public List<byte> activeList = new List<byte>();

		public static int getCode()
		{
			return 16129;
		}

		public void read(MemoryStream msdata)
		{
			equippedId = proto_util.readUByte(msdata);
			proto_util.readLoopUByte(msdata, activeList);
		}
	}
}
