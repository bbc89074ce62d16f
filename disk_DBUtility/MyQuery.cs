/*
 * Collects the parts of a select statement: columns, and-joined conditions with their
 * SqlParameters, and sort columns in priority order. ToSql renders them as one statement, and the
 * separate parts fit the from, columns, where, order and reverseOrder arguments of
 * SqlPagingHandler.PageInfo. Each parameterized condition takes its column from the parameter's
 * SourceColumn and fills its Value, so callers set ParameterName and SourceColumn before adding
 * it.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace disk_DBUtility
{
    /// <summary>
    /// 查询构造：字段、条件、排序
    /// </summary>
    public class MyQuery
    {
        private MyFrom from;
        private List<string> columns = new List<string>();
        private List<KeyValuePair<string, bool>> orders = new List<KeyValuePair<string, bool>>();
        private List<string> wheres = new List<string>();
        private List<SqlParameter> parameters = new List<SqlParameter>();

        public MyQuery(MyFrom from)
        {
            this.from = from;
        }

        public void AddColumn(string column)
        {
            columns.Add(column);
        }

        public void AddOrder(string column)
        {
            AddOrder(column, false);
        }

        /// <summary>
        /// 添加排序字段；已在排序中的字段不再添加（SQL Server 不接受重复的排序字段）
        /// </summary>
        public void AddOrder(string column, bool desc)
        {
            // The first direction given for a column wins, and a later call with the other
            // direction is ignored.
            if (!orders.Exists(o => o.Key == column))
            {
                orders.Add(new KeyValuePair<string, bool>(column, desc));
            }
        }

        /// <summary>
        /// 相等条件
        /// </summary>
        public void AddParam(SqlParameter param, object value)
        {
            AddParam(param, value, OperType.Equals);
        }

        /// <summary>
        /// 条件：见 Condition。占位符已用过时改名，条件仍各自生效。
        /// </summary>
        public void AddParam(SqlParameter param, object value, OperType operType)
        {
            if (parameters.Exists(p => p.ParameterName == param.ParameterName))
            {
                // The caller's own SqlParameter is renamed. Example: a second @name added while
                // three parameters are held becomes @name3. This happens before Condition, so the
                // where text uses the final name.
                param.ParameterName += parameters.Count;
            }
            wheres.Add(Condition(param, value, operType));
            parameters.Add(param);
        }

        /// <summary>
        /// 一个条件：字段 param.SourceColumn 以 operType 与占位符 param.ParameterName 比较，并把 value 赋给 param
        /// （Contains 类为 like，值前后按需加 %）。
        /// </summary>
        public static string Condition(SqlParameter param, object value, OperType operType)
        {
            string[] form = forms[operType];
            // Example: Contains with "abc" stores "%abc%", and with null it stores "%%", which
            // matches any non-null text. Equals with null stores DBNull, and "= @p" against NULL
            // matches no row.
            param.Value = form[1] == null ? value ?? DBNull.Value : string.Format(form[1], value);
            // The isNull and isNotNull formats have no {1}, so the placeholder is left out of the
            // text, but the parameter is still added and sent.
            return string.Format(form[0], param.SourceColumn, param.ParameterName);
        }

        /// <summary>
        /// 各比较方式：条件的格式，值的格式（null 为原值）
        /// </summary>
        private static readonly Dictionary<OperType, string[]> forms = new Dictionary<OperType, string[]>
        {
            { OperType.Equals, new[] { "{0} = {1}", null } },
            { OperType.NotEquals, new[] { "{0} <> {1}", null } },
            { OperType.Contains, new[] { "{0} like {1}", "%{0}%" } },
            { OperType.GreaterThan, new[] { "{0} > {1}", null } },
            { OperType.LessThan, new[] { "{0} < {1}", null } },
            { OperType.NotContains, new[] { "{0} not like {1}", "%{0}%" } },
            { OperType.StartContains, new[] { "{0} like {1}", "{0}%" } },
            { OperType.EndContains, new[] { "{0} like {1}", "%{0}" } },
            { OperType.NotStartContains, new[] { "{0} not like {1}", "{0}%" } },
            { OperType.NotEndContains, new[] { "{0} not like {1}", "%{0}" } },
            { OperType.isNull, new[] { "{0} is null", null } },
            { OperType.isNotNull, new[] { "{0} is not null", null } },
            { OperType.GreaterThanAndEquals, new[] { "{0} >= {1}", null } },
            { OperType.LessThanAndEquals, new[] { "{0} <= {1}", null } }
        };

        /// <summary>
        /// 原样的条件语句，如 df_dcid in ('…','…')
        /// </summary>
        public void AddParam(string condition)
        {
            // The parentheses keep an or inside the condition grouped once it is joined with and.
            // No parameters are attached.
            wheres.Add("(" + condition + ")");
        }

        public string ToFrom()
        {
            return from.ToString();
        }

        public string ToColumn()
        {
            return columns.Count == 0 ? "*" : string.Join(",", columns);
        }

        /// <summary>
        /// 条件（不含 where）
        /// </summary>
        public string ToWhere()
        {
            return string.Join(" and ", wheres);
        }

        /// <summary>
        /// 排序（不含 order by），如 "n_top DESC, n_id ASC"，也可直接用作 DataView.Sort
        /// </summary>
        public string ToOrder()
        {
            return string.Join(", ", orders.Select(o => o.Key + (o.Value ? " DESC" : " ASC")));
        }

        public string ToReverseOrder()
        {
            // Example: "n_top DESC, n_id ASC" becomes "n_top ASC, n_id DESC", which is what the
            // outer query in SqlPagingHandler uses to pick the last rows.
            return string.Join(", ", orders.Select(o => o.Key + (o.Value ? " ASC" : " DESC")));
        }

        public List<SqlParameter> ToParameter()
        {
            // A new list, but with the same SqlParameter objects, which SQLServerHelper detaches
            // after each command so they can be reused.
            return new List<SqlParameter>(parameters);
        }

        public string ToSql()
        {
            string where = ToWhere(), order = ToOrder();
            // Example: no columns, from "t", an Equals condition on column a named @a, and
            // AddOrder("b") give "select * from t where a = @a order by b ASC".
            return string.Format("select {0} from {1}{2}{3}", ToColumn(), ToFrom(),
                where == "" ? "" : " where " + where, order == "" ? "" : " order by " + order);
        }
    }
}
