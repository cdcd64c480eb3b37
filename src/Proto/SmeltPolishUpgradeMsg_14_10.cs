using System.IO;

namespace Proto
{
	/// <summary>
	/// Polish upgrade result: the status code alone (PolishMode then asks for the new state).
	/// </summary>
	public class SmeltPolishUpgradeMsg_14_10 : BaseProto
	{
		public ushort code;

		public static int getCode()
		{
			return 3594;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}
}
