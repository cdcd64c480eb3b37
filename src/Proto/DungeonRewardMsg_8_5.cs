using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The result of a won copy: the grade (stars), the seconds taken, whether it is the first pass,
	/// whether the reward is doubled, the extra card flips, the drops and the cards to flip.
	/// </summary>
	public class DungeonRewardMsg_8_5 : BaseProto
	{
		public byte grade;
		public uint time;
		public byte isFirstFinish;
		public byte isDouble;
		public byte extraTimes;
		public List<PGoodsSimple> dropGoods = new List<PGoodsSimple>();
		public List<PGoodsSimple> drawGoods = new List<PGoodsSimple>();

		public static int getCode()
		{
			return 2053;
		}

		public void read(MemoryStream msdata)
		{
			grade = proto_util.readUByte(msdata);
			time = proto_util.readUInt(msdata);
			isFirstFinish = proto_util.readUByte(msdata);
			isDouble = proto_util.readUByte(msdata);
			extraTimes = proto_util.readUByte(msdata);
			PGoodsSimple.readLoop(msdata, dropGoods);
			PGoodsSimple.readLoop(msdata, drawGoods);
		}
	}
}
