// Proto runtime: what ObjectPool<T> asks of the objects it keeps.
namespace Proto
{
    public interface IObjectInPool
    {
        /// <summary>
        /// Brings the object back to its freshly constructed state before the pool keeps it.
        /// </summary>
        void reset();
    }
}
