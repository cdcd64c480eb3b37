namespace com.game.module.test
{
	/// <summary>
	/// One shared instance per type, made on first use. Controls, modes and views all derive from
	/// it, so X.Instance and Singleton&lt;X&gt;.Instance are the same object.
	/// </summary>
	public class Singleton<T> where T : new()
	{
		private static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new T();
				}
				return instance;
			}
		}

		/// <summary>
		/// Drops the state kept by the instance (on logout and the like).
		/// </summary>
		public virtual void Clear()
		{
		}
	}
}
