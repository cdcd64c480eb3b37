namespace com.game.module.Task
{
    /// <summary>
    /// A flight to a task's spot: once the player stands within two tiles of (tx, ty) on mapId,
    /// the task goes on.
    /// </summary>
    public class TaskFlyVo
    {
        public uint mapId;
        public int tx;
        public int ty;
        public TaskVo task;

        public TaskFlyVo(uint mapId, int tx, int ty, TaskVo task)
        {
            this.mapId = mapId;
            this.tx = tx;
            this.ty = ty;
            this.task = task;
        }
    }
}
