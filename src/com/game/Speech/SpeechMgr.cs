using com.game.module.test;
using com.game.sound;

namespace Com.Game.Speech
{
    /// <summary>
    /// The spoken lines of a fight: an assassin taunts when the player falls, while its voice is
    /// on (IsAssassinSpeech).
    /// </summary>
    public class SpeechMgr : Singleton<SpeechMgr>
    {
        public enum SpeechID
        {
            ASSASSIN_DIED = 1,
        }

        public bool IsAssassinSpeech;


        public void PlaySpeech(int speechId)
        {
            Singleton<SoundMgr>.Instance.PlayUIAudio("speech_" + speechId);
        }
    }
}
