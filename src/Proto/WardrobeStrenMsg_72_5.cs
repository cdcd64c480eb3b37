using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The answer to strengthening a look: 0 or an error code, the look, its expiry and strengthening.
	/// </summary>
	public class WardrobeStrenMsg_72_5 : BaseProto
	{
		public ushort code;
		public uint id;
		public uint expire;
		public byte strenLvl;
		public uint strenExp;

		public static int getCode()
		{
			return 18437;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			expire = proto_util.readUInt(msdata);
			strenLvl = proto_util.readUByte(msdata);
			strenExp = proto_util.readUInt(msdata);
		}
	}
}
