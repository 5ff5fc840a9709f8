// Proto runtime: the untyped face of ObjectPool<T> that ProtoFactory stores.
namespace Proto
{
    public interface IPool
    {
        object pop();
    }
}
