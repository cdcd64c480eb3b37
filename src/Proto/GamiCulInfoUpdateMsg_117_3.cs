/*
 * Decodes a uint point and then one PLiveness record, which reads itself from the same stream.
 */
using System.IO;

namespace Proto
{
	public class GamiCulInfoUpdateMsg_117_3 : BaseProto
	{
		public uint point;

		public PCustomDataType.PLiveness info;

		public GamiCulInfoUpdateMsg_117_3()
		{
			// info is allocated here because read calls info.read rather than creating the record.
			info = new PCustomDataType.PLiveness();
		}

		public static int getCode()
		{
			return 29955;
		}

		public void read(MemoryStream msdata)
		{
			point = proto_util.readUInt(msdata);
			info.read(msdata);
		}
	}
}
