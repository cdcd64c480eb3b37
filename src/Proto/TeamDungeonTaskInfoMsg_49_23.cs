using System.Collections.Generic;
using System.IO;

namespace Proto
{
    /// <summary>
    /// 49_23 组队任务信息: the team task taken (0 for none), the cycle reached of how many, the
    /// progress of each target and the NPC it leads to.
    /// </summary>
    public class TeamDungeonTaskInfoMsg_49_23 : BaseProto
    {
        public uint taskId;
        public uint cycle;
        public uint sumCycle;
        public List<PCustomDataType.PTeamTaskTrack> list = new List<PCustomDataType.PTeamTaskTrack>();
        public List<PCustomDataType.PTaskNpc> npcInfo = new List<PCustomDataType.PTaskNpc>();

        public void read(MemoryStream msdata)
        {
            taskId = proto_util.readUInt(msdata);
            cycle = proto_util.readUInt(msdata);
            sumCycle = proto_util.readUInt(msdata);
            PCustomDataType.PTeamTaskTrack.readLoop(msdata, list);
            PCustomDataType.PTaskNpc.readLoop(msdata, npcInfo);
        }

        public static int getCode()
        {
            return 12567;
        }
    }
}
