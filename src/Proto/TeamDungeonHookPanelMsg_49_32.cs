using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The team hook copy as it goes: the wave, the intimacy bonus (hundredths of a percent) and the
	/// next reward (goods id, count).
	/// </summary>
	public class TeamDungeonHookPanelMsg_49_32 : BaseProto
	{
		public ushort wave;
		public uint intimateAdd;
		public List<PKeyValue> reward = new List<PKeyValue>();

		public static int getCode()
		{
			return 12576;
		}

		public void read(MemoryStream msdata)
		{
			wave = proto_util.readUShort(msdata);
			intimateAdd = proto_util.readUInt(msdata);
			PKeyValue.readLoop(msdata, reward);
		}
	}
}
