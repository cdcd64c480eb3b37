using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The contract lines the player has advanced.
	/// </summary>
	public class ContractInfoMsg_86_1 : BaseProto
	{
		public List<PContract> list = new List<PContract>();

		public static int getCode()
		{
			return 22017;
		}

		public void read(MemoryStream msdata)
		{
			PContract.readLoop(msdata, list);
		}
	}
}
