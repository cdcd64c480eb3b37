/*
 * Maps a numeric path step type to localized text by looking up a fixed word key for each type.
 */
using com.elrinia.bases.display;

namespace com.game.autoroad
{
    public class PathStepVo
    {
        public int stepType;
        public string targetId;

        /// <summary>
        /// Types 1 to 5 read the key PathStepVo_ plus the type times 100 (type 3 reads
        /// PathStepVo_300). Any other type, including 0, gives an empty string.
        /// </summary>
        internal string stepDesc()
        {
            if (stepType == 1)
            {
                return LanguageManager.GetWord ("PathStepVo_100");
            }
            if (stepType == 2)
            {
                return LanguageManager.GetWord ("PathStepVo_200");
            }
            if (stepType == 3)
            {
                return LanguageManager.GetWord ("PathStepVo_300");
            }
            if (stepType == 4)
            {
                return LanguageManager.GetWord ("PathStepVo_400");
            }
            if (stepType == 5)
            {
                return LanguageManager.GetWord ("PathStepVo_500");
            }
            return string.Empty;
        }
    }
}
