namespace com.elrinia.bases.task
{
	/// <summary>
	/// A piece of work handed to its TaskCallback when it ends.
	/// </summary>
	public class Task
	{
	}
}
