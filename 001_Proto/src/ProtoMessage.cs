// Proto runtime: base of every message. A message is a list of public fields;
// field numbers follow declaration order (1..n) and the protobuf wire format is read and written by
// reflection, cached per type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace Proto
{
    /// <summary>
    /// Subclasses implement IObjectInPool through reset, which ObjectPool.push calls before an
    /// object is kept for reuse; a message's field layout is computed once per concrete type by
    /// fields_of and reused by reset, Serialize and Deserialize.
    /// </summary>
    public class ProtoMessage : IObjectInPool
    {
        /// <summary>
        /// The kind chooses the wire type in wire_type_of and the conversion in write_value,
        /// read_value, is_default and to_bits.
        /// </summary>
        private enum Kind { Int, UInt, Long, ULong, Bool, Enum, Float, Double, String, Bytes, Message }

        /// <summary>
        /// For a List&lt;X&gt; field, type holds the element type X and repeated is set, so kind
        /// describes one element, not the list.
        /// </summary>
        private class Field
        {
            public FieldInfo info;
            public Type type;
            public Kind kind;
            public bool repeated;
        }

        /// <summary>
        /// The cache is shared by every thread and every message type, so each access locks it; a
        /// type is reflected over only on its first use.
        /// </summary>
        private static Dictionary<Type, Field[]> s_fields = new Dictionary<Type, Field[]>();

        private static Field[] fields_of(Type type)
        {
            Field[] fields;
            lock (s_fields)
            {
                if (s_fields.TryGetValue(type, out fields))
                {
                    return fields;
                }
                FieldInfo[] infos = type.GetFields(BindingFlags.Public | BindingFlags.Instance);
                // GetFields returns fields in no guaranteed order, so they are sorted by metadata
                // token, which puts them in declaration order and makes positions stable.
                Array.Sort(infos, (a, b) => a.MetadataToken.CompareTo(b.MetadataToken));
                fields = new Field[infos.Length];
                for (int i = 0; i < infos.Length; i++)
                {
                    Field f = new Field();
                    f.info = infos[i];
                    f.type = infos[i].FieldType;
                    // Only List<> itself marks a field as repeated; any other collection type goes
                    // to kind_of and throws.
                    if (f.type.IsGenericType && f.type.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        f.repeated = true;
                        f.type = f.type.GetGenericArguments()[0];
                    }
                    f.kind = kind_of(f.type);
                    fields[i] = f;
                }
                s_fields[type] = fields;
            }
            return fields;
        }

        private static Kind kind_of(Type t)
        {
            if (t == typeof(int)) return Kind.Int;
            if (t == typeof(uint)) return Kind.UInt;
            if (t == typeof(long)) return Kind.Long;
            if (t == typeof(ulong)) return Kind.ULong;
            if (t == typeof(bool)) return Kind.Bool;
            if (t.IsEnum) return Kind.Enum;
            if (t == typeof(float)) return Kind.Float;
            if (t == typeof(double)) return Kind.Double;
            if (t == typeof(string)) return Kind.String;
            if (t == typeof(byte[])) return Kind.Bytes;
            if (typeof(ProtoMessage).IsAssignableFrom(t)) return Kind.Message;
            // The throw happens during fields_of, which the constructor reaches through reset, so
            // a subclass with an unsupported field type (short, for example) cannot even be
            // constructed; the type is never cached, so every later attempt throws again.
            throw new NotSupportedException(t.FullName);
        }

        /// <summary>
        /// Wire types: 0 varint (integers, bool, enum), 1 fixed64, 2 length-delimited, 5 fixed32.
        /// </summary>
        private static int wire_type_of(Kind kind)
        {
            switch (kind)
            {
                case Kind.Float: return 5;
                case Kind.Double: return 1;
                case Kind.String: case Kind.Bytes: case Kind.Message: return 2;
                default: return 0;
            }
        }

        public ProtoMessage()
        {
            // C# runs a subclass's field initializers before this base constructor, so reset
            // overwrites them; a field declared as "public int x = 5;" starts at 0.
            reset();
        }

        /// <summary>
        /// Numbers 0, strings "", lists empty, nested messages and bytes null.
        /// </summary>
        public void reset()
        {
            foreach (Field f in fields_of(GetType()))
            {
                if (f.repeated)
                {
                    // A new list is assigned rather than the old one cleared, so a list taken out
                    // earlier keeps its items.
                    f.info.SetValue(this, Activator.CreateInstance(f.info.FieldType));
                }
                else if (f.kind == Kind.String)
                {
                    f.info.SetValue(this, "");
                }
                else
                {
                    // Value types get their zero value; nested messages and byte arrays get null.
                    f.info.SetValue(this, f.type.IsValueType ? Activator.CreateInstance(f.type) : null);
                }
            }
        }

        public void Serialize(ProtoWriterStream st)
        {
            Field[] fields = fields_of(GetType());
            // Example: field 1 as an int set to 150 writes tag 0x08, which is (1<<3)|0, and then
            // the varint bytes 0x96 0x01, because the low seven bits 0x16 carry the 0x80
            // continuation bit and 150>>7 is 1.
            for (int i = 0; i < fields.Length; i++)
            {
                Field f = fields[i];
                object val = f.info.GetValue(this);
                if (val == null)
                {
                    continue;
                }
                if (f.repeated)
                {
                    // Repeated values are always written unpacked, one tag per item, even though
                    // Deserialize also accepts packed input.
                    foreach (object item in (IList)val)
                    {
                        if (item != null)
                        {
                            write_value(st, i + 1, f.kind, item);
                        }
                    }
                }
                else if (!is_default(f.kind, val))
                {
                    write_value(st, i + 1, f.kind, val);
                }
            }
        }

        private static bool is_default(Kind kind, object val)
        {
            switch (kind)
            {
                case Kind.String: return ((string)val).Length == 0;
                // A non-null byte array or nested message is always written, even when it is
                // empty, as a zero-length entry.
                case Kind.Bytes: case Kind.Message: return false;
                case Kind.Float: return (float)val == 0f;
                case Kind.Double: return (double)val == 0d;
                default: return to_bits(kind, val) == 0;
            }
        }

        /// <summary>
        /// The varint of an integer kind: signed values are sign-extended, so a negative int takes 10 bytes.
        /// </summary>
        private static ulong to_bits(Kind kind, object val)
        {
            switch (kind)
            {
                case Kind.Int: return (ulong)(long)(int)val;
                case Kind.UInt: return (uint)val;
                case Kind.Long: return (ulong)(long)val;
                case Kind.ULong: return (ulong)val;
                case Kind.Bool: return (bool)val ? 1UL : 0UL;
                // Only Enum reaches this case; its numeric value is sign-extended the same way as
                // Long.
                default: return (ulong)Convert.ToInt64(val);
            }
        }

        private static void write_value(ProtoWriterStream st, int num, Kind kind, object val)
        {
            // The tag comes first for every kind; write_message then writes the length and the
            // body after it.
            st.write_tag(num, wire_type_of(kind));
            switch (kind)
            {
                case Kind.Float: st.write_fixed((uint)BitConverter.SingleToInt32Bits((float)val), 4); break;
                case Kind.Double: st.write_fixed((ulong)BitConverter.DoubleToInt64Bits((double)val), 8); break;
                case Kind.String: st.write_bytes(Encoding.UTF8.GetBytes((string)val)); break;
                case Kind.Bytes: st.write_bytes((byte[])val); break;
                case Kind.Message: st.write_message((ProtoMessage)val); break;
                default: st.write_varint(to_bits(kind, val)); break;
            }
        }

        /// <summary>
        /// Reads fields up to the reader's current end. Repeated scalars are taken packed or unpacked;
        /// unknown fields and fields of an unexpected wire type are skipped.
        /// </summary>
        public void Deserialize(ProtoReaderStream st)
        {
            Field[] fields = fields_of(GetType());
            while (!st.at_end())
            {
                ulong tag = st.read_varint();
                int num = (int)(tag >> 3);
                // Example: tag byte 0x12 gives field 2 with wire type 2.
                int wire = (int)(tag & 7);
                // Field number 0 and numbers beyond the declared fields have no Field, so they are
                // skipped.
                Field f = num >= 1 && num <= fields.Length ? fields[num - 1] : null;
                int expected = f == null ? -1 : wire_type_of(f.kind);
                // A repeated field also accepts wire type 2 as a packed block. For strings, bytes
                // and messages the expected type is already 2, so each entry is read as a single
                // element.
                if (f == null || (wire != expected && !(f.repeated && wire == 2)))
                {
                    st.skip(wire);
                    continue;
                }
                if (!f.repeated)
                {
                    // A repeated occurrence of a singular field replaces the earlier value. A
                    // nested message is rebuilt, not merged.
                    f.info.SetValue(this, read_value(st, f));
                    continue;
                }
                IList list = (IList)f.info.GetValue(this);
                // The list can be null only if a caller replaced it after reset.
                if (list == null)
                {
                    list = (IList)Activator.CreateInstance(f.info.FieldType);
                    f.info.SetValue(this, list);
                }
                if (wire == expected)
                {
                    list.Add(read_value(st, f));
                    continue;
                }
                // Packed elements are read back to back until at_end, between begin_part and
                // end_part; the value returned by begin_part is passed back to end_part.
                long outer = st.begin_part();
                while (!st.at_end())
                {
                    list.Add(read_value(st, f));
                }
                st.end_part(outer);
            }
        }

        private static object read_value(ProtoReaderStream st, Field f)
        {
            switch (f.kind)
            {
                // The 64-bit varint is truncated to its low 32 bits, so the ten-byte sign-extended
                // form of -1 reads back as -1.
                case Kind.Int: return (int)st.read_varint();
                case Kind.UInt: return (uint)st.read_varint();
                case Kind.Long: return (long)st.read_varint();
                case Kind.ULong: return st.read_varint();
                // Any nonzero varint reads as true.
                case Kind.Bool: return st.read_varint() != 0;
                // Enum.ToObject does not check that the number is a defined member, so unknown
                // enum values are kept as they are.
                case Kind.Enum: return Enum.ToObject(f.type, (long)st.read_varint());
                case Kind.Float: return BitConverter.Int32BitsToSingle((int)st.read_fixed(4));
                case Kind.Double: return BitConverter.Int64BitsToDouble((long)st.read_fixed(8));
                case Kind.String: return Encoding.UTF8.GetString(st.read_bytes());
                case Kind.Bytes: return st.read_bytes();
                default:
                    // Only Kind.Message reaches this case. It needs a parameterless constructor,
                    // which starts the nested message reset before it is filled.
                    ProtoMessage msg = (ProtoMessage)Activator.CreateInstance(f.type);
                    st.read_message(msg);
                    return msg;
            }
        }
    }
}
