using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The answer to training a mount: 0 or an error code and the trained (not yet saved) talent values.
	/// </summary>
	public class MountTrainMsg_66_5 : BaseProto
	{
		public ushort code;
		public List<PKeyValue> value = new List<PKeyValue>();

		public static int getCode()
		{
			return 16901;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			PKeyValue.readLoop(msdata, value);
		}
	}
}
