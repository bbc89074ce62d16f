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
        /// 条件：字段为 param.SourceColumn，占位符为 param.ParameterName；Contains 为 like '%value%'。
        /// 占位符已用过时改名，条件仍各自生效。
        /// </summary>
        public void AddParam(SqlParameter param, object value, OperType operType)
        {
            if (operType != OperType.Equals && operType != OperType.Contains)
            {
                throw new NotSupportedException(operType.ToString());
            }
            if (parameters.Exists(p => p.ParameterName == param.ParameterName))
            {
                param.ParameterName += parameters.Count;
            }
            param.Value = operType == OperType.Contains ? "%" + value + "%" : value;
            wheres.Add(string.Format("{0} {1} {2}", param.SourceColumn, operType == OperType.Contains ? "like" : "=", param.ParameterName));
            parameters.Add(param);
        }

        /// <summary>
        /// 原样的条件语句，如 df_dcid in ('…','…')
        /// </summary>
        public void AddParam(string condition)
        {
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
            return string.Join(", ", orders.Select(o => o.Key + (o.Value ? " ASC" : " DESC")));
        }

        public List<SqlParameter> ToParameter()
        {
            return new List<SqlParameter>(parameters);
        }

        public string ToSql()
        {
            string where = ToWhere(), order = ToOrder();
            return string.Format("select {0} from {1}{2}{3}", ToColumn(), ToFrom(),
                where == "" ? "" : " where " + where, order == "" ? "" : " order by " + order);
        }
    }
}
