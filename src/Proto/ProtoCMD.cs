namespace Proto
{
	/// <summary>
	/// Command numbers (module * 256 + sub) named after their messages.
	/// </summary>
	public class ProtoCMD
	{
		public const uint RoleRebirthMsg = 3 * 256 + 54;
	}
}
