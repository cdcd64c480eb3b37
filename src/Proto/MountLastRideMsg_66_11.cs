using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The mount and grade the player rode last.
	/// </summary>
	public class MountLastRideMsg_66_11 : BaseProto
	{
		public uint mountId;
		public byte grade;

		public static int getCode()
		{
			return 16907;
		}

		public void read(MemoryStream msdata)
		{
			mountId = proto_util.readUInt(msdata);
			grade = proto_util.readUByte(msdata);
		}
	}
}
