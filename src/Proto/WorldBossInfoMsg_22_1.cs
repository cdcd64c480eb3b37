using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The world boss of today: the challenges left and the seconds before the player may go in again,
	/// whether the boss is dead and the seconds until it comes back, the activity time ("HH:mm-HH:mm"),
	/// and the encouragements bought with gold and with diamonds.
	/// </summary>
	public class WorldBossInfoMsg_22_1 : BaseProto
	{
		public byte restTimes;
		public uint restTimeLeft;
		public byte isDie;
		public uint countdownTime;
		public string activityTime;
		public byte goldCount;
		public byte diamCount;

		public static int getCode()
		{
			return 5633;
		}

		public void read(MemoryStream msdata)
		{
			restTimes = proto_util.readUByte(msdata);
			restTimeLeft = proto_util.readUInt(msdata);
			isDie = proto_util.readUByte(msdata);
			countdownTime = proto_util.readUInt(msdata);
			activityTime = proto_util.readString(msdata);
			goldCount = proto_util.readUByte(msdata);
			diamCount = proto_util.readUByte(msdata);
		}
	}
}
