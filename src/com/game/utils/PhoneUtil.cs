/*
 * Static device helpers: trigger a vibration, or keep the screen awake and the app running in
 * background.
 */
namespace com.game.utils
{
    using UnityEngine;

    public class PhoneUtil
    {
        public static void Vibrate()
        {
            Handheld.Vibrate();
        }
    
        public static void DonotSleep()
        {
            Screen.sleepTimeout = UnityEngine.SleepTimeout.NeverSleep;
            Application.runInBackground = true;
        }
    }
}
