// Stand-in for SQL Server (can't be had here): a TDS server on 127.0.0.1 that runs the project's T-SQL on SQLite,
// one file per database in <dataDir>. Usage: SqlServer <port> <dataDir> <schemaDir>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace SqlServer
{
    static class Program
    {
        public static string DataDir, SchemaDir;
        public static readonly Dictionary<short, Session> Sessions = new Dictionary<short, Session>();
        static readonly object createLock = new object();

        static void Main(string[] args)
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            DataDir = Path.GetFullPath(args[1]);
            SchemaDir = Path.GetFullPath(args.Length > 2 ? args[2] : "db");
            Directory.CreateDirectory(DataDir);
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("SQL Server stand-in on 127.0.0.1:" + args[0] + ", data in " + DataDir);
            for (short spid = 51; ; spid = (short)(spid == short.MaxValue ? 51 : spid + 1))
            {
                var s = new Session(listener.AcceptTcpClient(), spid);
                lock (Sessions) Sessions[spid] = s;
                new Thread(s.Run) { IsBackground = true }.Start();
            }
        }

        /// <summary>Opens a database's SQLite file; a new one other than master gets schema.sql and seed.sql.</summary>
        public static SqliteConnection Open(string db)
        {
            string path = Path.Combine(DataDir, db + ".db");
            lock (createLock)
            {
                bool isNew = !File.Exists(path);
                var c = Connect(path);
                // A missing database file is created and, except for master, loaded from
                // schema.sql and seed.sql. SQL Server refuses a login or USE naming a database
                // that does not exist.
                if (isNew && !db.Equals("master", StringComparison.OrdinalIgnoreCase)) Load(c);
                return c;
            }
        }

        public static SqliteConnection Connect(string path, bool readOnly = false)
        {
            var c = new SqliteConnection(new SqliteConnectionStringBuilder
            {
                DataSource = path, Pooling = false, Mode = readOnly ? SqliteOpenMode.ReadOnly : SqliteOpenMode.ReadWriteCreate
            }.ToString());
            c.Open();
            if (!readOnly) Exec(c, "PRAGMA journal_mode=WAL; PRAGMA foreign_keys=ON; PRAGMA busy_timeout=30000;");
            c.CreateFunction("getdate", () => Format(DateTime.Now));
            c.CreateFunction("newid", () => Guid.NewGuid().ToString());
            return c;
        }

        public static void Exec(SqliteConnection c, string sql, string param = null, object value = null)
        {
            using var cmd = c.CreateCommand();
            cmd.CommandText = sql;
            if (param != null) cmd.Parameters.AddWithValue(param, value);
            cmd.ExecuteNonQuery();
        }

        public static string Format(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);

        static void Load(SqliteConnection c)
        {
            foreach (string f in new[] { "schema.sql", "seed.sql" })
            {
                string path = Path.Combine(SchemaDir, f);
                if (!File.Exists(path)) { Console.WriteLine("skipped (missing): " + path); continue; }
                Exec(c, "BEGIN");
                foreach (string batch in Sql.Batches(File.ReadAllText(path)))
                    foreach (string st in Sql.Split(batch))
                    {
                        if (Regex.IsMatch(st, @"^\s*(set|use|create\s+database)\b", RegexOptions.IgnoreCase)) continue;
                        foreach (string q in Sql.Translate(st))
                        {
                            try { Exec(c, q); }
                            catch (SqliteException e) { Console.Error.WriteLine(f + ": " + e.Message + "\n  " + q.Trim()); }
                        }
                    }
                Exec(c, "COMMIT");
                Console.WriteLine("loaded " + path);
            }
        }
    }

    /// <summary>One client connection (a SQL Server session with its spid) and its SQLite connection.</summary>
    class Session
    {
        readonly TcpClient client;
        readonly TdsStream io;
        public readonly short Spid;
        public string Db;
        string loginDb;
        SqliteConnection conn;
        long tranId;
        static long lastTran;
        bool killed;
        const RegexOptions I = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        public Session(TcpClient c, short spid)
        {
            client = c; Spid = spid; io = new TdsStream(c.GetStream());
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    byte[] m = io.Read(out byte type, out byte status);
                    lock (this)
                    {
                        if (killed) return;
                        var o = new Tds();
                        try
                        {
                            if ((status & 0x08) != 0) Reset();
                            Handle(type, m, o);
                        }
                        catch (Exception e)
                        {
                            o = new Tds();
                            o.Err(50000, e.Message);
                            o.Done(0xFD, Tds.Error, 0, 0);
                        }
                        io.Write(o.Buf.ToArray());
                        if (type == 0x10 && conn != null) io.PacketSize = Math.Max(512, BitConverter.ToInt32(m, 8));
                    }
                }
            }
            catch (Exception) { }
            finally { lock (this) Close(); }
        }

        public void Close()
        {
            killed = true;
            conn?.Dispose();
            conn = null;
            client.Close();
            lock (Program.Sessions) Program.Sessions.Remove(Spid);
        }

        void Handle(byte type, byte[] m, Tds o)
        {
            var r = new TdsReader(m);
            switch (type)
            {
                case 0x12: o.PreLogin(); break;
                case 0x10:
                    // Any login is accepted, and the user name and password are never read, unlike
                    // SQL Server, which rejects bad credentials.
                    loginDb = r.At(68);
                    if (loginDb == "") loginDb = "master";
                    Use(loginDb);
                    o.EnvChange(1, Db, "master");
                    o.EnvChange(7, Tds.Collation, new byte[0]);
                    o.EnvChange(4, BitConverter.ToInt32(m, 8).ToString(), "4096");
                    o.LoginAck();
                    o.Done(0xFD, 0, 0, 0);
                    break;
                case 0x01:
                    r.SkipHeaders();
                    Batch(Encoding.Unicode.GetString(m, r.Pos, m.Length - r.Pos), new List<KeyValuePair<string, object>>(), o, false);
                    break;
                case 0x03:
                    {
                        r.SkipHeaders();
                        int len = r.UShort();
                        string proc = len == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "?") : r.Chars(len);
                        // Only sp_executesql runs. SQL Server executes any stored procedure called
                        // by RPC.
                        if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)) throw new NotSupportedException("procedure " + proc);
                        r.UShort();
                        var ps = new List<KeyValuePair<string, object>>();
                        while (r.More) ps.Add(r.Param());
                        Batch((string)ps[0].Value, ps.Skip(2).ToList(), o, true);
                        break;
                    }
                case 0x0E:
                    {
                        r.SkipHeaders();
                        int req = r.UShort();
                        var id = BitConverter.GetBytes(tranId);
                        // Only begin, commit and rollback requests are handled, and any other
                        // request throws. SQL Server also serves save points and distributed
                        // transaction requests.
                        if (req == 5)
                        {
                            Program.Exec(conn, "BEGIN IMMEDIATE");
                            tranId = Interlocked.Increment(ref lastTran);
                            o.EnvChange(8, BitConverter.GetBytes(tranId), new byte[0]);
                        }
                        else if (req == 7 || req == 8)
                        {
                            if (tranId != 0) Program.Exec(conn, req == 7 ? "COMMIT" : "ROLLBACK");
                            tranId = 0;
                            o.EnvChange((byte)(req == 7 ? 9 : 10), new byte[0], id);
                        }
                        else throw new NotSupportedException("transaction request " + req);
                        o.Done(0xFD, 0, 0, 0);
                        break;
                    }
                case 0x06: o.Done(0xFD, Tds.Attn, 0, 0); break;
                default: throw new NotSupportedException("message type " + type);
            }
        }

        /// <summary>sp_reset_connection (a pooled connection taken again): back out of a transaction and to the login database.</summary>
        void Reset()
        {
            // Only the transaction and the database are reset here. SQL Server's connection reset
            // also clears SET options, temporary tables and other session state.
            if (tranId != 0) Program.Exec(conn, "ROLLBACK");
            tranId = 0;
            if (!Db.Equals(loginDb, StringComparison.OrdinalIgnoreCase)) Use(loginDb);
        }

        void Use(string db)
        {
            if (tranId != 0) throw new InvalidOperationException("USE is not allowed in a transaction");
            var c = Program.Open(db);
            conn?.Dispose();
            conn = c;
            Db = db;
        }

        void Batch(string sql, List<KeyValuePair<string, object>> ps, Tds o, bool rpc)
        {
            byte done = rpc ? (byte)0xFF : (byte)0xFD;
            ushort status = 0;
            foreach (string st in Sql.Split(sql))
            {
                long mark = o.Buf.Length;
                try { Statement(st.Trim(), ps, o, done); }
                catch (Exception e)
                {
                    o.Buf.SetLength(mark); // drop a result set cut short
                    Console.Error.WriteLine("spid " + Spid + ": " + e.Message + "\n  " + st.Trim());
                    var x = e as SqliteException;
                    int code = x?.SqliteExtendedErrorCode ?? 0;
                    o.Err(code == 787 ? 547 : code == 1555 || code == 2067 ? 2627 : code == 1299 ? 515 : e is SqlError q ? q.Number : 50000, e.Message);
                    o.Done(done, Tds.Error | Tds.More, 0, 0);
                    status = Tds.Error;
                    // The first failing statement ends the whole batch. In SQL Server, errors such
                    // as constraint violations end only their own statement and the batch goes on.
                    break;
                }
            }
            if (rpc) { o.ReturnStatus(0); o.Done(0xFE, status, 0, 0); }
            else o.Done(0xFD, status, 0, 0);
        }

        void Statement(string s, List<KeyValuePair<string, object>> ps, Tds o, byte done)
        {
            Match m;
            if ((m = Regex.Match(s, @"^use\s+\[?(\w+)\]?$", I)).Success)
            {
                string old = Db;
                Use(m.Groups[1].Value);
                o.EnvChange(1, Db, old);
            }
            else if ((m = Regex.Match(s, @"^backup\s+database\s+\[?(\w+)\]?\s+to\s+disk\s*=\s*(.+)$", I)).Success)
            {
                using var c = Program.Open(m.Groups[1].Value);
                // The backup is a SQLite copy made by VACUUM INTO, not a SQL Server backup set,
                // and restore below reads only such files.
                Program.Exec(c, "VACUUM INTO @file", "@file", Arg(m.Groups[2].Value, ps));
            }
            else if ((m = Regex.Match(s, @"^restore\s+database\s+\[?(\w+)\]?\s+from\s+disk\s*=\s*(.+?)(\s+with\s+\w+)?$", I)).Success)
            {
                string db = m.Groups[1].Value, file = Arg(m.Groups[2].Value, ps);
                if (SpidsOn(db).Count > 0)
                    throw new SqlError(3101, "Exclusive access could not be obtained because the database is in use.");
                if (!File.Exists(file)) throw new SqlError(3201, "Cannot open backup device '" + file + "'.");
                using var src = Program.Connect(file, true);
                using var dst = Program.Open(db);
                src.BackupDatabase(dst);
            }
            else if ((m = Regex.Match(s, @"sysprocesses.*\bname\s*=\s*N?'([^']*)'", I)).Success)
            {
                List<short> spids = SpidsOn(m.Groups[1].Value);
                var cols = new List<Column> { new Column { Name = "spid", Kind = Kind.Int2 } };
                o.ColMetadata(cols);
                foreach (short sp in spids) o.Row(cols, new object[] { sp });
                o.Done(done, Tds.More | Tds.Count, 0xC1, spids.Count);
                return;
            }
            else if ((m = Regex.Match(s, @"^kill\s+(\d+)$", I)).Success)
            {
                Session x;
                lock (Program.Sessions) Program.Sessions.TryGetValue(short.Parse(m.Groups[1].Value), out x);
                if (x == null) throw new SqlError(6106, "Process ID " + m.Groups[1].Value + " is not an active process ID.");
                if (x == this) throw new SqlError(6104, "Cannot use KILL to kill your own process.");
                lock (x) x.Close();
            }
            else if (!Regex.IsMatch(s, @"^set\s", I))
            {
                foreach (string q in Sql.Translate(s)) Query(q, ps, o, done);
                return;
            }
            // SET statements end up here and change nothing, unlike SQL Server, where they set
            // session options.
            o.Done(done, Tds.More, 0, 0);
        }

        /// <summary>The spids of the open sessions whose current database is db.</summary>
        static List<short> SpidsOn(string db)
        {
            lock (Program.Sessions)
                return Program.Sessions.Values.Where(x => x.Db != null && x.Db.Equals(db, StringComparison.OrdinalIgnoreCase)).Select(x => x.Spid).ToList();
        }

        static string Arg(string expr, List<KeyValuePair<string, object>> ps)
        {
            expr = expr.Trim();
            if (expr.StartsWith("@")) return (string)ps.First(p => p.Key.Equals(expr, StringComparison.OrdinalIgnoreCase)).Value;
            return Regex.Replace(expr, @"^N?'(.*)'$", "$1", RegexOptions.IgnoreCase).Replace("''", "'");
        }

        void Query(string q, List<KeyValuePair<string, object>> ps, Tds o, byte done)
        {
            using var cmd = conn.CreateCommand();
            cmd.CommandText = q;
            foreach (Match pm in Regex.Matches(q, @"@\w+"))
            {
                var p = ps.FirstOrDefault(x => x.Key.Equals(pm.Value, StringComparison.OrdinalIgnoreCase));
                if (p.Key != null && !cmd.Parameters.Contains(pm.Value)) cmd.Parameters.AddWithValue(pm.Value, Bind(p.Value));
            }
            using var rd = cmd.ExecuteReader();
            if (rd.FieldCount == 0)
            {
                o.Done(done, Tds.More | Tds.Count, 0xC3, Math.Max(0, rd.RecordsAffected));
                return;
            }
            int n = rd.FieldCount;
            var types = Enumerable.Range(0, n).Select(rd.GetDataTypeName).ToArray(); // declared type, or BLOB for an expression
            var rows = new List<object[]>();
            while (rd.Read())
            {
                var v = new object[n];
                rd.GetValues(v);
                rows.Add(v);
            }
            var cols = new List<Column>();
            for (int i = 0; i < n; i++)
            {
                string name = rd.GetName(i);
                cols.Add(new Column { Name = Regex.IsMatch(name, @"^[A-Za-z_]\w*$") ? name : "", Kind = KindOf(types[i], rows.Select(r => r[i])) });
            }
            o.ColMetadata(cols);
            foreach (var v in rows) o.Row(cols, v);
            o.Done(done, Tds.More | Tds.Count, 0xC1, rows.Count);
        }

        /// <summary>SQL Server type of a column: from the declared type SQLite keeps, else from the values.</summary>
        static Kind KindOf(string decl, IEnumerable<object> values)
        {
            switch (Regex.Replace(decl ?? "", @"\(.*", "").Trim().ToLowerInvariant())
            {
                case "uniqueidentifier": return Kind.Guid;
                case "bit": return Kind.Bit;
                case "tinyint": return Kind.Int1;
                case "smallint": return Kind.Int2;
                case "int": return Kind.Int4;
                case "bigint": return Kind.Int8;
                // These columns reach the client as float, so readers get double where SQL Server
                // would return decimal.
                case "float": case "real": case "decimal": case "numeric": case "money": return Kind.Float;
                case "datetime": case "smalldatetime": case "date": case "datetime2": return Kind.DateTime;
                case "binary": case "varbinary": case "image": return Kind.Binary;
            }
            var vs = values.Where(v => !(v is DBNull)).ToList();
            // A column with no declared type and no non-null values falls through to String,
            // whatever type SQL Server would give the expression.
            if (vs.Count > 0 && vs.All(v => v is long)) return vs.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? Kind.Int4 : Kind.Int8;
            if (vs.Count > 0 && vs.All(v => v is long || v is double)) return Kind.Float;
            if (vs.Count > 0 && vs.All(v => v is byte[])) return Kind.Binary;
            return Kind.String;
        }

        static object Bind(object v)
        {
            switch (v)
            {
                case Guid g: return g.ToString();
                case bool b: return b ? 1L : 0L;
                case DateTime d: return Program.Format(d);
                case decimal m: return (double)m;
                case byte x: return (long)x;
                default: return v;
            }
        }
    }

    /// <summary>An error with SQL Server's own number.</summary>
    class SqlError : Exception
    {
        public readonly int Number;
        public SqlError(int number, string message) : base(message) { Number = number; }
    }
}
