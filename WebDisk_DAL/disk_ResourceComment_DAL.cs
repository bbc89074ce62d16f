/*
 * Reads and writes rows of the disk_ResourceComment table through SQLServerHelper, with
 * parameterized text commands whose table name comes from the static TableName. Static column-name
 * strings and SqlParameter factories describe each column. Add, Update and DeleteItem run on a
 * caller's SqlTransaction when one is given, and otherwise through WebConnection.ConnectionString.
 * DeleteList opens one connection and transaction and sends every key through DeleteItem on it, so
 * the whole batch commits or rolls back together. Paging and ad hoc queries take their SQL from
 * MyQuery and the inherited PageInfo, and isExist and the GetWhere methods send the caller's
 * SqlParameter with the command.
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
	/// disk_ResourceComment 数据访问层类
	/// </summary>
	public class disk_ResourceComment_DAL : disk_DBUtility.SqlPagingHandler
	{
		#region Sql参数

		/// <summary>
		/// rc_id rc_id
		/// </summary>
		public static string rc_id = "rc_id";
		/// <summary>
		/// rc_idParam
		/// </summary>
		public static SqlParameter rc_idParam()
		{
			// Every call returns a new parameter, so setting its Value touches no other query;
			// each factory below is built the same way with its column's type and size.
			SqlParameter param = new SqlParameter("@rc_id", SqlDbType.UniqueIdentifier, 16);
			param.SourceColumn = "rc_id";
			return param;
		}

		/// <summary>
		/// rc_index 序号
		/// </summary>
		public static string rc_index = "rc_index";
		/// <summary>
		/// rc_indexParam
		/// </summary>
		public static SqlParameter rc_indexParam()
		{
			SqlParameter param = new SqlParameter("@rc_index", SqlDbType.Int, 4);
			param.SourceColumn = "rc_index";
			return param;
		}

		/// <summary>
		/// rc_comment rc_comment
		/// </summary>
		public static string rc_comment = "rc_comment";
		/// <summary>
		/// rc_commentParam
		/// </summary>
		public static SqlParameter rc_commentParam()
		{
			// The 500-character size matches the rc_comment parameters built in Add and Update.
			SqlParameter param = new SqlParameter("@rc_comment", SqlDbType.NVarChar, 500);
			param.SourceColumn = "rc_comment";
			return param;
		}

		/// <summary>
		/// rc_dfid rc_dfid
		/// </summary>
		public static string rc_dfid = "rc_dfid";
		/// <summary>
		/// rc_dfidParam
		/// </summary>
		public static SqlParameter rc_dfidParam()
		{
			// rc_dfid and rc_urid are uniqueidentifier columns like rc_id, so their parameters
			// carry size 16 as well.
			SqlParameter param = new SqlParameter("@rc_dfid", SqlDbType.UniqueIdentifier, 16);
			param.SourceColumn = "rc_dfid";
			return param;
		}

		/// <summary>
		/// rc_urid rc_urid
		/// </summary>
		public static string rc_urid = "rc_urid";
		/// <summary>
		/// rc_uridParam
		/// </summary>
		public static SqlParameter rc_uridParam()
		{
			SqlParameter param = new SqlParameter("@rc_urid", SqlDbType.UniqueIdentifier, 16);
			param.SourceColumn = "rc_urid";
			return param;
		}

		/// <summary>
		/// rc_cdate rc_cdate
		/// </summary>
		public static string rc_cdate = "rc_cdate";
		/// <summary>
		/// rc_cdateParam
		/// </summary>
		public static SqlParameter rc_cdateParam()
		{
			SqlParameter param = new SqlParameter("@rc_cdate", SqlDbType.DateTime);
			param.SourceColumn = "rc_cdate";
			return param;
		}


		#endregion

		/// <summary>
		/// 表名
		/// </summary>
		public static string TableName = "disk_ResourceComment";
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(WebDisk_Model.disk_ResourceComment_Model model, SqlTransaction tran)
		{
		    StringBuilder strSql = new StringBuilder();			
			// Only the table name is formatted into the text; row values go through parameters.
			strSql.Append(string.Format("insert into {0}(", disk_ResourceComment_DAL.TableName));
			// rc_index is not in the column list, so Add never writes it and the row takes
			// whatever value the table supplies.
			strSql.Append("rc_id,rc_comment,rc_dfid,rc_urid,rc_cdate");
			strSql.Append(") values (");
			strSql.Append("@rc_id,@rc_comment,@rc_dfid,@rc_urid,@rc_cdate");
            strSql.Append(") ");

            SqlParameter[] sqlParameters = new SqlParameter[] {
				new SqlParameter("@rc_id", SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@rc_comment", SqlDbType.NVarChar,500),
				new SqlParameter("@rc_dfid", SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@rc_urid", SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@rc_cdate", SqlDbType.DateTime)};

		    // Each of the three guid columns is sent as NULL when its model value is Guid.Empty.
		    // For example, a comment whose rc_urid was never set inserts NULL there while the
		    // other columns keep their values.
		    sqlParameters[0].Value = model.rc_id == Guid.Empty ? Convert.DBNull : (object)model.rc_id;
            sqlParameters[1].Value = model.rc_comment;
			sqlParameters[2].Value = model.rc_dfid == Guid.Empty ? Convert.DBNull : (object)model.rc_dfid;
			sqlParameters[3].Value = model.rc_urid == Guid.Empty ? Convert.DBNull : (object)model.rc_urid;
			// DateTime.MinValue, the default for an unset date, is below the 1753 start of
			// SqlDbType.DateTime, so it is sent as NULL instead.
			sqlParameters[4].Value = model.rc_cdate == System.DateTime.MinValue ? Convert.DBNull : (object)model.rc_cdate;
            int rows = 0;
            // A given transaction makes the insert part of it, and committing is left to the
            // caller; with null the helper runs it through the connection string.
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
            // All SQL pieces and the parameters come from query, and count is whatever PageInfo
            // passes back.
            DataTable dt = PageInfo(WebConnection.ConnectionString, query.ToFrom(), pageindex, pagesize, query.ToColumn(), query.ToOrder(), query.ToReverseOrder(), query.ToWhere(), query.ToParameter().ToArray(), out count);
            if (dt.Rows.Count > 0)
            {
                // The page's default view gets the same order expression, and an empty table is
                // returned without it.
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
            // Statement text and parameters both come from query, so their names must agree.
            string strSql = query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql, query.ToParameter().ToArray());
        }
		#endregion

        #region 修改一条数据
        /// <summary>
        /// 修改一条数据
        /// </summary>
        public bool Update(WebDisk_Model.disk_ResourceComment_Model model, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("update {0} set ", disk_ResourceComment_DAL.TableName));
            // All columns except rc_id and rc_index are replaced, so fields the caller leaves
            // unset become NULL for the guid and date columns.
            strSql.Append(" rc_comment = @rc_comment , ");
            strSql.Append(" rc_dfid = @rc_dfid , ");
            strSql.Append(" rc_urid = @rc_urid , ");
            strSql.Append(" rc_cdate = @rc_cdate  ");
            strSql.Append(" where rc_id=@rc_id  ");

            SqlParameter[] parameters = new SqlParameter[] {
				new SqlParameter("@rc_id", SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@rc_comment", SqlDbType.NVarChar,500),
				new SqlParameter("@rc_dfid", SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@rc_urid", SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@rc_cdate", SqlDbType.DateTime)};

            // An rc_id of Guid.Empty is sent as NULL; rc_id = NULL matches nothing under default
            // ANSI null handling, so Update returns false.
            parameters[0].Value = model.rc_id == Guid.Empty ? Convert.DBNull : (object)model.rc_id;
            parameters[1].Value = model.rc_comment;
            parameters[2].Value = model.rc_dfid == Guid.Empty ? Convert.DBNull : (object)model.rc_dfid;
            parameters[3].Value = model.rc_urid == Guid.Empty ? Convert.DBNull : (object)model.rc_urid;
            parameters[4].Value = model.rc_cdate == System.DateTime.MinValue ? Convert.DBNull : (object)model.rc_cdate;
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

        #region 得一行数据
        /// <summary>
        /// 得一行数据
        /// </summary>
        public DataRow GetDataItem(Guid rc_id)
        {
            StringBuilder strSql = new StringBuilder();
            // Only the fetched row is returned.
            strSql.Append("select rc_id, rc_index, rc_comment, rc_dfid, rc_urid, rc_cdate  ");
            strSql.Append(string.Format("  from {0} ", TableName));
            strSql.Append(" where rc_id=@rc_id ");
            SqlParameter[] parameters = new SqlParameter[] {
				new SqlParameter("@rc_id", SqlDbType.UniqueIdentifier,16)			};
            // The explicit list returns six columns, while GetWhereDataRow's Select * returns
            // every column.
            parameters[0].Value = rc_id;


            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除数据
        /// </summary>
        public int DeleteList(string[] keys)
        {
            // Counts keys whose delete affected a row: for example, keys for two stored comments
            // plus one unknown guid give 2, and a repeated key counts once.
            int nResult = 0;

            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                // One connection and transaction cover all keys, so a failure partway undoes the
                // earlier deletes.
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    foreach (string key in keys)
                    {
                        // A key that is not guid text makes new Guid throw FormatException, which
                        // goes to the catch and rolls back; a null keys array fails the same way.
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
                    // Rollback errors are swallowed so the exception from the loop or commit is
                    // the one passed on.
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
            strSql.Append(" where rc_id=@rc_id ");
            SqlParameter[] parameters = new SqlParameter[] {
				new SqlParameter("@rc_id", SqlDbType.UniqueIdentifier,16)			};

            parameters[0].Value = key;
            int rows = 0;
            // From DeleteList the delete joins its transaction; with null the helper runs it on
            // its own.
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
            // {0} is both the column and the parameter name, so param must be named "@" plus
            // column_Name, for example "@rc_dfid" from rc_dfidParam() for column "rc_dfid";
            // column_Name goes into the text as given.
            string strSql = string.Format("Select count(*) From {1} where {0}=@{0}", column_Name, disk_ResourceComment_DAL.TableName);
            // The caller's parameter keeps value as its Value after the call.
            param.Value = value;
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
            // operType chooses the comparison on the parameter's SourceColumn, and its Value is
            // overwritten.
            string strSql = string.Format("Select * From {1} where {0}", MyQuery.Condition(sqlParameter, value, operType), disk_ResourceComment_DAL.TableName);

            // The same parameter handed to MyQuery.Condition goes with the command, so the
            // condition must name it by its ParameterName.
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
            string strSql = string.Format("Select * From {1} where {0}", MyQuery.Condition(sqlParameter, value, operType), disk_ResourceComment_DAL.TableName);
            // Returns a single DataRow of Select * columns, so its shape differs from GetDataItem.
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
            // Counts the rows where the parameter's column compares with value as operType says.
            string strSql = string.Format("Select count(*) From {1} where {0}", MyQuery.Condition(sqlParameter, value, operType), disk_ResourceComment_DAL.TableName);

            // The count(*) scalar becomes an int, with 0 when nothing matches.
            return Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, strSql, sqlParameter));
        }
        #endregion

    }
}
