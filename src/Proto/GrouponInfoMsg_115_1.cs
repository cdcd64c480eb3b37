/*
 * Decodes a message whose only content is a list of PGroupon records. PGroupon.readLoop reads the
 * records into list.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	public class GrouponInfoMsg_115_1 : BaseProto
	{
		public List<PCustomDataType.PGroupon> list;

		public GrouponInfoMsg_115_1()
		{
			// Creating the list here gives readLoop a target.
			list = new List<PCustomDataType.PGroupon>();
		}

		public static int getCode()
		{
			return 29441;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGroupon.readLoop(msdata, list);
		}
	}
}
