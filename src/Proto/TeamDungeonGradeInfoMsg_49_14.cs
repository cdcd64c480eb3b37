using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The grade of each member at the end of a team copy.
	/// </summary>
	public class TeamDungeonGradeInfoMsg_49_14 : BaseProto
	{
		public List<PMemberGrade> list = new List<PMemberGrade>();

		public static int getCode()
		{
			return 12558;
		}

		public void read(MemoryStream msdata)
		{
			PMemberGrade.readLoop(msdata, list);
		}
	}
}
