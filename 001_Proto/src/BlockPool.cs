// Proto runtime: scratch buffers in which ProtoWriterStream writes nested
// messages before their length is known.
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class BlockPool
    {
        private Stack<MemoryStream> m_free = new Stack<MemoryStream>();

        public MemoryStream pop()
        {
            lock (m_free)
            {
                if (m_free.Count > 0)
                {
                    return m_free.Pop();
                }
            }
            return new MemoryStream();
        }

        public void push(MemoryStream block)
        {
            block.SetLength(0);
            lock (m_free)
            {
                m_free.Push(block);
            }
        }
    }
}
