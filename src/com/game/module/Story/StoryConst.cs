using com.game.vo;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// Story texts: "{name}" in a line stands for the player's name.
    /// </summary>
    public class StoryConst
    {
        public static string ConvertTalkString(string words, string defaultWords)
        {
            if (string.IsNullOrEmpty(words))
            {
                return defaultWords;
            }
            return words.Replace("{name}", MeVo.instance.Name);
        }
    }
}
