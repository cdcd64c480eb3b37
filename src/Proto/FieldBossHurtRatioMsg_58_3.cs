using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The damage share of the wild boss fight changed; no user reads a field of it, so it carries
	/// none.
	/// </summary>
	public class FieldBossHurtRatioMsg_58_3 : BaseProto
	{

		public static int getCode()
		{
			return 14851;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
