// Stand-in for SQL Server (can't be had here): turns the T-SQL this project sends into SQLite's SQL.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServer
{
    static class Sql
    {
        static readonly Regex Tok = new Regex(@"\s+|--[^\n]*|/\*[\s\S]*?\*/|N?'(?:[^']|'')*'|\[[^\]]*\]|""[^""]*""|[\w@#$]+|.", RegexOptions.IgnoreCase);
        static readonly string[] StringTypes = { "nvarchar", "varchar", "nchar", "char", "text", "ntext", "uniqueidentifier", "sysname" };

        static List<string> Tokens(string sql) => Tok.Matches(sql).Select(m => m.Value).ToList();
        static bool Blank(string t) => t == "" || char.IsWhiteSpace(t[0]) || t.StartsWith("--") || t.StartsWith("/*");
        static bool Is(string t, string word) => string.Equals(t, word, StringComparison.OrdinalIgnoreCase);

        /// <summary>Splits a batch into statements on the semicolons outside strings and brackets.</summary>
        public static List<string> Split(string sql)
        {
            var list = new List<string>();
            var sb = new StringBuilder();
            foreach (string t in Tokens(sql))
            {
                if (t == ";") { list.Add(sb.ToString()); sb.Clear(); }
                else sb.Append(t);
            }
            list.Add(sb.ToString());
            return list.Where(s => s.Trim() != "").ToList();
        }

        /// <summary>Splits a script into batches on GO lines.</summary>
        public static string[] Batches(string script) => Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);

        /// <summary>
        /// One T-SQL statement as SQLite statements: N'' strings, [names], dbo., TOP n -> LIMIT n, ISNULL -> IFNULL,
        /// LEN -> LENGTH, INSERT without INTO, DELETE without FROM; CREATE TABLE also loses CLUSTERED, WITH (...),
        /// ON [filegroup], (max), and gets COLLATE NOCASE on text and uniqueidentifier columns and a trigger per IDENTITY column.
        /// </summary>
        public static List<string> Translate(string sql)
        {
            var t = Tokens(sql);
            for (int i = 0; i < t.Count; i++)
            {
                string s = t[i];
                if (s.Length > 1 && (s[0] == 'N' || s[0] == 'n') && s[1] == '\'') t[i] = s.Substring(1);
                else if (s[0] == '[') t[i] = "\"" + s.Substring(1, s.Length - 2) + "\"";
                // Any string literal shaped like a GUID is lower-cased, even one meant for a text
                // column, whereas SQL Server keeps the literal as written and compares
                // uniqueidentifier values without regard to case.
                if (Guid.TryParseExact(t[i].Trim('\''), "D", out _)) t[i] = t[i].ToLowerInvariant(); // GUIDs are stored in lower case
            }
            // dbo. prefixes
            for (int i = 0; i < t.Count; i++)
                if ((Is(t[i], "dbo") || Is(t[i], "\"dbo\"")) && Next(t, i) is int d && t[d] == ".") { t.RemoveRange(i, d - i + 1); i--; }
            int first = Next(t, -1) ?? 0;
            if (Is(t[first], "insert") && Next(t, first) is int ii && !Is(t[ii], "into")) t.Insert(first + 1, " into");
            if (Is(t[first], "delete") && Next(t, first) is int di && !Is(t[di], "from")) t.Insert(first + 1, " from");
            for (int i = 0; i < t.Count; i++)
            {
                if (Next(t, i) is int p && t[p] == "(")
                {
                    // LEN becomes LENGTH, which counts trailing spaces, where SQL Server's LEN
                    // leaves them out.
                    if (Is(t[i], "isnull")) t[i] = "ifnull";
                    else if (Is(t[i], "len")) t[i] = "length";
                }
            }
            // TOP n / TOP (n): from the last to the first, so inner queries come first
            for (int i = t.Count - 1; i >= 0; i--)
            {
                if (!Is(t[i], "top")) continue;
                int a = Next(t, i).Value, end;
                string n;
                if (t[a] == "(") { end = Close(t, a); n = string.Concat(t.GetRange(a, end - a + 1)); }
                else { end = a; n = t[a]; }
                t.RemoveRange(i, end - i + 1);
                int depth = 0, j = i;
                for (; j < t.Count; j++)
                {
                    if (t[j] == "(") depth++;
                    else if (t[j] == ")") { if (depth-- == 0) break; }
                    else if (depth == 0 && (Is(t[j], "union") || Is(t[j], "except") || Is(t[j], "intersect"))) break;
                }
                t.Insert(j, " LIMIT " + n + " ");
            }
            var extra = new List<string>();
            if (Is(t[first], "create") && Next(t, first) is int ct && Is(t[ct], "table")) CreateTable(t, ct, extra);
            extra.Insert(0, string.Concat(t));
            return extra;
        }

        static int? Next(List<string> t, int i)
        {
            for (int j = i + 1; j < t.Count; j++) if (!Blank(t[j])) return j;
            return null;
        }

        static int Close(List<string> t, int open)
        {
            int depth = 0;
            for (int j = open; j < t.Count; j++)
            {
                if (t[j] == "(") depth++;
                else if (t[j] == ")" && --depth == 0) return j;
            }
            return t.Count - 1;
        }

        static string Bare(string s) => s.Trim('"');

        static void CreateTable(List<string> t, int tableWord, List<string> extra)
        {
            int nameAt = Next(t, tableWord).Value;
            string table = Bare(t[nameAt]);
            int open = Next(t, nameAt).Value, close = Close(t, open);
            // after the column list: ON [PRIMARY], TEXTIMAGE_ON [PRIMARY]
            t.RemoveRange(close + 1, t.Count - close - 1);
            var identity = new List<string>();
            bool colStart = true, isIdentity = false;
            for (int i = open + 1; i < close; i++)
            {
                if (Blank(t[i])) continue;
                string s = t[i];
                if (s == ",") { colStart = true; isIdentity = false; continue; }
                if (s == "(") { i = Close(t, i); continue; }
                if (Is(s, "clustered") || Is(s, "nonclustered")) { t[i] = ""; continue; }
                if (Is(s, "with") && Next(t, i) is int w && t[w] == "(") { int e = Close(t, w); Blank(t, i, e); i = e; continue; }
                if (Is(s, "on") && Next(t, i) is int fg && !Is(t[fg], "delete") && !Is(t[fg], "update")) { Blank(t, i, fg); i = fg; continue; }
                if (Is(s, "identity"))
                {
                    // The IDENTITY seed and increment are dropped with the keyword, so numbering
                    // starts at 1 and follows MAX + 1 from the trigger below, whatever seed or
                    // step the table declared.
                    int e = Next(t, i) is int ip && t[ip] == "(" ? Close(t, ip) : i;
                    Blank(t, i, e); i = e;
                    continue;
                }
                if (isIdentity && Is(s, "not") && Next(t, i) is int nn && Is(t[nn], "null")) { Blank(t, i, nn); i = nn; continue; }
                if (!colStart) continue;
                colStart = false;
                if (new[] { "constraint", "primary", "foreign", "unique", "check" }.Any(k => Is(s, k))) continue;
                // a column: name, type, (size)
                int ty = Next(t, i).Value, tyEnd = ty;
                t[ty] = Bare(t[ty]);
                if (Next(t, ty) is int sz && t[sz] == "(")
                {
                    tyEnd = Close(t, sz);
                    if (t.GetRange(sz, tyEnd - sz).Any(x => Is(x, "max"))) { Blank(t, sz, tyEnd); tyEnd = ty; }
                }
                // SQLite's NOCASE folds only ASCII letters, so non-ASCII text compares
                // case-sensitively here, unlike a case-insensitive SQL Server collation.
                if (StringTypes.Any(x => Is(Bare(t[ty]), x))) t[tyEnd] += " COLLATE NOCASE";
                isIdentity = t.Skip(i).TakeWhile(x => x != ",").Any(x => Is(x, "identity"));
                if (isIdentity) identity.Add(Bare(s));
                i = tyEnd;
            }
            // The trigger hands out MAX + 1, so once the highest row is deleted its value is given
            // out again, which SQL Server's IDENTITY does not do.
            foreach (string c in identity)
                extra.Add($"CREATE TRIGGER \"{table}_{c}_identity\" AFTER INSERT ON \"{table}\" FOR EACH ROW WHEN NEW.\"{c}\" IS NULL BEGIN " +
                          $"UPDATE \"{table}\" SET \"{c}\" = (SELECT IFNULL(MAX(\"{c}\"), 0) + 1 FROM \"{table}\") WHERE rowid = NEW.rowid; END");
        }

        static void Blank(List<string> t, int from, int to)
        {
            for (int i = from; i <= to; i++) t[i] = "";
        }
    }
}
