using UnityEngine;

namespace com.game.utils
{
    /// <summary>
    /// Writes the frame rate (as Main measures it) to the log every ten seconds.
    /// </summary>
    public class FPS : MonoBehaviour
    {
        private float nextLogTime;

        private void Update()
        {
            if (Time.realtimeSinceStartup >= nextLogTime)
            {
                nextLogTime = Time.realtimeSinceStartup + 10f;
                Debug.Log("FPS: " + Main.FPS.ToString("F1"));
            }
        }
    }
}
