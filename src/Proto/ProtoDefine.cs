namespace Proto
{
	/// <summary>
	/// Command numbers (module * 256 + sub) named after their messages.
	/// </summary>
	public class ProtoDefine
	{
		public const uint LoveLoveTaskMsg_77_11 = 77 * 256 + 11;
		public const uint LoveTaskProgressRewardInfoMsg_77_20 = 77 * 256 + 20;
		public const uint LoveGetTaskProgressRewardMsg_77_21 = 77 * 256 + 21;
		public const uint LoveGetTaskRewardMsg_77_30 = 77 * 256 + 30;
	}
}
