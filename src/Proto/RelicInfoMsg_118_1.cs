/*
 * Decodes a message whose only content is a list of PRelic records. PRelic.readLoop fills the
 * list.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	public class RelicInfoMsg_118_1 : BaseProto
	{
		public List<PCustomDataType.PRelic> list;

		public RelicInfoMsg_118_1()
		{
			list = new List<PCustomDataType.PRelic>();
		}

		public static int getCode()
		{
			return 30209;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PRelic.readLoop(msdata, list);
		}
	}
}
