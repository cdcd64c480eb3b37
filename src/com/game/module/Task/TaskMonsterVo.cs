/*
 * Holds a task id, a monster id and a world position, which the constructor copies into public
 * fields.
 */
namespace com.game.module.Task
{
    public class TaskMonsterVo
    {
        public uint TaskId;
        public uint monsterId;
        public UnityEngine.Vector3 monsterPos;
        public TaskMonsterVo(uint TaskId, uint monsterId, UnityEngine.Vector3 monsterPos)
        {
            this.TaskId = TaskId;
            this.monsterId = monsterId;
            this.monsterPos = monsterPos;
        }
    }
}
