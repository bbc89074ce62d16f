/*
 * Reads and writes rows of the disk_Notice table through SQLServerHelper, using parameterized text
 * commands whose table name comes from the static TableName. Static column-name strings and
 * SqlParameter factories describe each column. Add, Update and DeleteItem take an optional
 * SqlTransaction: they run on it when given, and otherwise run through
 * WebConnection.ConnectionString. DeleteList opens its own connection and transaction and sends
 * every key through DeleteItem on it, so the batch commits or rolls back together. Paging and ad
 * hoc queries take their SQL from MyQuery and the inherited PageInfo, while isExist and the
 * GetWhere methods send the caller's SqlParameter with the command.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Text;
using disk_DBUtility;
using WebDisk_Model;
namespace WebDisk_DAL
{
	/// <summary>
	/// disk_Notice 数据访问层类
	/// </summary>
	public class disk_Notice_DAL : disk_DBUtility.SqlPagingHandler
	{
		#region Sql参数

		/// <summary>
		/// n_id 公告ID
		/// </summary>
		public static string n_id = "n_id";
		/// <summary>
		/// n_idParam
		/// </summary>
		public static SqlParameter n_idParam()
		{
			// Every call builds a new SqlParameter, so a caller that sets Value on it shares
			// nothing with other queries; 16 is the byte length of a uniqueidentifier. Each
			// factory below follows this pattern with its own column's type and size.
			SqlParameter param = new SqlParameter("@n_id", SqlDbType.UniqueIdentifier, 16);
			param.SourceColumn = "n_id";
			return param;
		}

		/// <summary>
		/// n_title 标题
		/// </summary>
		public static string n_title = "n_title";
		/// <summary>
		/// n_titleParam
		/// </summary>
		public static SqlParameter n_titleParam()
		{
			SqlParameter param = new SqlParameter("@n_title", SqlDbType.NVarChar, 100);
			param.SourceColumn = "n_title";
			return param;
		}

		/// <summary>
		/// n_message 内容
		/// </summary>
		public static string n_message = "n_message";
		/// <summary>
		/// n_messageParam
		/// </summary>
		public static SqlParameter n_messageParam()
		{
			// Text has no length, so this parameter has no size, unlike the title, which is capped
			// at 100 characters.
			SqlParameter param = new SqlParameter("@n_message", SqlDbType.Text);
			param.SourceColumn = "n_message";
			return param;
		}

		/// <summary>
		/// n_index 序号
		/// </summary>
		public static string n_index = "n_index";
		/// <summary>
		/// n_indexParam
		/// </summary>
		public static SqlParameter n_indexParam()
		{
			SqlParameter param = new SqlParameter("@n_index", SqlDbType.Int, 4);
			param.SourceColumn = "n_index";
			return param;
		}

		/// <summary>
		/// n_top 是否置顶
		/// </summary>
		public static string n_top = "n_top";
		/// <summary>
		/// n_topParam
		/// </summary>
		public static SqlParameter n_topParam()
		{
			SqlParameter param = new SqlParameter("@n_top", SqlDbType.Bit, 1);
			param.SourceColumn = "n_top";
			return param;
		}

		/// <summary>
		/// n_open 是否公开
		/// </summary>
		public static string n_open = "n_open";
		/// <summary>
		/// n_openParam
		/// </summary>
		public static SqlParameter n_openParam()
		{
			SqlParameter param = new SqlParameter("@n_open", SqlDbType.Bit, 1);
			param.SourceColumn = "n_open";
			return param;
		}

		/// <summary>
		/// n_cdate 添加时间
		/// </summary>
		public static string n_cdate = "n_cdate";
		/// <summary>
		/// n_cdateParam
		/// </summary>
		public static SqlParameter n_cdateParam()
		{
			SqlParameter param = new SqlParameter("@n_cdate", SqlDbType.DateTime);
			param.SourceColumn = "n_cdate";
			return param;
		}


		#endregion

		/// <summary>
		/// 表名
		/// </summary>
		public static string TableName = "disk_Notice";
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(WebDisk_Model.disk_Notice_Model model, SqlTransaction tran)
		{
		    StringBuilder strSql = new StringBuilder();			
			// Only the table name is formatted into the text; every row value travels in the
			// parameters below.
			strSql.Append(string.Format("insert into {0}(", disk_Notice_DAL.TableName));
			// n_index is not in the column list, so Add never writes it and the new row gets
			// whatever value the table supplies for it.
			strSql.Append("n_id,n_title,n_message,n_top,n_open,n_cdate");
			strSql.Append(") values (");
			strSql.Append("@n_id,@n_title,@n_message,@n_top,@n_open,@n_cdate");
            strSql.Append(") ");

            SqlParameter[] sqlParameters = new SqlParameter[] {
				new SqlParameter("@n_id", SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@n_title", SqlDbType.NVarChar,100),
				new SqlParameter("@n_message", SqlDbType.Text),
				new SqlParameter("@n_top", SqlDbType.Bit,1),
				new SqlParameter("@n_open", SqlDbType.Bit,1),
				new SqlParameter("@n_cdate", SqlDbType.DateTime)};

		    // A model whose n_id is Guid.Empty sends NULL for the key column.
		    sqlParameters[0].Value = model.n_id == Guid.Empty ? Convert.DBNull : (object)model.n_id;
            sqlParameters[1].Value = model.n_title;
            sqlParameters[2].Value = model.n_message;
            sqlParameters[3].Value = model.n_top;
            sqlParameters[4].Value = model.n_open;
			// default(DateTime) is DateTime.MinValue, year 1, below the 1753 start of
			// SqlDbType.DateTime; sending NULL instead keeps an unset date from being out of
			// range. For example, a model built without setting n_cdate inserts NULL for it.
			sqlParameters[5].Value = model.n_cdate == System.DateTime.MinValue ? Convert.DBNull : (object)model.n_cdate;
            int rows = 0;
            // With a transaction the insert joins it, and its commit or rollback is the caller's
            // job; with null the helper runs the command from the connection string.
            if (tran != null)
            {
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), sqlParameters);
            }
            else
            {
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), sqlParameters);
            }
            // True when at least one row was affected.
            if (rows > 0)
            {
                return true;
            }
			return false;
		}
		#region 分页查询
        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="pageindex"></param>
        /// <param name="pagesize"></param>
        /// <param name="query"></param>
        /// <param name="count"></param>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            // Source, columns, order, reverse order, filter and parameters all come from query;
            // count is whatever PageInfo passes back.
            DataTable dt = PageInfo(WebConnection.ConnectionString, query.ToFrom(), pageindex, pagesize, query.ToColumn(), query.ToOrder(), query.ToReverseOrder(), query.ToWhere(), query.ToParameter().ToArray(), out count);
            if (dt.Rows.Count > 0)
            {
                // The view over the returned page gets the same order expression; an empty table
                // is returned without setting it.
                dt.DefaultView.Sort = query.ToOrder();
            }
            return dt;
        }

		#endregion

		#region 查询数据
		/// <summary>
		/// 获取符合条件的数据
		/// </summary>
		/// <param name="query"></param>
        public DataTable QueryData(MyQuery query)
        {
            // Both the statement text and its parameters come from query, so their parameter names
            // must match.
            string strSql = query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql, query.ToParameter().ToArray());
        }
		#endregion

        #region 修改一条数据
        /// <summary>
        /// 修改一条数据
        /// </summary>
        public bool Update(WebDisk_Model.disk_Notice_Model model, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("update {0} set ", disk_Notice_DAL.TableName));
            // Every column except n_id and n_index is overwritten, so model must carry the current
            // values of fields the caller is not changing, or those values are replaced; an unset
            // n_cdate is replaced with NULL.
            strSql.Append(" n_title = @n_title , ");
            strSql.Append(" n_message = @n_message , ");
            strSql.Append(" n_top = @n_top , ");
            strSql.Append(" n_open = @n_open , ");
            strSql.Append(" n_cdate = @n_cdate  ");
            strSql.Append(" where n_id=@n_id  ");

            SqlParameter[] parameters = new SqlParameter[] {
				new SqlParameter("@n_id", SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@n_title", SqlDbType.NVarChar,100),
				new SqlParameter("@n_message", SqlDbType.Text),
				new SqlParameter("@n_top", SqlDbType.Bit,1),
				new SqlParameter("@n_open", SqlDbType.Bit,1),
				new SqlParameter("@n_cdate", SqlDbType.DateTime)};

            // If n_id is Guid.Empty it is sent as NULL, and n_id = NULL matches no row under
            // default ANSI null handling, so Update returns false.
            parameters[0].Value = model.n_id == Guid.Empty ? Convert.DBNull : (object)model.n_id;
            parameters[1].Value = model.n_title;
            parameters[2].Value = model.n_message;
            parameters[3].Value = model.n_top;
            parameters[4].Value = model.n_open;
            parameters[5].Value = model.n_cdate == System.DateTime.MinValue ? Convert.DBNull : (object)model.n_cdate;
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
            return false;
        }
        #endregion

        #region 修改置顶、公开标记
        /// <summary>
        /// 只修改置顶标记 n_top
        /// </summary>
        public bool UpdateTop(WebDisk_Model.disk_Notice_Model model)
        {
            // Only n_top changes, and the rest of the row is left as it is; the parameters come
            // from the factories, so their type and size match the ones used elsewhere.
            string strSql = string.Format("update {0} set n_top = @n_top where n_id=@n_id", TableName);
            SqlParameter topParam = n_topParam();
            topParam.Value = model.n_top;
            SqlParameter idParam = n_idParam();
            idParam.Value = model.n_id;
            // Runs outside any transaction; true when a row with that n_id was matched.
            return SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql, topParam, idParam) > 0;
        }

        /// <summary>
        /// 只修改公开标记 n_open
        /// </summary>
        public bool UpdateOpen(WebDisk_Model.disk_Notice_Model model)
        {
            // Same shape as UpdateTop, but only n_open changes.
            string strSql = string.Format("update {0} set n_open = @n_open where n_id=@n_id", TableName);
            SqlParameter openParam = n_openParam();
            openParam.Value = model.n_open;
            SqlParameter idParam = n_idParam();
            idParam.Value = model.n_id;
            return SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql, openParam, idParam) > 0;
        }
        #endregion

        #region 得一行数据
        /// <summary>
        /// 得一行数据
        /// </summary>
        public DataRow GetDataItem(Guid n_id)
        {
            StringBuilder strSql = new StringBuilder();
            // Returns the row as it comes from SQLServerHelper.DataRow.
            strSql.Append("select n_id, n_title, n_message, n_index, n_top, n_open, n_cdate  ");
            strSql.Append(string.Format("  from {0} ", TableName));
            strSql.Append(" where n_id=@n_id ");
            SqlParameter[] parameters = new SqlParameter[] {
				new SqlParameter("@n_id", SqlDbType.UniqueIdentifier,16)			};
            // The column list is explicit, unlike the Select * of GetWhereDataRow, so the row
            // holds exactly these seven columns.
            parameters[0].Value = n_id;


            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除数据
        /// </summary>
        public int DeleteList(string[] keys)
        {
            // Counts only keys whose delete affected a row. For example, three keys where one
            // names no row return 2, and a repeated key counts once because its second delete
            // finds nothing.
            int nResult = 0;

            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                // One connection and one transaction cover every key, so the deletes are kept or
                // undone as a whole.
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    foreach (string key in keys)
                    {
                        // new Guid throws FormatException for a string that is not a guid, which
                        // lands in the catch and undoes deletes already done. A null keys array
                        // fails in the foreach and is handled the same way.
                        if (DeleteItem(new Guid(key), tran))
                        {
                            nResult += 1;
                        }
                    }
                    // An empty keys array commits an empty transaction and returns 0.
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // A failing rollback is ignored, so the exception from the loop or the commit
                    // is the one passed on.
                    try { tran.Rollback(); }
                    catch { }
                    throw ex;
                }
            }
            return nResult;
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除数据
        /// </summary>
        public bool DeleteItem(Guid key, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("delete from {0} ", TableName));
            strSql.Append(" where n_id=@n_id ");
            SqlParameter[] parameters = new SqlParameter[] {
				new SqlParameter("@n_id", SqlDbType.UniqueIdentifier,16)			};

            parameters[0].Value = key;
            int rows = 0;
            // When called from DeleteList, the delete joins its transaction; with null, the helper
            // runs the command on its own.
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
            return false;
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除数据
        /// </summary>
        public bool DeleteItem(Guid key)
        {
            // Passing null selects the connection-string path of the overload above.
            return DeleteItem(key, null);
        }
        #endregion

        #region 基础方法
        /// <summary>
        /// 判断是否存在满足要求的数据
        /// </summary>
        public bool isExist(string column_Name, SqlParameter param, object value)
        {
            // {0} serves as both column name and parameter name, so param must be named "@" plus
            // column_Name. For example, "n_title" needs the parameter from n_titleParam().
            // column_Name goes into the text as given.
            string strSql = string.Format("Select count(*) From {1} where {0}=@{0}", column_Name, disk_Notice_DAL.TableName);
            // The caller's parameter object is changed, and its Value remains set to value after
            // the call.
            param.Value = value;
            // The count(*) scalar is converted to int, and any count above zero gives true.
            if (Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, strSql, param)) > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 根据条件得到数据集
        /// </summary>
        /// <param name="sqlParameter">查询参数</param>
        /// <param name="value">Value</param>
        /// <param name="operType">OperType</param>
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {
            // operType chooses the comparison on the parameter's SourceColumn.
            string strSql = string.Format("Select * From {1} where {0}", MyQuery.Condition(sqlParameter, value, operType), disk_Notice_DAL.TableName);

            // The same sqlParameter handed to MyQuery.Condition is sent with the command, so the
            // condition text must refer to it by its ParameterName.
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql, sqlParameter);
        }

        /// <summary>
        /// 根据条件得到数据集
        /// </summary>
        /// <param name="sqlParameter">查询参数</param>
        /// <param name="value">查询参数的Value</param>
        /// <param name="operType">比较运算符</param>
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {
            string strSql = string.Format("Select * From {1} where {0}", MyQuery.Condition(sqlParameter, value, operType), disk_Notice_DAL.TableName);
            // Select * returns every column of the table, so the row's shape differs from
            // GetDataItem's seven listed columns.
            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql, sqlParameter);
        }


        /// <summary>
        /// 根据条件得到数据条数
        /// </summary>
        /// <param name="sqlParameter">查询参数</param>
        /// <param name="value">查询参数的Value</param>
        /// <param name="operType">比较运算符</param>
        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {
            // Same filter as GetWhereDataTable, but only the number of matching rows is
            // returned.
            string strSql = string.Format("Select count(*) From {1} where {0}", MyQuery.Condition(sqlParameter, value, operType), disk_Notice_DAL.TableName);

            // The count(*) scalar is converted to int, and no match gives 0.
            return Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, strSql, sqlParameter));
        }
        #endregion

    }
}
