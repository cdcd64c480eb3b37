using com.game.module.test;

namespace com.game.Public.Confirm
{
	/// <summary>
	/// Shows the dialogs. Each call opens a new dialog and returns it. The plain ones are
	/// ConfirmView, the "2" ones ConfirmView2 (with "don't remind me again" for their command),
	/// the "3" one ConfirmView3 (the climbing tower's medals). Empty button texts are the usual
	/// OK and Cancel.
	/// </summary>
	public class ConfirmMgr : Singleton<ConfirmMgr>
	{
		/// <summary>
		/// OK and cancel.
		/// </summary>
		public ConfirmView ShowCommonAlert(string msg, string cmd, ClickCallback okCallback, string okText = null,
			ClickCallback cancelCallback = null, string cancelText = null)
		{
			return Show(new ConfirmView(), msg, cmd, okCallback, okText, true, cancelCallback, cancelText, false, null);
		}

		public ConfirmView ShowCommonAlert2(string msg, string cmd, ClickCallback okCallback, string okText = null,
			ClickCallback cancelCallback = null, string cancelText = null)
		{
			return Show(new ConfirmView2(), msg, cmd, okCallback, okText, true, cancelCallback, cancelText, false, null);
		}

		/// <summary>
		/// OK, cancel and close, each with its callback.
		/// </summary>
		public ConfirmView ShowCommonAlertAndClose(string msg, string cmd, ClickCallback okCallback, string okText = null,
			ClickCallback cancelCallback = null, string cancelText = null, ClickCallback closeCallback = null)
		{
			return Show(new ConfirmView(), msg, cmd, okCallback, okText, true, cancelCallback, cancelText, true, closeCallback);
		}

		public ConfirmView ShowOkCancelAlert(string msg, string cmd = ConfirmCommands.OK_CANCEL, ClickCallback okCallback = null,
			NGUIText.Alignment alignment = NGUIText.Alignment.Automatic)
		{
			ConfirmView view = new ConfirmView();
			view.alignment = alignment;
			return Show(view, msg, cmd, okCallback, null, true, null, null, false, null);
		}

		public ConfirmView ShowOkCancelAlert2(string msg, string cmd, ClickCallback okCallback)
		{
			return Show(new ConfirmView2(), msg, cmd, okCallback, null, true, null, null, false, null);
		}

		/// <summary>
		/// Two choices: OK, or the other button.
		/// </summary>
		public ConfirmView ShowSelectOneAlert(string msg, string cmd = ConfirmCommands.SELECT_ONE, ClickCallback okCallback = null,
			string okText = null, ClickCallback cancelCallback = null, string cancelText = null)
		{
			return Show(new ConfirmView(), msg, cmd, okCallback, okText, true, cancelCallback, cancelText, false, null);
		}

		public ConfirmView ShowSelectOneAlert2(string msg, string cmd, ClickCallback okCallback, string okText = null,
			ClickCallback cancelCallback = null, string cancelText = null)
		{
			return Show(new ConfirmView2(), msg, cmd, okCallback, okText, true, cancelCallback, cancelText, false, null);
		}

		public ConfirmView ShowSelectOneAlert3(string msg, string cmd, ClickCallback okCallback, string okText = null,
			ClickCallback cancelCallback = null, string cancelText = null)
		{
			return Show(new ConfirmView3(), msg, cmd, okCallback, okText, true, cancelCallback, cancelText, false, null);
		}

		/// <summary>
		/// OK only.
		/// </summary>
		public ConfirmView ShowOkAlert(string msg, string cmd, ClickCallback okCallback, string okText = null)
		{
			return Show(new ConfirmView(), msg, cmd, okCallback, okText, false, null, null, false, null);
		}

		/// <summary>
		/// OK and a close button.
		/// </summary>
		public ConfirmView ShowOkAlertClose(string msg, string cmd, ClickCallback okCallback, string okText = null)
		{
			return Show(new ConfirmView(), msg, cmd, okCallback, okText, false, null, null, true, null);
		}

		public ConfirmView ShowOkAlertClose2(string msg, string cmd, ClickCallback okCallback, string okText = null)
		{
			return Show(new ConfirmView2(), msg, cmd, okCallback, okText, false, null, null, true, null);
		}

		private ConfirmView Show(ConfirmView view, string msg, string cmd, ClickCallback okCallback, string okText, bool showCancel,
			ClickCallback cancelCallback, string cancelText, bool showClose, ClickCallback closeCallback)
		{
			view.message = msg;
			view.cmd = cmd;
			view.okClickedCallback = okCallback;
			view.okText = okText;
			view.showCancel = showCancel;
			view.cancelClickedCallback = cancelCallback;
			view.cancelText = cancelText;
			view.showClose = showClose;
			view.closeClickedCallback = closeCallback;
			view.Show();
			return view;
		}
	}
}
