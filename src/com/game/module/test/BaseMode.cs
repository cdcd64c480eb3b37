using Assets.Scripts.com.game.module.test;

namespace com.game.module.test
{
	/// <summary>
	/// Base of the data modes: holds the data of one module and tells the listening views when it
	/// changes, with the mode itself as sender and a code naming what changed.
	/// </summary>
	public class BaseMode<T> : Singleton<T>, IMode where T : new()
	{
		public event DataUpateHandler dataUpdated;
		public event DataUpateHandlerWithParam dataUpdatedWithParam;

		/// <summary>
		/// Whether the module has something to point out to the player (a red dot).
		/// </summary>
		public virtual bool ShowTips { get; set; }

		public void DataUpdate(int code)
		{
			if (dataUpdated != null)
			{
				dataUpdated(this, code);
			}
		}

		public void DataUpdateWithParam(int code, object param = null)
		{
			if (dataUpdatedWithParam != null)
			{
				dataUpdatedWithParam(this, code, param);
			}
		}

		public void AddListener(DataUpateHandler handler)
		{
			dataUpdated += handler;
		}

		public void RemoveListener(DataUpateHandler handler)
		{
			dataUpdated -= handler;
		}

		public void AddListenerWithParam(DataUpateHandlerWithParam handler)
		{
			dataUpdatedWithParam += handler;
		}

		public void RemoveListenerWithParam(DataUpateHandlerWithParam handler)
		{
			dataUpdatedWithParam -= handler;
		}
	}
}
