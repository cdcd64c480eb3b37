using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The appraisal rolls not yet saved, item by item.
	/// </summary>
	public class SmeltAppraiseInfoMsg_14_33 : BaseProto
	{
		public List<PEquipAppraiseList> list = new List<PEquipAppraiseList>();

		public static int getCode()
		{
			return 3617;
		}

		public void read(MemoryStream msdata)
		{
			PEquipAppraiseList.readLoop(msdata, list);
		}
	}
}
