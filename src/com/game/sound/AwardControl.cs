using com.game.module.test;
using Com.Game.Module.Copy;

namespace com.game.sound
{
    /// <summary>
    /// The end of a won copy: once the hero's win action has played the award screen opens;
    /// closing it leaves the copy.
    /// </summary>
    public class AwardControl : Singleton<AwardControl>
    {
        public void winActionPlayOver()
        {
            if (Singleton<AwardMode>.Instance.award != null)
            {
                Singleton<CopyAwardView>.Instance.OpenView();
            }
        }

        public void AwardEnd()
        {
            Singleton<CopyAwardView>.Instance.CloseView();
            Singleton<CopyMode>.Instance.ApplyQuitCopy();
        }
    }
}
