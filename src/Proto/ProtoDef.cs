namespace Proto
{
	/// <summary>
	/// Command numbers (module * 256 + sub) that PracticeMainView registers.
	/// </summary>
	public class ProtoDef
	{
		public const uint S_41_1 = 41 * 256 + 1;
		public const uint S_41_2 = 41 * 256 + 2;
		public const uint S_41_3 = 41 * 256 + 3;
	}
}
