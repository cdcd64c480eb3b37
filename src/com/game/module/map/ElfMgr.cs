using System.Collections.Generic;
using com.game;
using com.game.module.test;
using com.game.vo;
using com.elrinia.bases.display.character;

namespace com.game.module.map
{
    /// <summary>
    /// The escorted spirits (convoys) on the map: who robbed one and how often.
    /// </summary>
    public class ElfMgr : BaseMode<ElfMgr>
    {
        public void SetData(ulong id, List<ulong> robRoles, byte times)
        {
            ElfDisplay display = AppMap.Instance.GetDisplay(id.ToString(), EntityType.EntityType_Elf) as ElfDisplay;
            if (display == null)
            {
                return;
            }
            ElfVo vo = display.GetMeVoByType<ElfVo>();
            vo.robRoles = robRoles;
            vo.RobbedTimes = times;
        }
    }
}
