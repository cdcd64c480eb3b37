using com.game.data;
using com.game.manager;

namespace com.game.vo
{
    /// <summary>
    /// The cargo escorted by a convoy task: its figure comes from the task's convoy row.
    /// </summary>
    public class ConvoyTaskVo : BaseRoleVo
    {
        public uint TaskID;
        /// <summary>
        /// The model folder of the cargo: 0 NPC, 1 monster, 2 role.
        /// </summary>
        public byte ModelByte;

        public SysTaskConveyVo SysTaskConveyVo
        {
            get
            {
                foreach (SysTaskConveyVo vo in BaseDataMgr.instance.GetDataListByType<SysTaskConveyVo>())
                {
                    if (vo.taskId == TaskID)
                    {
                        return vo;
                    }
                }
                return null;
            }
        }
    }
}
