using com.game.module.login.rolecreate;
using com.game.module.test;

namespace Com.Game.Module.Arena
{
    /// <summary>
    /// Arena state the daily activity list reads for its red dot (a history reward to see, a
    /// reward to take, a challenge left), and the name a robot challenger shows.
    /// </summary>
    public class ArenaMode : BaseMode<ArenaMode>
    {
        public bool isShowHistoryRed;
        public bool CanGet;
        public bool IsChallengVal;

        /// <summary>
        /// A challenger without a name (a robot) gets the random name its sex and id give.
        /// </summary>
        public static string GetChallengerName(byte sex, ulong id, string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                return name;
            }
            return Singleton<RoleRandomNameMode>.Instance.getRandomName(sex, id);
        }
    }
}
