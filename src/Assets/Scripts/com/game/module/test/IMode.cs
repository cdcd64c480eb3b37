using com.game.module.test;

namespace Assets.Scripts.com.game.module.test
{
	/// <summary>
	/// What the Lua side sees of a mode: adding and removing data listeners.
	/// </summary>
	public interface IMode
	{
		void AddListener(DataUpateHandler handler);

		void RemoveListener(DataUpateHandler handler);

		void AddListenerWithParam(DataUpateHandlerWithParam handler);

		void RemoveListenerWithParam(DataUpateHandlerWithParam handler);
	}
}
