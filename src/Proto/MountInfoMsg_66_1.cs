/*
 * Decodes the incoming mount list: read passes the stream and the list, created at construction,
 * to PMount.readLoop, which fills it.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The player's mounts.
	/// </summary>
	public class MountInfoMsg_66_1 : BaseProto
	{
		public List<PMount> list = new List<PMount>();

		/// <summary>
		/// 66 * 256 + 1 = 16897.
		/// </summary>
		public static int getCode()
		{
			return 16897;
		}

		public void read(MemoryStream msdata)
		{
			PMount.readLoop(msdata, list);
		}
	}
}
