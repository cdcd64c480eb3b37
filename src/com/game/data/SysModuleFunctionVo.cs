/*
 * Only nests the eType enum; the class has no fields or methods.
 */
namespace com.game.data
{
    public class SysModuleFunctionVo
    {
        //功能id, 与界面的panelID相同
        public enum eType
        {
            eMount = 125
        }
    }
}
