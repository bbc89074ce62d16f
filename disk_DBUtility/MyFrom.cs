/*
 * Builds a from clause as one growing string. ToString gives the base table followed by each join
 * in the order InnerJoin was called.
 */
namespace disk_DBUtility
{
    /// <summary>
    /// 查询的 from 子句：一张表及其 inner join
    /// </summary>
    public class MyFrom
    {
        private string from;

        public MyFrom(string table)
        {
            from = table;
        }

        /// <summary>
        /// 连接 rightTable：on leftTable.leftColumn=rightTable.rightColumn
        /// </summary>
        public void InnerJoin(string leftTable, string rightTable, string leftColumn, string rightColumn)
        {
            // Example: InnerJoin("a", "b", "x", "y") appends " inner join b on a.x=b.y", with the
            // names unquoted.
            from += string.Format(" inner join {1} on {0}.{2}={1}.{3}", leftTable, rightTable, leftColumn, rightColumn);
        }

        public override string ToString()
        {
            return from;
        }
    }
}
