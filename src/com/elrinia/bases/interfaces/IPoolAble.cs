namespace com.elrinia.bases.interfaces
{
    /// <summary>
    /// 对象池子中对象的回调
    /// </summary>
    public interface IPoolable
    {
        /// <summary>
        /// 在添加到池子之前，清理自己
        /// </summary>
        void getBefore();

        /// <summary>
        /// Releases the object completely, as opposed to getBefore, which only resets it for reuse
        /// in the pool.
        /// </summary>
        void Dispose();
    }
}
