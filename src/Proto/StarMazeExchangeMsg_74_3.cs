using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The answer to an exchange: 0 or an error code, and the goods got.
	/// </summary>
	public class StarMazeExchangeMsg_74_3 : BaseProto
	{
		public ushort code;
		public List<PGoodsSimple> reward = new List<PGoodsSimple>();

		public static int getCode()
		{
			return 18947;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			PGoodsSimple.readLoop(msdata, reward);
		}
	}
}
