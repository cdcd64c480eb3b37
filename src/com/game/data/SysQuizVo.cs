/*
 * Record of one question with two answer strings and an integer bingo field, with no logic.
 */
namespace com.game.data
{
    public class SysQuizVo
    {
        /// <summary>
        /// 唯一码
        /// </summary>
        public uint unikey;

        public int id;

        public string question;

        public string answer_1;

        public string answer_2;

        public int bingo;
    }
}
