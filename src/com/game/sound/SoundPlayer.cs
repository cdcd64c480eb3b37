using UnityEngine;

namespace com.game.sound
{
    /// <summary>The scene's audio listener, which voice chat turns back on before it plays or records.</summary>
    public class SoundPlayer
    {
        private static AudioListener listener;

        public static AudioListener GetAudioListener()
        {
            if (listener == null)
            {
                listener = Object.FindObjectOfType<AudioListener>();
                if (listener == null)
                    listener = new GameObject("AudioListener").AddComponent<AudioListener>();
            }
            return listener;
        }
    }
}
