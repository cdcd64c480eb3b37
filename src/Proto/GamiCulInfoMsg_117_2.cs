/*
 * Decodes a message whose whole body is a list of PLiveness records. That type's own readLoop
 * fills the list.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	public class GamiCulInfoMsg_117_2 : BaseProto
	{
		public List<PCustomDataType.PLiveness> info;

		/// <summary>
		/// The list exists before read runs, so readLoop has a target.
		/// </summary>
		public GamiCulInfoMsg_117_2()
		{
			info = new List<PCustomDataType.PLiveness>();
		}

		public static int getCode()
		{
			return 29954;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PLiveness.readLoop(msdata, info);
		}
	}
}
