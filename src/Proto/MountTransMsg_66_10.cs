using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The answer to a mount's rebirth: 0 or an error code, the mount, its rebirth level and talents.
	/// </summary>
	public class MountTransMsg_66_10 : BaseProto
	{
		public ushort code;
		public uint id;
		public byte transLvl;
		public List<PKeyValue> talent = new List<PKeyValue>();

		public static int getCode()
		{
			return 16906;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			transLvl = proto_util.readUByte(msdata);
			PKeyValue.readLoop(msdata, talent);
		}
	}
}
