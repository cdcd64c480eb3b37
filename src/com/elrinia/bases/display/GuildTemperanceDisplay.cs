using com.elrinia.bases.display.character;
using com.game.vo;

namespace com.elrinia.bases.display
{
    /// <summary>
    /// The guardian statue of the guild temple, drawn as a role figure of the guardian's level.
    /// </summary>
    public class GuildTemperanceDisplay : PlayerDisplay
    {
        /// <summary>
        /// The guardian's vo: a role of the first job at the given level, wearing its base model.
        /// </summary>
        public static PlayerVo GetPlayerVo(uint level)
        {
            PlayerVo vo = new PlayerVo();
            vo.job = 1;
            vo.Level = (int)level;
            vo.ModelID = vo.SysRoleBaseInfo.Model;
            vo.ClothUrl = "Model/Role/" + vo.ModelID + "/Model/" + vo.ModelID + ".assetbundle";
            return vo;
        }
    }
}
