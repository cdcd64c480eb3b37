/*
 * Pairs a skill id with an open flag and loads that id's base skill record on first access, then
 * reuses it even if id later changes.
 */
using com.game.data;
using com.game.manager;

namespace com.game.vo
{
    public class TrumpNormalSkillVo
    {
        public uint id;
        public bool isOpen;

        private SysSkillBaseVo _skillInfo;

        public SysSkillBaseVo skillInfo
        {
            get
            {
                if (_skillInfo == null)
                {
                    _skillInfo = BaseDataMgr.instance.GetSysSkillBaseVo(id);
                }
                return _skillInfo;
            }
        }
    }
}
