
namespace com.game.module.test
{
	/// <summary>
	/// Receives the sender and an int code saying which data changed.
	/// </summary>
	public delegate void DataUpateHandler(object sender, int code);
	/// <summary>
	/// Same as DataUpateHandler but with an extra payload.
	/// </summary>
	public delegate void DataUpateHandlerWithParam(object sender, int code, object param);
}
