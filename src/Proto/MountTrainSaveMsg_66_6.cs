using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The answer to saving a mount's training: 0 or an error code, the mount and its talent values.
	/// </summary>
	public class MountTrainSaveMsg_66_6 : BaseProto
	{
		public ushort code;
		public uint id;
		public List<PKeyValue> value = new List<PKeyValue>();

		public static int getCode()
		{
			return 16902;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			PKeyValue.readLoop(msdata, value);
		}
	}
}
