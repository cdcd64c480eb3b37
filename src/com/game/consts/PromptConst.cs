/*
 * Resolves two localized prompt strings once per instance, in the constructor; the readonly fields
 * cannot change after that.
 */
using com.game.data;

namespace com.game.consts
{
    public class PromptConst
    {
        public readonly string BUY_VIGOUR_TIPS;
        public readonly string VIGOUR_NOT_ENOUGH;

        public PromptConst()
        {
            BUY_VIGOUR_TIPS = LanguageManager.GetWord("PromptConst_100");
            VIGOUR_NOT_ENOUGH = LanguageManager.GetWord("PromptConst_200");
        }
    }
}
