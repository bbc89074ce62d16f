/*
 * Reads and writes the disk_Config table, whose rows are keyed by an integer c_id chosen by the
 * caller and hold a text value and a note. Static column names and parameter factories feed the
 * GetWhere and isExist lookups. Every write method takes an optional SqlTransaction and joins it,
 * or with null runs on its own connection from WebConnection.ConnectionString; DeleteList groups
 * DeleteItem calls in one transaction. Paging and free queries take their SQL from a MyQuery
 * object.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using disk_DBUtility;
using WebDisk_Model;
using System.Text;

namespace WebDisk_DAL
{
    public class disk_Config_DAL : SqlPagingHandler
    {
        #region static定义
        /// <summary>
        /// Table and column names as strings for building conditions and isExist calls.
        /// </summary>
        public static string TableName = "disk_Config";
        public static string c_id = "c_id";
        public static string c_value = "c_value";
        public static string c_note = "c_note";
        #endregion

        #region 定义参数
        /// <summary>
        /// Each call returns a new parameter with SourceColumn set, which the GetWhere methods read
        /// to name the column; c_value and c_note use the Text type with no size.
        /// </summary>
        public static SqlParameter c_idParam() { SqlParameter c_id = new SqlParameter("@c_id", SqlDbType.Int, 4); c_id.SourceColumn = "c_id"; return c_id; }
        public static SqlParameter c_valueParam() { SqlParameter c_value = new SqlParameter("@c_value", SqlDbType.Text); c_value.SourceColumn = "c_value"; return c_value; }
        public static SqlParameter c_noteParam() { SqlParameter c_note = new SqlParameter("@c_note", SqlDbType.Text); c_note.SourceColumn = "c_note"; return c_note; }
        #endregion

        #region 添加数据
        /// <summary>
        /// 添加数据
        /// </summary>
        public bool Add(disk_Config_Model model, SqlTransaction tran)
        {
            // c_id is inserted from the model as given, with no value turned into NULL, so the
            // caller chooses the key.
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Format("insert into {0}(", TableName));
            sb.Append("c_id,c_value,c_note");
            sb.Append(") values (");
            sb.Append("@c_id,@c_value,@c_note");
            sb.Append(") ");

            SqlParameter[] parameters = {
					new SqlParameter("@c_id", SqlDbType.Int,4),
					new SqlParameter("@c_value", SqlDbType.Text),
					new SqlParameter("@c_note", SqlDbType.Text)};
            parameters[0].Value = model.c_id;
            parameters[1].Value = model.c_value;
            parameters[2].Value = model.c_note;

            int result = 0;
            if (tran != null)
            {
                result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, sb.ToString(), parameters);
            }
            else
            {
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, sb.ToString(), parameters);
            }

            // ExecuteNonQuery's affected row count decides the result; 0 rows gives false.
            if (result > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region 分页查询

        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="pageindex">当前页码</param>
        /// <param name="pagesize">页面大小</param>
        /// <param name="query">查询条件</param>
        /// <param name="count">查询到的记录数</param>
        /// <returns>数据集</returns>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            // PageInfo belongs to the SqlPagingHandler base; all query pieces come from MyQuery
            // and count receives the total number of matches.
            DataTable ds = PageInfo(WebConnection.ConnectionString, query.ToFrom(), pageindex, pagesize, query.ToColumn(), query.ToOrder(), query.ToReverseOrder(), query.ToWhere(), query.ToParameter().ToArray(), out count);
            if (ds.Rows.Count > 0)
            {
                // Sorting is applied to DefaultView only, leaving Rows in the order returned; an
                // empty page skips it.
                ds.DefaultView.Sort = query.ToOrder();
            }

            return ds;
        }
        #endregion

        #region 数据查询
        /// <summary>
        /// 得到数据列表
        /// </summary>
        /// <param name="query">查询条件</param>
        /// <returns>返回实体集合</returns>
        public DataTable QueryData(MyQuery query)
        {
            // The full statement comes from MyQuery.ToSql, bound to the values from ToParameter.
            string sql = query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, query.ToParameter().ToArray());
        }
        #endregion

        #region 修改1条数据
        /// <summary>
        /// 修改1条数据
        /// </summary>
        public bool Update(disk_Config_Model model, SqlTransaction tran)
        {
            // Both c_value and c_note are overwritten, so a model with only one of them set
            // replaces the other with whatever the model holds.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("update {0} set ", TableName));
            strSql.Append(" c_value = @c_value , ");
            strSql.Append(" c_note = @c_note  ");
            strSql.Append(" where c_id=@c_id  ");

            SqlParameter[] parameters = {
					new SqlParameter("@c_id", SqlDbType.Int,4),
					new SqlParameter("@c_value", SqlDbType.Text),
					new SqlParameter("@c_note", SqlDbType.Text)};
            // c_id selects the row; an id with no row gives 0 affected rows and false.
            parameters[0].Value = model.c_id;
            parameters[1].Value = model.c_value;
            parameters[2].Value = model.c_note;
            int result = 0;
            if (tran != null)
            {
                result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }

            if (result > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region 根据主键获取数据
        /// <summary>
        /// 根据主键获取数据
        /// </summary>
        public DataRow GetDataItem(int c_id)
        {
            // Fetches one row by its integer key.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select c_id, c_value, c_note  ");
            strSql.Append(string.Format("  from {0} ", TableName));
            strSql.Append(" where c_id=@c_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@c_id", SqlDbType.Int,4) };
            parameters[0].Value = c_id;
            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
        }
        #endregion

        #region 删除一条或多条数据
        /// <summary>
        /// 删除一条或多条数据(事务提交)
        /// </summary>
        public int DeleteList(string[] keys)
        {
            int RetCount = 0;
            // One connection and one transaction for all keys: either every delete commits or, on
            // any exception, all are rolled back.
            using (SqlConnection SqlConn = new SqlConnection(WebConnection.ConnectionString))
            {
                SqlConn.Open();
                SqlTransaction tran = SqlConn.BeginTransaction();
                try
                {
                    // Every key must parse as an integer c_id, or int.Parse throws and the batch is
                    // rolled back.
                    foreach (string key in keys)
                    {
                        // Keys matching no row are left out of the count; an empty array commits
                        // nothing and returns 0.
                        if (DeleteItem(int.Parse(key), tran))
                        {
                            RetCount++;
                        }
                    }
                    tran.Commit();
                }
                catch (Exception er)
                {
                    // Rollback errors are swallowed so the caller sees the exception that caused
                    // the rollback.
                    try
                    {
                        tran.Rollback();
                    }
                    catch
                    {
                    }
                    throw er;
                }
            }
            return RetCount;
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool DeleteItem(int key, SqlTransaction tran)
        {
            // With tran null the delete runs on its own connection; DeleteList supplies its
            // transaction instead.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("delete from {0} ", TableName));
            strSql.Append(" where c_id=@c_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@c_id", SqlDbType.Int,4)			};
            parameters[0].Value = key;

            int result = 0;

            if (tran != null)
            {
                result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }

            if (result > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Shorthand for a delete outside any transaction.
        /// </summary>
        public bool DeleteItem(int key)
        {
            return DeleteItem(key, null);
        }
        #endregion

        #region 获取一些基本属性

        /// <summary>
        /// 返回某特定参数列是否存在
        /// </summary>
        public bool isExist(string column_Name, SqlParameter param, object value)
        {
            // column_Name serves as both column and parameter name, so param must carry "@" plus
            // column_Name; for example isExist(c_id, c_idParam(), 3) runs "Select count(*) From
            // disk_Config where c_id=@c_id". The value is set on the caller's parameter object and
            // stays there.
            string sql = string.Format("Select count(*) From {1} where {0}=@{0}", column_Name, TableName);
            param.Value = value;
            int count = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, param));
            if (count > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        /// <param name="sqlParameter">查询列名(参数头必须要加@)如：@dc_id</param>
        /// <param name="value">值</param>
        /// <param name="operType">比较类型:以何种方式比较大小（等于、大于、小于等等）</param>
        /// <returns>返回数据列表</returns>		
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {
            // operType chooses the comparison. The column comes from SourceColumn, so the parameter
            // should come from the factories above.
            string sql = string.Format("Select * From {1} where {0}", MyQuery.Condition(sqlParameter, value, operType), TableName);
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);
        }
        /// <summary>
        /// 获得一行数据
        /// </summary>
        /// <param name="sqlParameter">查询列名(参数头必须要加@)如：@dc_id</param>
        /// <param name="value">值</param>
        /// <param name="operType">比较类型:以何种方式比较大小（等于、大于、小于等等）</param>
        /// <returns>返回数据列表</returns>		
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {
            // Same condition as GetWhereDataTable, returned through SQLServerHelper.DataRow as a
            // single DataRow.
            string sql = string.Format("Select * From {1} where {0}", MyQuery.Condition(sqlParameter, value, operType), TableName);
            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);
        }
        /// <summary>
        /// 获得数据列表数量
        /// </summary>
        /// <param name="sqlParameter">查询列名(参数头必须要加@)如：@dc_id</param>
        /// <param name="value">值</param>
        /// <param name="operType">比较类型:以何种方式比较大小（等于、大于、小于等等）</param>
        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {
            // The count of rows whose SourceColumn compares with value as operType says.
            string sql = string.Format("Select count(*) From {1} where {0}", MyQuery.Condition(sqlParameter, value, operType), TableName);
            return Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter));
        }
        #endregion
    }
}
