using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The wardrobe's looks: type 0 is the whole wardrobe, any other type the looks of that kind that changed.
	/// </summary>
	public class WardrobeInfoMsg_72_1 : BaseProto
	{
		public byte type;
		public List<PWardrobe> list = new List<PWardrobe>();

		public static int getCode()
		{
			return 18433;
		}

		public void read(MemoryStream msdata)
		{
			type = proto_util.readUByte(msdata);
			PWardrobe.readLoop(msdata, list);
		}
	}
}
