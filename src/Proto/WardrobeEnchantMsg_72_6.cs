using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The answer to enchanting a look: 0 or an error code, the look, its enchantments and the slot refreshed.
	/// </summary>
	public class WardrobeEnchantMsg_72_6 : BaseProto
	{
		public ushort code;
		public uint id;
		public List<PWardrobeEnchant> enchantAttr = new List<PWardrobeEnchant>();
		public byte refreshPos;

		public static int getCode()
		{
			return 18438;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			PWardrobeEnchant.readLoop(msdata, enchantAttr);
			refreshPos = proto_util.readUByte(msdata);
		}
	}
}
