// Proto runtime: reads the protobuf wire format from a stream.
using System.IO;

namespace Proto
{
    public class ProtoReaderStream : IObjectInPool
    {
        private Stream m_stream;
        /// <summary>
        /// Position where the message being read ends: the stream's end, or a nested message's end.
        /// </summary>
        private long m_end;

        public void set_stream(Stream stream)
        {
            m_stream = stream;
            // The first end is the whole stream's length, so set_stream must run before any read,
            // and at_end then means no bytes remain.
            m_end = stream.Length;
        }

        public void reset()
        {
            m_stream = null;
            m_end = 0;
        }

        /// <summary>
        /// Gives the reader back to the factory's pool.
        /// </summary>
        public void Dispose()
        {
            ProtoFactory.Instance().reader_pool().push(this);
        }

        public bool at_end()
        {
            // Inside a nested part, m_end is that part's end, so this reports the end of the part
            // rather than of the stream.
            return m_stream.Position >= m_end;
        }

        public ulong read_varint()
        {
            ulong val = 0;
            for (int shift = 0; ; shift += 7)
            {
                int b = m_stream.ReadByte();
                if (b < 0)
                {
                    throw new EndOfStreamException();
                }
                // Each byte adds its low 7 bits, lowest group first, and a byte below 0x80 ends
                // the value: bytes 0xAC 0x02 give 0x2C | (2 << 7) = 300.
                val |= (ulong)(b & 0x7f) << shift;
                if (b < 0x80)
                {
                    return val;
                }
            }
        }

        public ulong read_fixed(int size)
        {
            ulong val = 0;
            for (int i = 0; i < size; i++)
            {
                int b = m_stream.ReadByte();
                if (b < 0)
                {
                    throw new EndOfStreamException();
                }
                // Byte i lands at bits 8*i, so the value is read little-endian; size 4 reads a
                // fixed32 and size 8 a fixed64.
                val |= (ulong)b << (8 * i);
            }
            return val;
        }

        public byte[] read_bytes()
        {
            byte[] val = new byte[(int)read_varint()];
            int got = 0;
            while (got < val.Length)
            {
                // Read may return fewer bytes than asked for, so this loops until the array is
                // full.
                int n = m_stream.Read(val, got, val.Length - got);
                if (n <= 0)
                {
                    throw new EndOfStreamException();
                }
                got += n;
            }
            return val;
        }

        /// <summary>
        /// Starts a length-delimited part; returns the outer end to hand to end_part.
        /// </summary>
        public long begin_part()
        {
            long outer = m_end;
            // The end is counted from just after the length prefix: at position 10 with a one-byte
            // length of 5, the part ends at 16.
            m_end = (long)read_varint() + m_stream.Position;
            return outer;
        }

        public void end_part(long outer)
        {
            // Jumping to the part's end skips any bytes the message left unread, then the outer
            // end is restored.
            m_stream.Position = m_end;
            m_end = outer;
        }

        public void read_message(ProtoMessage msg)
        {
            long outer = begin_part();
            msg.Deserialize(this);
            end_part(outer);
        }

        /// <summary>
        /// Skips the value of a field that the message does not know.
        /// </summary>
        public void skip(int wire_type)
        {
            switch (wire_type)
            {
                case 0: read_varint(); break;
                case 1: m_stream.Position += 8; break;
                case 2:
                    long len = (long)read_varint();
                    m_stream.Position += len;
                    break;
                case 5: m_stream.Position += 4; break;
                case 3:
                    // A group (wire type 3) is skipped field by field until a tag with wire type 4
                    // closes it; nested groups recurse through skip.
                    for (int tag = (int)read_varint(); (tag & 7) != 4; tag = (int)read_varint())
                    {
                        skip(tag & 7);
                    }
                    break;
                default: throw new InvalidDataException("wire type " + wire_type);
            }
        }
    }
}
