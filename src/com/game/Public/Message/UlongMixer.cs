namespace com.game.Public.Message
{
	/// <summary>
	/// 属性值 (AllAtts 的值), 可原地加减
	/// </summary>
	public class UlongMixer
	{
		public ulong Value;

		public UlongMixer(ulong value)
		{
			Value = value;
		}
	}
}
