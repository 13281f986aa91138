/*
 * Turns the values a pipe message carries into tagged bytes and back, recursing into object arrays
 * so that a whole request or reply is one nested value. Encode and Decode are the entry points.
 * Compress wraps bytes that are already encoded in a deflated envelope, and Read unwraps that
 * envelope by its tag, so a decoder needs no separate step for compressed messages. Numbers use
 * BinaryWriter's little-endian layout, and both ends must agree on every tag.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Dallerex.Remote
{
    /// <summary>
    /// The pipe's payload codec: a value is a tag byte and its data: 0 null, 1 DBNull, 2 bool,
    /// 3 byte, 4 short, 5 int, 6 long, 7 float, 8 double, 9 decimal, 10 string (UTF-8), 11
    /// DateTime (ticks), 12 Guid, 13 byte[], 14 object[], 15 a deflated value. A request is
    /// object[] { command, args... }; a reply object[] { 0, results... } or { 1, errors }. The
    /// agent stand-in (stubs/lib/Agent) is built with this same file.
    /// </summary>
    internal static class PipeCodec
    {
        public static byte[] Encode(object value)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryWriter writer = new BinaryWriter(stream);
                Write(writer, value);
                // Flush pushes anything the writer still holds into the stream before its bytes
                // are copied out.
                writer.Flush();
                return stream.ToArray();
            }
        }

        /// <summary>
        /// An encoded value deflated: tag 15, the encoded length, the deflated length and the
        /// deflated bytes. Level 1 to 5 favours speed, other levels size (-1: default).
        /// </summary>
        public static byte[] Compress(byte[] encoded, int level)
        {
            MemoryStream deflated = new MemoryStream();
            // The stream is left open so the deflated bytes stay readable after disposal, which
            // writes the final block. Level 3 maps to Fastest, while 9 or -1 maps to Optimal.
            using (DeflateStream deflate = new DeflateStream(deflated, level >= 1 && level <= 5 ? CompressionLevel.Fastest : CompressionLevel.Optimal, true))
            {
                deflate.Write(encoded, 0, encoded.Length);
            }
            // Nine header bytes are the tag and two int32 lengths. For example, 100000 encoded
            // bytes deflated to 20000 give a 20009-byte result.
            byte[] result = new byte[9 + deflated.Length];
            result[0] = 15;
            BitConverter.GetBytes(encoded.Length).CopyTo(result, 1);
            BitConverter.GetBytes((int)deflated.Length).CopyTo(result, 5);
            // GetBuffer can return an array longer than the data, so only Length bytes are copied.
            Array.Copy(deflated.GetBuffer(), 0, result, 9, (int)deflated.Length);
            return result;
        }

        public static object Decode(byte[] data)
        {
            // Only the first value is read, and any bytes after it are ignored.
            return Read(new BinaryReader(new MemoryStream(data)));
        }

        private static void Write(BinaryWriter w, object value)
        {
            if (value is sbyte || value is ushort || value is char || value is uint || value is ulong)
            {
                // Types without a tag of their own are widened: a char becomes a one-character
                // string, a ulong becomes a decimal so values above long.MaxValue fit, and the
                // rest become long. A uint therefore comes back as a long.
                value = value is char ? (object)value.ToString() : value is ulong ? (object)Convert.ToDecimal(value) : Convert.ToInt64(value);
            }
            if (value == null)
            {
                w.Write((byte)0);
            }
            else if (value == DBNull.Value)
            {
                w.Write((byte)1);
            }
            else if (value is bool)
            {
                w.Write((byte)2);
                w.Write((bool)value);
            }
            else if (value is byte)
            {
                w.Write((byte)3);
                w.Write((byte)value);
            }
            else if (value is short)
            {
                w.Write((byte)4);
                w.Write((short)value);
            }
            else if (value is int)
            {
                w.Write((byte)5);
                w.Write((int)value);
            }
            else if (value is long)
            {
                w.Write((byte)6);
                w.Write((long)value);
            }
            else if (value is float)
            {
                w.Write((byte)7);
                w.Write((float)value);
            }
            else if (value is double)
            {
                w.Write((byte)8);
                w.Write((double)value);
            }
            else if (value is decimal)
            {
                w.Write((byte)9);
                // GetBits yields four ints, and the case 9 reader rebuilds the decimal from them
                // in the same order.
                foreach (int part in decimal.GetBits((decimal)value))
                {
                    w.Write(part);
                }
            }
            else if (value is string)
            {
                byte[] bytes = Encoding.UTF8.GetBytes((string)value);
                w.Write((byte)10);
                // The prefix counts UTF-8 bytes, not characters, so "é" is written with length 2.
                w.Write(bytes.Length);
                w.Write(bytes);
            }
            else if (value is DateTime)
            {
                w.Write((byte)11);
                w.Write(((DateTime)value).Ticks);
            }
            else if (value is Guid)
            {
                w.Write((byte)12);
                // A Guid is always 16 bytes, so no length prefix is written; Read takes exactly
                // 16.
                w.Write(((Guid)value).ToByteArray());
            }
            else if (value is byte[])
            {
                w.Write((byte)13);
                w.Write(((byte[])value).Length);
                w.Write((byte[])value);
            }
            else if (value is object[])
            {
                object[] values = (object[])value;
                w.Write((byte)14);
                // The element count comes first, and then each element is written with its own
                // tag, so arrays can nest.
                w.Write(values.Length);
                foreach (object item in values)
                {
                    Write(w, item);
                }
            }
            else
            {
                // Null was handled first, so GetType is safe to call here.
                throw new ArgumentException("The pipe cannot carry a value of type " + value.GetType().Name);
            }
        }

        private static object Read(BinaryReader r)
        {
            // On truncated data, ReadByte and the later reads throw EndOfStreamException.
            byte tag = r.ReadByte();
            switch (tag)
            {
                case 0: return null;
                case 1: return DBNull.Value;
                case 2: return r.ReadBoolean();
                case 3: return r.ReadByte();
                case 4: return r.ReadInt16();
                case 5: return r.ReadInt32();
                case 6: return r.ReadInt64();
                case 7: return r.ReadSingle();
                case 8: return r.ReadDouble();
                case 9: return new decimal(new[] { r.ReadInt32(), r.ReadInt32(), r.ReadInt32(), r.ReadInt32() });
                case 10: return Encoding.UTF8.GetString(r.ReadBytes(r.ReadInt32()));
                // Only ticks are carried, so the DateTime comes back with Kind Unspecified
                // whatever it was when sent.
                case 11: return new DateTime(r.ReadInt64());
                case 12: return new Guid(r.ReadBytes(16));
                case 13: return r.ReadBytes(r.ReadInt32());
                case 14:
                    object[] values = new object[r.ReadInt32()];
                    for (int i = 0; i < values.Length; i++)
                    {
                        values[i] = Read(r);
                    }
                    return values;
                case 15:
                    // The first length sizes the inflated buffer, and the second says how many
                    // deflated bytes to take.
                    byte[] encoded = new byte[r.ReadInt32()];
                    using (DeflateStream inflate = new DeflateStream(new MemoryStream(r.ReadBytes(r.ReadInt32())), CompressionMode.Decompress))
                    {
                        // The loop stops when Read returns 0. Read starts at 1 so the first pass
                        // runs, and once the buffer is full a zero-count read ends the loop.
                        for (int done = 0, read = 1; read > 0; done += read)
                        {
                            read = inflate.Read(encoded, done, encoded.Length - done);
                        }
                    }
                    // The inflated bytes hold a complete encoded value, which is decoded as a
                    // fresh message.
                    return Read(new BinaryReader(new MemoryStream(encoded)));
                default:
                    throw new InvalidDataException("Unknown value tag " + tag);
            }
        }
    }
}
