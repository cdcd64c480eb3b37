using System.Collections.Generic;
using System.IO;

namespace Proto
{
    /// <summary>
    /// 6_2 接受任务: the result and the task taken, whether it can be handed in at once (state
    /// 1), its star, the NPC it leads to and the seconds left.
    /// </summary>
    public class TaskAcceptMsg_6_2 : BaseProto
    {
        public ushort code;
        public uint taskId;
        public byte state;
        public uint star;
        public List<PCustomDataType.PTaskNpc> npcInfo = new List<PCustomDataType.PTaskNpc>();
        public uint remainTime;

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            taskId = proto_util.readUInt(msdata);
            state = proto_util.readUByte(msdata);
            star = proto_util.readUInt(msdata);
            PCustomDataType.PTaskNpc.readLoop(msdata, npcInfo);
            remainTime = proto_util.readUInt(msdata);
        }

        public static int getCode()
        {
            return 1538;
        }
    }

    /// <summary>
    /// 6_4 提交任务: the result, the task handed in, the next main task and the tasks that can
    /// be taken now.
    /// </summary>
    public class TaskCommitMsg_6_4 : BaseProto
    {
        public ushort code;
        public uint taskId;
        public uint nextId;
        public List<uint> visible = new List<uint>();

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            taskId = proto_util.readUInt(msdata);
            nextId = proto_util.readUInt(msdata);
            proto_util.readLoopUInt(msdata, visible);
        }

        public static int getCode()
        {
            return 1540;
        }
    }
}
