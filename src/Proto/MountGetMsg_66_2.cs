using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The answer to adding a mount: 0 or an error code, and the mount.
	/// </summary>
	public class MountGetMsg_66_2 : BaseProto
	{
		public ushort code;
		public List<PMount> mount = new List<PMount>();

		public static int getCode()
		{
			return 16898;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			PMount.readLoop(msdata, mount);
		}
	}
}
