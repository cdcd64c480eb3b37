namespace com.game.module.test
{
	/// <summary>
	/// Base of the network controls: the constructor registers the control's handlers through
	/// NetListener, so a control listens as soon as its Instance exists.
	/// </summary>
	public class BaseControl<T> : Singleton<T> where T : new()
	{
		public BaseControl()
		{
			NetListener();
		}

		/// <summary>
		/// 注册网络监听
		/// </summary>
		protected virtual void NetListener()
		{
		}
	}
}
