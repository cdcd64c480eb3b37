using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The wild boss icons: key 1 the next refresh of the field bosses, key 2 of the plate bosses, key
	/// 3 the summer boss (0 none), as seconds.
	/// </summary>
	public class FieldBossShowIconMsg_58_5 : BaseProto
	{
		public List<PKeyValue> time = new List<PKeyValue>();

		public static int getCode()
		{
			return 14853;
		}

		public void read(MemoryStream msdata)
		{
			PKeyValue.readLoop(msdata, time);
		}
	}
}
