using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The answer to opening a wild boss box: 0 and the goods, or an error code.
	/// </summary>
	public class FieldBossOpenBoxMsg_58_8 : BaseProto
	{
		public ushort code;
		public List<PGoodsSimple> reward = new List<PGoodsSimple>();

		public static int getCode()
		{
			return 14856;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			PGoodsSimple.readLoop(msdata, reward);
		}
	}
}
