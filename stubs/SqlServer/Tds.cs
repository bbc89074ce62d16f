// Stand-in for SQL Server (can't be had here): TDS packets, tokens and the SQL Server types they carry.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SqlServer
{
    /// <summary>Kinds of column sent back: each a TDS type with its length.</summary>
    enum Kind { Guid, Bit, Int1, Int2, Int4, Int8, Float, DateTime, String, Binary }

    class Column { public string Name; public Kind Kind; }

    /// <summary>One TDS message in or out (packets of PacketSize, header of 8 bytes).</summary>
    class TdsStream
    {
        readonly Stream s;
        public int PacketSize = 4096;
        public TdsStream(Stream s) { this.s = s; }

        public byte[] Read(out byte type, out byte status)
        {
            var msg = new MemoryStream();
            type = 0; status = 0;
            bool first = true;
            while (true)
            {
                byte[] h = Exact(8);
                if (first) { type = h[0]; status = h[1]; first = false; }
                msg.Write(Exact(((h[2] << 8) | h[3]) - 8));
                if ((h[1] & 1) != 0) return msg.ToArray();
            }
        }

        byte[] Exact(int n)
        {
            var b = new byte[n];
            for (int o = 0; o < n;)
            {
                int r = s.Read(b, o, n - o);
                if (r <= 0) throw new EndOfStreamException();
                o += r;
            }
            return b;
        }

        public void Write(byte[] data)
        {
            int max = PacketSize - 8, id = 1;
            for (int o = 0; ; o += max)
            {
                int n = Math.Min(max, data.Length - o);
                bool last = o + n >= data.Length;
                s.Write(new byte[] { 4, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, (byte)id++, 0 });
                s.Write(data, o, n);
                if (last) break;
            }
            s.Flush();
        }
    }

    /// <summary>Reads the client's messages (LOGIN7, RPC parameters).</summary>
    class TdsReader
    {
        readonly byte[] b;
        public int Pos;
        public TdsReader(byte[] b, int pos = 0) { this.b = b; Pos = pos; }
        public bool More => Pos < b.Length;
        public byte Byte() => b[Pos++];
        public ushort UShort() { Pos += 2; return BitConverter.ToUInt16(b, Pos - 2); }
        public int Int() { Pos += 4; return BitConverter.ToInt32(b, Pos - 4); }
        public byte[] Bytes(int n) { var r = new byte[n]; Array.Copy(b, Pos, r, 0, n); Pos += n; return r; }
        public string Chars(int n) { Pos += n * 2; return Encoding.Unicode.GetString(b, Pos - n * 2, n * 2); }
        public string BVarChar() => Chars(Byte());
        public string At(int offsetField) => Encoding.Unicode.GetString(b, BitConverter.ToUInt16(b, offsetField), BitConverter.ToUInt16(b, offsetField + 2) * 2);

        /// <summary>Skips ALL_HEADERS (transaction descriptor) at the start of a batch, RPC or TM request.</summary>
        public void SkipHeaders() { int n = Int(); Pos += n - 4; }

        /// <summary>One RPC parameter: name, TYPE_INFO and value, as a .NET value (DBNull for NULL).</summary>
        public KeyValuePair<string, object> Param()
        {
            string name = BVarChar();
            Byte(); // status flags
            byte t = Byte();
            object v;
            switch (t)
            {
                case 0x24: case 0x68: case 0x26: case 0x6D: case 0x6F: case 0x6E: // GUID, BITN, INTN, FLTN, DATETIMN, MONEYN
                    Byte();
                    int n = Byte();
                    v = n == 0 ? DBNull.Value : Fixed(t, Bytes(n));
                    break;
                case 0x38: v = Fixed(0x26, Bytes(4)); break;
                case 0x7F: v = Fixed(0x26, Bytes(8)); break;
                case 0x32: v = Fixed(0x68, Bytes(1)); break;
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: // NVARCHAR, NCHAR, BIGVARCHAR, BIGCHAR
                    {
                        int max = UShort();
                        byte[] coll = Bytes(5);
                        byte[] d = max == 0xFFFF ? Plp() : Short();
                        v = d == null ? DBNull.Value : (object)Text(t == 0xE7 || t == 0xEF, coll, d);
                        break;
                    }
                case 0xA5: case 0xAD: // BIGVARBINARY, BIGBINARY
                    {
                        int max = UShort();
                        byte[] d = max == 0xFFFF ? Plp() : Short();
                        v = d == null ? DBNull.Value : (object)d;
                        break;
                    }
                case 0x23: case 0x63: case 0x22: // TEXT, NTEXT, IMAGE
                    {
                        Int();
                        byte[] coll = t == 0x22 ? null : Bytes(5);
                        int len = Int();
                        byte[] d = len == -1 ? null : Bytes(len);
                        v = d == null ? DBNull.Value : t == 0x22 ? d : (object)Text(t == 0x63, coll, d);
                        break;
                    }
                // Only the listed parameter types are read; decimal, numeric, date, time,
                // datetime2, xml and table-valued parameters, which SQL Server accepts, end here
                // with NotSupportedException.
                default: throw new NotSupportedException("parameter type 0x" + t.ToString("X2"));
            }
            return new KeyValuePair<string, object>(name, v);
        }

        byte[] Short() { int n = UShort(); return n == 0xFFFF ? null : Bytes(n); }

        byte[] Plp()
        {
            Pos += 8;
            if (BitConverter.ToInt64(b, Pos - 8) == -1) return null;
            var m = new MemoryStream();
            for (int n; (n = Int()) != 0;) m.Write(Bytes(n));
            return m.ToArray();
        }

        /// <summary>Non-Unicode text is in the code page of its collation's LCID.</summary>
        static string Text(bool unicode, byte[] coll, byte[] d)
        {
            if (unicode) return Encoding.Unicode.GetString(d);
            int lcid = coll[0] | coll[1] << 8 | (coll[2] & 0x0F) << 16;
            return Encoding.GetEncoding(new CultureInfo(lcid).TextInfo.ANSICodePage).GetString(d);
        }

        static object Fixed(byte t, byte[] d)
        {
            switch (t)
            {
                case 0x24: return new Guid(d);
                case 0x68: return d[0] != 0;
                case 0x6D: return d.Length == 8 ? BitConverter.ToDouble(d) : BitConverter.ToSingle(d);
                case 0x6E:
                    long m = d.Length == 4 ? BitConverter.ToInt32(d) : (long)BitConverter.ToUInt32(d, 4) | (long)BitConverter.ToInt32(d, 0) << 32;
                    return m / 10000m;
                case 0x6F:
                    if (d.Length == 4) return Tds.Epoch.AddDays(BitConverter.ToUInt16(d)).AddMinutes(BitConverter.ToUInt16(d, 2));
                    return Tds.Epoch.AddDays(BitConverter.ToInt32(d)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(d, 4) / 0.3));
                default:
                    return d.Length == 1 ? d[0] : d.Length == 2 ? BitConverter.ToInt16(d) : d.Length == 4 ? BitConverter.ToInt32(d) : (object)BitConverter.ToInt64(d);
            }
        }
    }

    /// <summary>Builds a response: tokens written one after another, sent as one message.</summary>
    class Tds
    {
        public static readonly DateTime Epoch = new DateTime(1900, 1, 1);
        // Chinese_PRC_CI_AS: LCID 2052 (code page 936), so the client's non-Unicode text (SqlDbType.Text) keeps Chinese.
        public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
        public const ushort More = 1, Error = 2, Count = 0x10, Attn = 0x20;
        public readonly MemoryStream Buf = new MemoryStream();
        readonly BinaryWriter w;
        public Tds() { w = new BinaryWriter(Buf, Encoding.Unicode); }

        void BVarChar(string s) { w.Write((byte)s.Length); w.Write(s.ToCharArray()); }
        void UsVarChar(string s) { w.Write((ushort)s.Length); w.Write(s.ToCharArray()); }

        /// <summary>A token with a 2-byte length, written by body.</summary>
        void Token(byte token, Action body)
        {
            w.Write(token);
            long at = Buf.Position;
            w.Write((ushort)0);
            body();
            long end = Buf.Position;
            Buf.Position = at;
            w.Write((ushort)(end - at - 2));
            Buf.Position = end;
        }

        /// <summary>
        /// With ENCRYPTION answered as not supported, no TLS handshake follows, so the login and
        /// every later packet travel unencrypted, whereas a real server set to encryption off still
        /// encrypts the login packet.
        /// </summary>
        public void PreLogin()
        {
            // VERSION 16.0, ENCRYPTION 2 (not supported), INSTOPT, THREADID, MARS off
            byte[][] opts = { new byte[] { 16, 0, 0, 0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            int off = opts.Length * 5 + 1;
            for (int i = 0; i < opts.Length; i++)
            {
                w.Write((byte)i); w.Write((byte)(off >> 8)); w.Write((byte)off); w.Write((byte)0); w.Write((byte)opts[i].Length);
                off += opts[i].Length;
            }
            w.Write((byte)0xFF);
            foreach (var o in opts) w.Write(o);
        }

        public void EnvChange(byte type, string now, string old) => Token(0xE3, () => { w.Write(type); BVarChar(now); BVarChar(old); });

        public void EnvChange(byte type, byte[] now, byte[] old) =>
            Token(0xE3, () => { w.Write(type); w.Write((byte)now.Length); w.Write(now); w.Write((byte)old.Length); w.Write(old); });

        /// <summary>
        /// TDS 7.4 and version 16.0 are sent whatever the client asked for in LOGIN7, where SQL
        /// Server answers with the TDS version it settles on and its own build.
        /// </summary>
        public void LoginAck() => Token(0xAD, () =>
        {
            w.Write((byte)1);
            w.Write(new byte[] { 0x74, 0, 0, 4 }); // TDS 7.4
            BVarChar("Microsoft SQL Server");
            w.Write(new byte[] { 16, 0, 0, 0 });
        });

        public void Err(int number, string message) => Token(0xAA, () =>
        {
            // State is always 1 and class always 16, and the next line sends a fixed server name,
            // an empty procedure name and an error line of 1, where SQL Server fills these in from
            // the actual error.
            w.Write(number); w.Write((byte)1); w.Write((byte)16);
            UsVarChar(message.Length > 4000 ? message.Substring(0, 4000) : message);
            BVarChar("webdisk-sqlserver"); BVarChar(""); w.Write(1);
        });

        /// <summary>DONE (0xFD), DONEPROC (0xFE) or DONEINPROC (0xFF).</summary>
        public void Done(byte token, ushort status, ushort cmd, long rows)
        {
            w.Write(token); w.Write(status); w.Write(cmd); w.Write(rows);
        }

        public void ReturnStatus(int v) { w.Write((byte)0x79); w.Write(v); }

        public void ColMetadata(List<Column> cols)
        {
            w.Write((byte)0x81);
            w.Write((ushort)cols.Count);
            foreach (var c in cols)
            {
                w.Write(0); // user type
                // Every column is reported as nullable, whatever the table declares, unlike SQL
                // Server, which sends each column's real flags.
                w.Write((ushort)0x09); // nullable, updateable unknown
                switch (c.Kind)
                {
                    case Kind.Guid: w.Write((byte)0x24); w.Write((byte)16); break;
                    case Kind.Bit: w.Write((byte)0x68); w.Write((byte)1); break;
                    case Kind.Int1: case Kind.Int2: case Kind.Int4: case Kind.Int8: w.Write((byte)0x26); w.Write((byte)Size(c.Kind)); break;
                    case Kind.Float: w.Write((byte)0x6D); w.Write((byte)8); break;
                    case Kind.DateTime: w.Write((byte)0x6F); w.Write((byte)8); break;
                    // Every string column goes out as NVARCHAR(MAX) with the fixed collation, and
                    // every binary column goes out as VARBINARY(MAX), whatever its declared type
                    // and length, where SQL Server reports the declared type and length.
                    case Kind.String: w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(Collation); break;
                    case Kind.Binary: w.Write((byte)0xA5); w.Write((ushort)0xFFFF); break;
                }
                BVarChar(c.Name);
            }
        }

        static int Size(Kind k) => k == Kind.Int1 ? 1 : k == Kind.Int2 ? 2 : k == Kind.Int4 ? 4 : 8;

        public void Row(List<Column> cols, object[] values)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < cols.Count; i++)
            {
                object v = values[i];
                Kind k = cols[i].Kind;
                if (v == null || v is DBNull)
                {
                    if (k == Kind.String || k == Kind.Binary) w.Write(-1L); else w.Write((byte)0);
                    continue;
                }
                switch (k)
                {
                    case Kind.Guid:
                        w.Write((byte)16);
                        w.Write(v is byte[] g ? g : Guid.Parse(Convert.ToString(v, CultureInfo.InvariantCulture)).ToByteArray());
                        break;
                    case Kind.Bit: w.Write((byte)1); w.Write((byte)(v is string s ? (s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase) ? 1 : 0) : Convert.ToInt64(v) != 0 ? 1 : 0)); break;
                    case Kind.Int1: w.Write((byte)1); w.Write(Convert.ToByte(v)); break;
                    case Kind.Int2: w.Write((byte)2); w.Write(Convert.ToInt16(v)); break;
                    case Kind.Int4: w.Write((byte)4); w.Write(Convert.ToInt32(v)); break;
                    case Kind.Int8: w.Write((byte)8); w.Write(Convert.ToInt64(v)); break;
                    case Kind.Float: w.Write((byte)8); w.Write(Convert.ToDouble(v, CultureInfo.InvariantCulture)); break;
                    case Kind.DateTime:
                        {
                            DateTime d = v is DateTime dt ? dt : DateTime.Parse(Convert.ToString(v, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                            long t = (long)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3);
                            w.Write((byte)8); w.Write((d.Date - Epoch).Days + (int)(t / 25920000)); w.Write((uint)(t % 25920000));
                            break;
                        }
                    default:
                        byte[] b = v as byte[] ?? Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
                        w.Write((long)b.Length);
                        if (b.Length > 0) { w.Write(b.Length); w.Write(b); }
                        w.Write(0);
                        break;
                }
            }
        }
    }
}
