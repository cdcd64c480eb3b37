namespace com.game.vo.currency
{
    public class ActiveWidget
    {
        /// <summary>
        /// Activity buttons of the main screen by the panel each opens (ExperienceMode.UpdateActBtn
        /// opens its type through UIGuideConst).
        /// </summary>
        public class ActType
        {
            public const int WEDDING = 112;
        }
    }
}
