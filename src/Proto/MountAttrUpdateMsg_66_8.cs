/*
 * Decodes one incoming message: read takes a uint id, then a ulong fight point, then the
 * attributes, in that order, from the stream.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// A mount's new fight point and attributes.
	/// </summary>
	public class MountAttrUpdateMsg_66_8 : BaseProto
	{
		public uint id;
		public ulong fightPoint;
		public PBaseAttr attr = new PBaseAttr();

		/// <summary>
		/// 66 * 256 + 8 = 16904.
		/// </summary>
		public static int getCode()
		{
			return 16904;
		}

		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			fightPoint = proto_util.readULong(msdata);
			attr.read(msdata);
		}
	}
}
