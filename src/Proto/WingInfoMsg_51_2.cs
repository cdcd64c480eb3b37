using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The wings: the grow level, the grown wings (id, level), the grown attack and defences, the training change not yet kept, each wing's awaken blessing, the awaken and change attributes (property id, value) and the changed wings.
	/// </summary>
	public class WingInfoMsg_51_2 : BaseProto
	{
		public ushort level;
		public List<PKeyValue> growList = new List<PKeyValue>();
		public List<uint> growAdd = new List<uint>();
		public List<PKeyValue> growDelta = new List<PKeyValue>();
		public List<PKeyValue> awakeBlessList = new List<PKeyValue>();
		public List<PKeyValue> awakeAdd = new List<PKeyValue>();
		public List<uint> changeList = new List<uint>();
		public List<PKeyValue> changeAdd = new List<PKeyValue>();

		public static int getCode()
		{
			return 13058;
		}

		public void read(MemoryStream msdata)
		{
			level = proto_util.readUShort(msdata);
			PKeyValue.readLoop(msdata, growList);
			proto_util.readLoopUInt(msdata, growAdd);
			PKeyValue.readLoop(msdata, growDelta);
			PKeyValue.readLoop(msdata, awakeBlessList);
			PKeyValue.readLoop(msdata, awakeAdd);
			proto_util.readLoopUInt(msdata, changeList);
			PKeyValue.readLoop(msdata, changeAdd);
		}
	}
}
