using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// Wing trained: the status code and the change of each grown attribute (key 0 adds, any other subtracts), not yet kept.
	/// </summary>
	public class WingFeedMsg_51_3 : BaseProto
	{
		public ushort code;
		public List<PKeyValue> growDelta = new List<PKeyValue>();

		public static int getCode()
		{
			return 13059;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			PKeyValue.readLoop(msdata, growDelta);
		}
	}
}
