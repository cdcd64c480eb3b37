using System.IO;

namespace Proto
{
	/// <summary>
	/// An activity exchange done: the code, the offer's id and how many times it was exchanged.
	/// </summary>
	public class ExchangeDoMsg_16_2 : BaseProto
	{
		public ushort code;
		public ushort id;
		public ushort num;

		public static int getCode()
		{
			return 4098;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUShort(msdata);
			num = proto_util.readUShort(msdata);
		}
	}
}
