// Proto runtime: a stack of reusable objects of one type.
using System.Collections.Generic;

namespace Proto
{
    public class ObjectPool<T> : IPool
        where T : IObjectInPool, new()
    {
        private Stack<T> m_free = new Stack<T>();

        /// <summary>
        /// Takes a kept object, or a new one when the pool is empty.
        /// </summary>
        public T pop()
        {
            lock (m_free)
            {
                if (m_free.Count > 0)
                {
                    return m_free.Pop();
                }
            }
            return new T();
        }

        object IPool.pop()
        {
            return pop();
        }

        /// <summary>
        /// Resets obj and keeps it for the next pop.
        /// </summary>
        public void push(T obj)
        {
            obj.reset();
            lock (m_free)
            {
                m_free.Push(obj);
            }
        }
    }
}
