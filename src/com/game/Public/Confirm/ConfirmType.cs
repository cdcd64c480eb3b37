namespace com.game.Public.Confirm
{
	/// <summary>
	/// Commands of the plain dialogs, passed where a dialog takes its command.
	/// </summary>
	public class ConfirmType
	{
		public const string OK_CANCEL = ConfirmCommands.OK_CANCEL;
		public const string SELECT_ONE = ConfirmCommands.SELECT_ONE;
	}
}
