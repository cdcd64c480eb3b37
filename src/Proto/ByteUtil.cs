namespace Proto
{
	public class ByteUtil
	{
		/// <summary>
		/// The low len bytes of value, high byte first: Number2Bytes(258, 2) gives 0x01, 0x02.
		/// </summary>
		public static byte[] Number2Bytes(uint value, int len)
		{
			byte[] bytes = new byte[len];
			for (int i = 0; i < len; i++)
				bytes[i] = (byte)(value >> ((len - 1 - i) * 8));
			return bytes;
		}
	}
}
