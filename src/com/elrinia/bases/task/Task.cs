namespace com.elrinia.bases.task
{
	/// <summary>
    /// 任务回调任务
    /// </summary>
    /// <param name='task'>Task.</param>
    public delegate void TaskCallback(Task task);
}
