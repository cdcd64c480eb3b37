using UnityEngine;

namespace com.elrinia.bases.debug
{
    /// <summary>
    /// Where the game's own log lines go: the engine's console.
    /// </summary>
    public class FenvalioLogicProxy
    {
        public static void Log(string str)
        {
            Debug.Log(str);
        }
    }
}
