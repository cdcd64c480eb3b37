using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The costs of the kinds of infusion.
	/// </summary>
	public class WardrobePourCostMsg_72_8 : BaseProto
	{
		public List<PWardrobePourCost> list = new List<PWardrobePourCost>();

		public static int getCode()
		{
			return 18440;
		}

		public void read(MemoryStream msdata)
		{
			PWardrobePourCost.readLoop(msdata, list);
		}
	}
}
