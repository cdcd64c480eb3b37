using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The cross-server boss started: the seconds it lasts.
	/// </summary>
	public class CrossBossStartMsg_92_1 : BaseProto
	{
		public ushort remainTime;

		public static int getCode()
		{
			return 23553;
		}

		public void read(MemoryStream msdata)
		{
			remainTime = proto_util.readUShort(msdata);
		}
	}
}
