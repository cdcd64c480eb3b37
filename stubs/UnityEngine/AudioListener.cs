// Stand-in for the Unity engine: keeps values, draws nothing.
namespace UnityEngine
{
	/// <summary>The scene's ear; plays nothing here, only keeps whether it is enabled.</summary>
	public class AudioListener : Behaviour
	{
	}
}
