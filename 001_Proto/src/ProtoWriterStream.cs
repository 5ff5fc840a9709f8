// Proto runtime: writes the protobuf wire format to a stream.
using System.IO;

namespace Proto
{
    public class ProtoWriterStream : IObjectInPool
    {
        private Stream m_stream;

        public void set_stream(Stream stream)
        {
            m_stream = stream;
        }

        public void reset()
        {
            m_stream = null;
        }

        public void Flush()
        {
            m_stream.Flush();
        }

        /// <summary>
        /// Gives the writer back to the factory's pool.
        /// </summary>
        public void Dispose()
        {
            ProtoFactory.Instance().writer_pool().push(this);
        }

        public void write_tag(int field, int wire_type)
        {
            write_varint((ulong)((field << 3) | wire_type));
        }

        public void write_varint(ulong val)
        {
            while (val >= 0x80)
            {
                m_stream.WriteByte((byte)(val | 0x80));
                val >>= 7;
            }
            m_stream.WriteByte((byte)val);
        }

        /// <summary>
        /// Little-endian fixed32 (wire type 5) or fixed64 (wire type 1).
        /// </summary>
        public void write_fixed(ulong val, int size)
        {
            for (int i = 0; i < size; i++)
            {
                m_stream.WriteByte((byte)(val >> (8 * i)));
            }
        }

        public void write_bytes(byte[] val)
        {
            write_varint((ulong)val.Length);
            m_stream.Write(val, 0, val.Length);
        }

        /// <summary>
        /// Writes msg length-delimited: its body goes to a scratch block first, so its length is known.
        /// </summary>
        public void write_message(ProtoMessage msg)
        {
            BlockPool blocks = ProtoFactory.Instance().block_pool();
            Stream outer = m_stream;
            MemoryStream block = blocks.pop();
            m_stream = block;
            msg.Serialize(this);
            m_stream = outer;
            write_varint((ulong)block.Length);
            block.WriteTo(outer);
            blocks.push(block);
        }
    }
}
