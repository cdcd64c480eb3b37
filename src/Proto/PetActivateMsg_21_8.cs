using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The answer to activating a companion: 0 or an error code.
	/// </summary>
	public class PetActivateMsg_21_8 : BaseProto
	{
		public ushort code;

		public static int getCode()
		{
			return 5384;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}
}
