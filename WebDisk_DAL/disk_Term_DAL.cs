/*
 * Reads and writes terms in the disk_Term table, each with a key t_id, a name t_name, an ordering
 * value t_index and a flag t_current marking the current term. Static column names and parameter
 * factories give SqlParameters whose SourceColumn names the column, and the isExist and GetWhere
 * methods build their WHERE clauses from that pairing. Write methods run inside a caller's
 * SqlTransaction when one is given and on their own connection otherwise. ClearCurrentTerm resets
 * the flag on every row and getCurrentTerm reads the flagged row. Switching the current term
 * therefore means clearing first and then saving the new term with t_current set, both within one
 * transaction.
 */
using disk_DBUtility;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using WebDisk_Model;

namespace WebDisk_DAL
{
    //disk_Term
    /// <summary>
    /// disk_Term数据访问类:disk_Term
    /// </summary>
    public class disk_Term_DAL : SqlPagingHandler
    {
        #region  BasicMethod

        #region 常用字段名
        /// <summary>
        /// Names as they appear in the database. TableName goes into every SQL string below, so it
        /// must match the schema.
        /// </summary>
        public static String TableName = "disk_Term";
        public static String t_id = "t_id";
        public static String t_name = "t_name";
        public static String t_index = "t_index";
        public static String t_current = "t_current";
        #endregion

        #region 创建参数方法
        /// <summary>
        /// Each call returns a new parameter named @ plus the column, with SourceColumn set to that
        /// column. The GetWhere methods and isExist depend on this pairing.
        /// </summary>
        public static SqlParameter t_idParam()
        {
            SqlParameter sqlParameter = new SqlParameter("@t_id", SqlDbType.UniqueIdentifier, 16);
            sqlParameter.SourceColumn = "t_id";
            return sqlParameter;
        }
        public static SqlParameter t_nameParam()
        {
            SqlParameter sqlParameter = new SqlParameter("@t_name", SqlDbType.NVarChar, 50);
            sqlParameter.SourceColumn = "t_name";
            return sqlParameter;
        }
        public static SqlParameter t_indexParam()
        {
            SqlParameter sqlParameter = new SqlParameter("@t_index", SqlDbType.Int, 4);
            sqlParameter.SourceColumn = "t_index";
            return sqlParameter;
        }
        public static SqlParameter t_currentParam()
        {
            // A bit column: a bool true or false is stored as 1 or 0. getCurrentTerm and
            // ClearCurrentTerm test and set this column.
            SqlParameter sqlParameter = new SqlParameter("@t_current", SqlDbType.Bit, 1);
            sqlParameter.SourceColumn = "t_current";
            return sqlParameter;
        }
        #endregion

        #region 添加

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(disk_Term_Model model, SqlTransaction tran)
        {
            // t_index is not inserted, so the row receives whatever the table supplies for it.
            // Fill later orders terms by that column.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("insert into {0}(", TableName));
            strSql.Append("t_id,t_name,t_current");
            strSql.Append(") values (");
            strSql.Append("@t_id,@t_name,@t_current");
            strSql.Append(") ");


            SqlParameter[] parameters = {
					new SqlParameter("@t_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@t_name", SqlDbType.NVarChar,50),
					new SqlParameter("@t_current", SqlDbType.Bit,1)};

            // Guid.Empty is sent as NULL. t_name and t_current are passed through unchanged.
            parameters[0].Value = model.t_id == Guid.Empty ? Convert.DBNull : model.t_id;
            parameters[1].Value = model.t_name;
            // Setting t_current to true here does not clear the flag on other rows. Call
            // ClearCurrentTerm first, in the same transaction, to keep a single current term.
            parameters[2].Value = model.t_current;

            int rows = 0;
            // With a transaction, the insert joins that transaction's connection and commits with
            // it. With null, the insert runs on a new connection and takes effect at once.
            if (tran != null)
            {
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion  增加

        /// <summary>
        /// 通用分页查询方法
        /// </summary>
        /// <param name="pageindex">页码</param>
        /// <param name="pagesize">页的大小</param>由于不同页面大小可能各不相同所以必须由业务层传入此参数
        /// <param name="query">查询条件</param>
        /// <param name="count">输出总行数</param>
        /// <returns>分页的数据集</returns>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            // Hands FROM, columns, ORDER BY and its reverse, WHERE and the parameters to the
            // paging routine of SqlPagingHandler. Its out value becomes count, the total number of
            // matches rather than the page size.
            DataTable resultDT = PageInfo(WebConnection.ConnectionString,
                query.ToFrom(), pageindex,
                pagesize, query.ToColumn(),
                query.ToOrder(), query.ToReverseOrder(),
                query.ToWhere(), query.ToParameter().ToArray(), out count);
            // Only DefaultView is sorted, so Rows keeps the query's order. An empty page skips the
            // sort.
            if (resultDT.Rows.Count > 0)
            {
                resultDT.DefaultView.Sort = query.ToOrder();
            }
            return resultDT;
        }

        /// <summary>
        /// 根据查询语句返回数据集
        /// </summary>
        /// <param name="query">查询语句</param>
        /// <returns></returns>
        public DataTable QueryData(MyQuery query)
        {
            // Runs MyQuery's complete SQL, without paging, using the parameters it built.
            string commandText = query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, commandText, query.ToParameter().ToArray());
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(disk_Term_Model model, SqlTransaction tran)
        {
            // Only t_name and t_current are set. t_id only selects the row, and t_index keeps its
            // stored value.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("update {0} set ", TableName));
            strSql.Append(" t_name = @t_name , ");
            strSql.Append(" t_current = @t_current  ");
            strSql.Append(" where t_id=@t_id  ");

            SqlParameter[] parameters = {
					new SqlParameter("@t_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@t_name", SqlDbType.NVarChar,50),
					new SqlParameter("@t_current", SqlDbType.Bit,1)};

            // An empty t_id becomes NULL, and t_id=NULL matches no row. The update then affects
            // nothing and returns false.
            parameters[0].Value = model.t_id == Guid.Empty ? Convert.DBNull : model.t_id;
            parameters[1].Value = model.t_name;
            parameters[2].Value = model.t_current;

            int rows = 0;
            if (tran != null)
            {
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }
            // A false result means no term had the given t_id.
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public DataRow GetDataItem(Guid t_id)
        {
            StringBuilder strSql = new StringBuilder();
            // Reads the single term with this key, t_index included.
            strSql.Append("select t_id, t_name, t_index, t_current  ");
            strSql.Append(string.Format("  from {0} ", TableName));
            strSql.Append(" where t_id=@t_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@t_id", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = t_id;

            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public int DeleteList(string[] keys)
        {
            // All deletes share one connection and one transaction, so on any exception none of
            // them persist.
            int rowsAffected = 0;
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                SqlTransaction trans = conn.BeginTransaction();
                try
                {
                    // Each key must be a guid string. A malformed one throws FormatException and
                    // undoes the deletions already made. A key matching no row is not counted,
                    // duplicates count once, and an empty array returns 0.
                    foreach (string key in keys)
                    {
                        if (DeleteItem(new Guid(key), trans))
                        {
                            rowsAffected++;
                        }
                    }
                    trans.Commit();
                }
                catch (Exception ex)
                {
                    // An error from Rollback is ignored so that the original exception from the
                    // loop is rethrown.
                    try
                    {
                        trans.Rollback();
                    }
                    catch
                    {
                    }
                    throw ex;
                }
            }
            return rowsAffected;
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool DeleteItem(Guid key, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("delete from {0} ", TableName));
            strSql.Append(" where t_id=@t_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@t_id", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = key;

            int rows = 0;
            if (tran != null)
            {
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool DeleteItem(Guid key)
        {
            // Passing null makes the delete open its own connection and commit immediately.
            return DeleteItem(key, null);
        }

        /// <summary>
        /// 判断该值是否存在
        /// </summary>
        /// <param name="column_Name">要判断的字段名</param>
        /// <param name="param">传入参数</param>
        /// <param name="value">要判断的值,要与传入参数类型一致</param>
        /// <returns></returns>
        public bool isExist(string column_Name, SqlParameter param, Object value)
        {
            // The column name is used twice: "t_name" produces "where t_name=@t_name". The
            // parameter must carry that exact name, as the factory for the column does.
            string sql = string.Format("Select count(*) From {1} where {0}=@{0}", column_Name, TableName);
            // The value is stored on the caller's parameter object, which keeps it after this
            // call.
            param.Value = value;
            int count = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, param));
            if (count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 根据传入的条件参数返回数据集
        /// </summary>
        /// \param sqlParameter 查询条件字段的参数,参数名应为@字段名
        /// <returns>数据集</returns>
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, Object value, OperType operType)
        {
            // operType chooses the comparison. The column name comes from the SourceColumn of the
            // parameter passed in.
            string sql = string.Format("Select * From {1} where {0}", MyQuery.Condition(sqlParameter, value, operType), TableName);
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);
        }
        /// <summary>
        /// 根据传入的条件参数返回一行记录
        /// </summary>
        /// \param sqlParameter 查询条件字段的参数,参数名应为@字段名
        /// <returns>数据集</returns>
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, Object value, OperType operType)
        {
            string sql = string.Format("Select * From {1} where {0}", MyQuery.Condition(sqlParameter, value, operType), TableName);
            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);
        }

        /// <summary>
        /// 根据传入的条件参数返回统计数量
        /// </summary>
        /// <param name="sqlParameter">查询条件字段的参数,参数名应为@字段名</param>
        /// <param name="value">参数的值</param>
        /// <param name="operType">查询操作符 如=,>=,<=等</param>
        /// <returns>统计数量</returns>
        public int GetWhereCount(SqlParameter sqlParameter, Object value, OperType operType)
        {
            // Count of terms whose SourceColumn value compares with value as operType says.
            string sql = string.Format("Select count(*) From {1} where {0}", MyQuery.Condition(sqlParameter, value, operType), TableName);
            return Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter));
        }

        /// <summary>
        /// 清除当前学期
        /// </summary>
        /// <param name="tran"></param>
        public void ClearCurrentTerm(SqlTransaction tran)
        {
            // The UPDATE has no WHERE clause, so every row's t_current becomes false. Given a
            // transaction, the reset stays uncommitted until the caller commits, so the step that
            // flags the new term can join the same unit.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("update {0} set ", TableName));
            strSql.Append(" t_current = @t_current  ");

            SqlParameter[] parameters = {
					new SqlParameter("@t_current", SqlDbType.Bit,1)			};
            parameters[0].Value = false;

            // As in the other writes, a null transaction runs the reset on a new connection. The
            // helper's row count is not returned.
            if (tran != null)
            {
                SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }
        }

        /// <summary>
        /// 得到当前学期
        /// </summary>
        public DataRow getCurrentTerm()
        {
            // Selects the row whose t_current is 1. At most one row matches only if every change
            // of current term went through ClearCurrentTerm first.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select t_id, t_name, t_index, t_current  ");
            strSql.Append(string.Format("  from {0} ", TableName));
            strSql.Append(" where t_current=@t_current ");
            SqlParameter[] parameters = {
					new SqlParameter("@t_current", SqlDbType.Bit,1)			};
            parameters[0].Value = true;

            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// 返回学期的ID名
        /// </summary>
        public DataTable Fill()
        {
            // Returns only id and name, ordered by t_index ascending. Rows sharing a t_index value
            // come back in no fixed order relative to each other.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select t_id, t_name  ");
            strSql.Append(string.Format("  from {0}  order by t_index", TableName));
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql.ToString());
        }
        #endregion  BasicMethod

    }
}
