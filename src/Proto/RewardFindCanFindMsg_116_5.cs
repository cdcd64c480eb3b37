/*
 * Decodes a message carrying one flag, canFind, read with proto_util.readBool.
 */
using System.IO;

namespace Proto
{
	public class RewardFindCanFindMsg_116_5 : BaseProto
	{
		public bool canFind;

		public static int getCode()
		{
			return 29701;
		}

		public void read(MemoryStream msdata)
		{
			canFind = proto_util.readBool(msdata);
		}
	}
}
