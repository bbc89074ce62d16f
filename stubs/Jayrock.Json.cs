// Stand-in for Jayrock (Jayrock.Json), which no registry here serves: only the members the pages
// call. JsonObject.Accumulate / JsonArray.Add, and ToString() gives compact JSON text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Jayrock.Json
{
    /// <summary>
    /// Members sit in a list that is searched by name and never read back. Jayrock's JsonObject is
    /// a dictionary with a name indexer.
    /// </summary>
    public class JsonObject
    {
        private readonly List<KeyValuePair<string, object>> members = new List<KeyValuePair<string, object>>();

        /// <summary>
        /// 添加成员；同名成员再次添加时其值变为数组
        /// </summary>
        public void Accumulate(string name, object value)
        {
            int i = members.FindIndex(m => m.Key == name);
            if (i < 0) { members.Add(new KeyValuePair<string, object>(name, value)); return; }
            JsonArray array = members[i].Value as JsonArray;
            if (array == null)
            {
                array = new JsonArray();
                array.Add(members[i].Value);
                members[i] = new KeyValuePair<string, object>(name, array);
            }
            array.Add(value);
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("{");
            foreach (var m in members)
            {
                if (sb.Length > 1) sb.Append(',');
                JsonText.Write(sb, m.Key);
                sb.Append(':');
                JsonText.Write(sb, m.Value);
            }
            return sb.Append('}').ToString();
        }
    }

    public class JsonArray
    {
        private readonly List<object> items = new List<object>();

        public void Add(object value)
        {
            items.Add(value);
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("[");
            for (int i = 0; i < items.Count; i++)
            {
                if (i > 0) sb.Append(',');
                JsonText.Write(sb, items[i]);
            }
            return sb.Append(']').ToString();
        }
    }

    internal static class JsonText
    {
        /// <summary>
        /// 写出一个值：null、布尔、数字、嵌套对象/数组，其余（字符串、Guid 等）写为字符串
        /// </summary>
        public static void Write(StringBuilder sb, object value)
        {
            if (value == null || value is DBNull) { sb.Append("null"); return; }
            if (value is bool) { sb.Append((bool)value ? "true" : "false"); return; }
            if (value is JsonObject || value is JsonArray) { sb.Append(value.ToString()); return; }
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                    sb.Append(((IFormattable)value).ToString(null, CultureInfo.InvariantCulture));
                    return;
            }
            string s = value.ToString();
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }
    }
}

// Some pages import this namespace without using a member of it; it must exist.
namespace Jayrock.Json.Conversion
{
    /// <summary>
    /// Empty here, while Jayrock's JsonConvert offers import and export methods.
    /// </summary>
    internal static class JsonConvert { }
}
