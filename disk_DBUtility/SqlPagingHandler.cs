/*
 * Fetches one page with two queries that share the same where clause and parameters. A count comes
 * first. Then the inner top query takes the first pageIndex*pageSize rows in order, and the outer
 * query keeps the last rows of those by sorting the other way.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace disk_DBUtility
{
    /// <summary>
    /// 分页查询基类
    /// </summary>
    public class SqlPagingHandler
    {
        /// <summary>
        /// 取第 pageIndex 页（从 1 开始）。count 为满足条件的总行数。本页的行按 reverseOrder 倒序返回
        /// （调用方倒序循环或按 order 排 DefaultView），最后一页只含剩下的行。
        /// </summary>
        public DataTable PageInfo(string connectionString, string from, int pageIndex, int pageSize, string columns, string order, string reverseOrder, string where, SqlParameter[] parameters, out int count)
        {
            string whereSql = string.IsNullOrEmpty(where) ? "" : " where " + where;
            count = Convert.ToInt32(SQLServerHelper.ExecuteScalar(connectionString, CommandType.Text, string.Format("select count(*) from {0}{1}", from, whereSql), parameters));
            // 前 pageIndex*pageSize 行里取最后几行（本页）
            int rows = Math.Max(0, Math.Min(pageSize, count - (pageIndex - 1) * pageSize));
            // Example: count 25, pageSize 10, pageIndex 3 give rows = min(10, 25-20) = 5, so the
            // outer query keeps the last 5 of the first 30. A page past the end gives top 0. If
            // order is not unique, rows tied at a page edge can repeat or vanish.
            string sql = string.Format("select top {0} * from (select top {1} {2} from {3}{4} order by {5}) t order by {6}",
                rows, pageIndex * pageSize, columns, from, whereSql, order, reverseOrder);
            return SQLServerHelper.DataTable(connectionString, CommandType.Text, sql, parameters);
        }
    }
}
