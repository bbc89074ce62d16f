/*
 * Reads and writes rows of the disk_ResourceFile table through SQLServerHelper, passing each value
 * as a typed SqlParameter rather than splicing it into the SQL text. Add, Update and DeleteItem
 * take an optional SqlTransaction: when one is given the statement runs inside it, otherwise on a
 * connection made from WebConnection.ConnectionString. DeleteList opens its own connection and
 * transaction and calls DeleteItem once per key, so the deletes commit or roll back together.
 * Query methods either pass a MyQuery's SQL, order and parameters to the helper or to the
 * inherited PageInfo, or build a one-condition statement from a caller's parameter whose column
 * name is first checked by CheckColumnName.
 */
using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Data.SqlClient;
using disk_DBUtility;
using disk_Common;
using WebDisk_Model;
namespace WebDisk_DAL
{
	/// <summary>
	/// 数据访问类:disk_ResourceFile
	/// </summary>
	public class disk_ResourceFile_DAL : SqlPagingHandler
	{
		/// <summary>
		/// Table name placed into every statement through string.Format, so every method here
		/// targets whatever this field holds when it runs.
		/// </summary>
		public static string TableName = "disk_ResourceFile";
		#region  BasicMethod
		#region ====Field====

		/// <summary>
		/// Column names of the table, kept as strings so conditions and parameters can be built
		/// from one spelling of each column.
		/// </summary>
		public static string df_id = "df_id";

		public static string df_dcid = "df_dcid";

		public static string df_urid = "df_urid";

		public static string df_term = "df_term";

		public static string df_index = "df_index";

		public static string df_name = "df_name";

		public static string df_size = "df_size";

		public static string df_ext = "df_ext";

		public static string df_path = "df_path";

		public static string df_cdate = "df_cdate";

		public static string df_code = "df_code";

		public static string df_note = "df_note";

        public static string df_Recommend = "df_Recommend";
		#endregion
		#region ====Sql Parameter====

		/// <summary>
		/// Each factory returns a new SqlParameter named "@" plus the column, with SourceColumn set
		/// to the bare column name. GetWhereDataTable, GetWhereDataRow and GetWhereCount read
		/// SourceColumn, so a parameter from these factories passes CheckColumnName. Because every
		/// call makes a new instance, a value set for one query is not carried into another.
		/// </summary>
		public static SqlParameter df_idParam()
		{
			SqlParameter param = new SqlParameter("@df_id",SqlDbType.UniqueIdentifier,16);

			param.SourceColumn = "df_id";
			return param;
		}


		public static SqlParameter df_dcidParam()
		{
			SqlParameter param = new SqlParameter("@df_dcid",SqlDbType.UniqueIdentifier,16);

			param.SourceColumn = "df_dcid";
			return param;
		}


		public static SqlParameter df_uridParam()
		{
			SqlParameter param = new SqlParameter("@df_urid",SqlDbType.UniqueIdentifier,16);

			param.SourceColumn = "df_urid";
			return param;
		}
		public static SqlParameter df_termParam()
		{
			SqlParameter param = new SqlParameter("@df_term",SqlDbType.UniqueIdentifier,16);

			param.SourceColumn = "df_term";
			return param;
		}
		public static SqlParameter df_indexParam()
		{
			SqlParameter param = new SqlParameter("@df_index",SqlDbType.Int,4);

			param.SourceColumn = "df_index";
			return param;
		}


		public static SqlParameter df_nameParam()
		{
			SqlParameter param = new SqlParameter("@df_name",SqlDbType.NVarChar,255);

			param.SourceColumn = "df_name";
			return param;
		}


		public static SqlParameter df_sizeParam()
		{
			SqlParameter param = new SqlParameter("@df_size",SqlDbType.BigInt,8);

			param.SourceColumn = "df_size";
			return param;
		}


		public static SqlParameter df_extParam()
		{
			SqlParameter param = new SqlParameter("@df_ext",SqlDbType.NVarChar,50);

			param.SourceColumn = "df_ext";
			return param;
		}


		public static SqlParameter df_pathParam()
		{
			SqlParameter param = new SqlParameter("@df_path",SqlDbType.NVarChar,500);

			param.SourceColumn = "df_path";
			return param;
		}


		public static SqlParameter df_cdateParam()
		{
			// DateTime and Text parameters are built without a size, since those types have a
			// fixed or unbounded length.
			SqlParameter param = new SqlParameter("@df_cdate",SqlDbType.DateTime);

			param.SourceColumn = "df_cdate";
			return param;
		}


		public static SqlParameter df_codeParam()
		{
			SqlParameter param = new SqlParameter("@df_code",SqlDbType.NVarChar,50);

			param.SourceColumn = "df_code";
			return param;
		}


		public static SqlParameter df_noteParam()
		{
			SqlParameter param = new SqlParameter("@df_note",SqlDbType.Text);

			param.SourceColumn = "df_note";
			return param;
		}

        /// <summary>
        /// df_Recommend is written by Update and read by GetDataItem, but it is not in Add's insert
        /// list.
        /// </summary>
        public static SqlParameter df_RecommendParam()
        {
            SqlParameter param = new SqlParameter("@df_Recommend", SqlDbType.Bit);
            param.SourceColumn = "df_Recommend";
            return param;
        }
		#endregion
		#region ====   Add   ====

        /// <summary>
        /// Add方法
        /// </summary>
        /// <param name="model">model</param>
        /// <returns>bool</returns>
        public bool Add(disk_ResourceFile_Model model, SqlTransaction tran)
		{
			// Inserts one row; df_index and df_Recommend are not in the column list, so this
			// method never sends values for them.
			StringBuilder strSql=new StringBuilder();
			strSql.Append(string.Format("insert into {0}(",TableName));
			strSql.Append("df_id,df_dcid,df_urid,df_term,df_name,df_size,df_ext,df_path,df_cdate,df_code,df_note");
			strSql.Append(") values (");
			strSql.Append("@df_id,@df_dcid,@df_urid,@df_term,@df_name,@df_size,@df_ext,@df_path,@df_cdate,@df_code,@df_note");
			strSql.Append(") ");

			SqlParameter[] parameters = {
					new SqlParameter("@df_id",SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@df_dcid",SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@df_urid",SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@df_term",SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@df_name",SqlDbType.NVarChar,255),
					new SqlParameter("@df_size",SqlDbType.BigInt,8),
					new SqlParameter("@df_ext",SqlDbType.NVarChar,50),
					new SqlParameter("@df_path",SqlDbType.NVarChar,500),
					new SqlParameter("@df_cdate",SqlDbType.DateTime),
					new SqlParameter("@df_code",SqlDbType.NVarChar,50),
					new SqlParameter("@df_note",SqlDbType.Text)};
			// Guid.Empty on any of the four key columns is sent as SQL NULL instead of as an
			// all-zero identifier.
			parameters[0].Value = model.df_id==Guid.Empty?Convert.DBNull:model.df_id;
			parameters[1].Value = model.df_dcid==Guid.Empty?Convert.DBNull:model.df_dcid;
			parameters[2].Value = model.df_urid==Guid.Empty?Convert.DBNull:model.df_urid;
			parameters[3].Value = model.df_term == Guid.Empty ? Convert.DBNull : model.df_term;
			parameters[4].Value = model.df_name;
			parameters[5].Value = model.df_size;
			parameters[6].Value = model.df_ext;
			parameters[7].Value = model.df_path;
			// An unset DateTime (MinValue, year 1) is sent as NULL, because SQL datetime cannot
			// hold dates before 1753 and the command would fail.
			parameters[8].Value = model.df_cdate==DateTime.MinValue?Convert.DBNull:model.df_cdate;
			parameters[9].Value = model.df_code;
			parameters[10].Value = model.df_note;

            // A non-null tran runs the insert on the caller's transaction and connection, so it
            // commits or rolls back with the caller's other work; null uses a connection of its
            // own.
            int rows = 0;
            if (tran != null)
            {
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }
			// Returns true when at least one row was affected, e.g. 1 for a normal insert.
			if (rows > 0)
			{
                return true;
			}
			else
			{
				return false;
			}
		}
        #endregion


        #region  ====BasicMethod ====
        /// <summary>
        /// 带参数查询
        /// </summary>
        /// <param name="pageindex">当前页码</param>
        /// <param name="pagesize">每页显示行数</param>
        /// <param name="query">Myquery对象</param>
        /// <param name="count">总行数</param>
        /// <returns>值</returns>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            // Hands the MyQuery's from, columns, order, reverse order, where and parameters to the
            // inherited PageInfo, which also supplies the total row count through count.
            DataTable dt = PageInfo(WebConnection.ConnectionString, query.ToFrom(), pageindex, pagesize,
                  query.ToColumn(), query.ToOrder(), query.ToReverseOrder(), query.ToWhere(), query.ToParameter().ToArray(), out count);
            if (dt.Rows.Count > 0)
            {
                // The sort is set only when rows came back; it changes only the order seen through
                // dt.DefaultView, not the order of dt.Rows.
                dt.DefaultView.Sort = query.ToOrder();
            }
            return dt;
        }
        /// <summary>
        /// 根据Myquery来查询
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public DataTable QueryData(MyQuery query)
        {
            // The query supplies both the full SQL text and its parameters, so the two must come
            // from the same MyQuery to match.
            string sql = query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, query.ToParameter().ToArray());
        }
        #endregion

        #region === Update===
        /// <summary>
        /// 更新一条数据
        /// </summary>
        /// <param name="model">models</param>
        /// <returns>true or false</returns>
        public bool Update(disk_ResourceFile_Model model, SqlTransaction tran)
        {
            // Overwrites every column except df_index for the row whose df_id matches; fields left
            // unset in the model are written as NULL or as their default values.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("update {0} set ",TableName));
            strSql.Append(" df_dcid = @df_dcid , ");
            strSql.Append(" df_urid = @df_urid , ");
            strSql.Append(" df_term = @df_term , ");
            strSql.Append(" df_name = @df_name , ");
            strSql.Append(" df_size = @df_size , ");
            strSql.Append(" df_ext = @df_ext , ");
            strSql.Append(" df_path = @df_path , ");
            strSql.Append(" df_cdate = @df_cdate , ");
            strSql.Append(" df_code = @df_code , ");
            strSql.Append(" df_note = @df_note,  ");
            strSql.Append(" df_Recommend=@df_Recommend");
            // The key is the only filter, so at most the rows with this df_id are changed.
            strSql.Append(" where df_id=@df_id  ");
            
            SqlParameter[] parameters = {
					new SqlParameter("@df_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@df_dcid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@df_urid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@df_term", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@df_name", SqlDbType.NVarChar,255),
					new SqlParameter("@df_size", SqlDbType.BigInt,8),
					new SqlParameter("@df_ext", SqlDbType.NVarChar,50),
					new SqlParameter("@df_path", SqlDbType.NVarChar,500),
					new SqlParameter("@df_cdate", SqlDbType.DateTime),
					new SqlParameter("@df_code", SqlDbType.NVarChar,50), 
					new SqlParameter("@df_note", SqlDbType.Text), 
                    new SqlParameter("@df_Recommend", SqlDbType.Bit)};

			// If df_id is Guid.Empty it is sent as NULL, and "df_id=NULL" matches no row under
			// standard NULL comparison, so rows stays 0 and the method returns false.
			parameters[0].Value = model.df_id==Guid.Empty? Convert.DBNull :model.df_id;
			parameters[1].Value = model.df_dcid == Guid.Empty ? Convert.DBNull : model.df_dcid;
			parameters[2].Value = model.df_urid == Guid.Empty?Convert.DBNull:model.df_urid;
			parameters[3].Value = model.df_term == Guid.Empty ? Convert.DBNull : model.df_term;
			parameters[4].Value = model.df_name;
			parameters[5].Value = model.df_size;
			parameters[6].Value = model.df_ext;
			parameters[7].Value = model.df_path;
			parameters[8].Value = model.df_cdate==DateTime.MinValue?Convert.DBNull: model.df_cdate;
			parameters[9].Value = model.df_code;
			parameters[10].Value = model.df_note;
			// Index 11 is df_Recommend, the last parameter in the array, which is declared in the
			// same order as the placeholders.
			parameters[11].Value = model.df_Recommend;
            // The same branch as in Add: a transaction given by the caller is used, otherwise a
            // separate connection.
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

        #endregion
        #region ===GetDataItem==
        /// <summary>
        /// 根据Key获取一行数据
        /// </summary>
        /// <param name="df_id">df_id</param>
        /// <returns>DataRow</returns>
        public DataRow GetDataItem(Guid df_id)
        {
            // Selects the columns by name, including df_index and df_Recommend, for a single
            // df_id; the shape of the result when no row matches depends on
            // SQLServerHelper.DataRow.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select df_id, df_dcid, df_urid,df_term, df_index, df_name, df_size, df_ext, df_path, df_cdate, df_code, df_note,df_Recommend  ");
            strSql.Append(string.Format("  from {0} ", TableName));
            strSql.Append(" where df_id=@df_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@df_id", SqlDbType.UniqueIdentifier,16)};
            parameters[0].Value = df_id;
            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
        }
        #endregion





        #region===删除=====
        /// <summary>
        /// 删除多条数据
        /// </summary>
        /// <param name="keys"></param>
        public int DeleteList(string[] keys)
        {
            // Deletes each key in one transaction and returns how many keys matched a row; an
            // empty array commits nothing and returns 0.
            int reval = 0;
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                // The transaction lives on this method's connection, and the using block disposes
                // the connection after commit or rethrow.
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    foreach (string key in keys)
                    {
                        // new Guid(key) throws FormatException on a malformed string, which jumps
                        // to the catch, rolls back any deletes already done and rethrows. A key
                        // with no matching row is not an error: it just does not add to the count,
                        // e.g. three keys with one missing returns 2.
                        if (DeleteItem(new Guid(key), tran))
                        {
                            reval++;
                        }
                    }
                    // Commit runs only after every key has been processed without an exception.
                    tran.Commit();
                }
                catch (Exception e)
                {
                    // A failing rollback is swallowed so that the original exception, not the
                    // rollback error, reaches the caller.
                    try
                    {
                        tran.Rollback();
                    }
                    catch
                    {

                    }
                    throw e;
                }
            }
            return reval;

        }
        #endregion


        #region ==删除==
        public bool DeleteItem(Guid key,SqlTransaction tran)
        {
            // Removes the row with the given df_id and returns true only if a row was deleted.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("delete from {0} ",TableName));
            strSql.Append(" where df_id=@df_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@df_id", SqlDbType.UniqueIdentifier,16)};
            parameters[0].Value = key;
            int rows = 0;
            // DeleteList passes its own transaction here, so each delete in a batch joins that
            // batch's commit or rollback.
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
         #endregion
        #region ==删除==
        /// <summary>
        /// 删除一条数据
        ///</summary>
        public bool DeleteItem(Guid key)
        {
            // Runs the delete on its own connection with no transaction.
            return DeleteItem(key, null);
        }



        #endregion


        #region==查询==

        /// <summary>
        /// 检查字段名只含字母、数字和下划线
        /// </summary>
        /// <param name="columnName">字段名</param>
        private static void CheckColumnName(string columnName)
        {
            // The name must start with a letter or underscore and contain only letters, digits and
            // underscores: "df_name" passes, while null, "", "1df" or "df name" throw
            // ArgumentException.
            if (string.IsNullOrEmpty(columnName) || !Regex.IsMatch(columnName, "^[A-Za-z_][A-Za-z0-9_]*$"))
            {
                throw new ArgumentException("Invalid column name", "columnName");
            }
        }

        /// <summary>
        /// 根据相关参数查询数据是否存在
        /// </summary>
        /// <param name="column_Name">sql字段名称（例如news_ProductID)</param>
        /// <param name="param">sqlparameter参数</param>
        /// <param name="value">查询该条数据的值</param>
        /// <returns></returns>
        public bool isExist(string column_Name, SqlParameter param, object value)
        {
            // The column name is put directly into the SQL text, so it is checked before any SQL
            // is built.
            CheckColumnName(column_Name);
            StringBuilder strSql = new StringBuilder();
            // For column "df_name" this yields "Select count(*) From disk_ResourceFile where
            // df_name=@df_name", so param must be named "@" plus the column name or the
            // placeholder has no value.
            strSql.Append(string.Format("Select count(*) From {1} where {0}=@{0}", column_Name,TableName));
            // The value is stored on the caller's parameter object and stays there after the call.
            param.Value = value;
            // Any count above zero, e.g. 3 duplicate names, returns true.
            int result = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), param));
            if (result > 0)
            {
                return true;
            }
            else { return false; }
        }
        /// <summary>
        /// 获取相应条件下的数据集
        /// </summary>
        /// <param name="sqlParameter"></param>
        /// <param name="operType"></param>
        /// <returns></returns>
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {
            // The WHERE column comes from SourceColumn, the placeholder from the parameter name; the
            // *Param() factories set both to the same column. The caller's parameter object keeps
            // the value after the call.
            CheckColumnName(sqlParameter.SourceColumn);
            StringBuilder strSql = new StringBuilder();
            // MyQuery.Condition returns the text placed after "where"; the table name fills the
            // {1} slot.
            strSql.Append(string.Format("Select * From {1} where {0}", MyQuery.Condition(sqlParameter, value, operType), TableName));
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), sqlParameter);
        }
        /// <summary>
        /// 获取相应条件下的DataRow
        /// </summary>
        /// <param name="sqlParameter"></param>
        /// <param name="operType"></param>
        /// <returns></returns>
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {
            // Same checks and condition building as GetWhereDataTable, but the helper returns a
            // single DataRow instead of the whole result.
            CheckColumnName(sqlParameter.SourceColumn);
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("Select * From {1} where {0}", MyQuery.Condition(sqlParameter, value, operType), TableName));
            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), sqlParameter);
        }


        /// <summary>
        /// 获取相应条件下的数据条数
        /// </summary>
        /// <param name="sqlParameter"></param>
        /// <param name="operType"></param>
        /// <returns></returns>
        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {
            // Counts the matching rows rather than returning them, using the same column check and
            // condition.
            CheckColumnName(sqlParameter.SourceColumn);
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("Select count(*) From {1} where {0}", MyQuery.Condition(sqlParameter, value, operType), TableName));
            // ExecuteScalar returns the single count value, which is converted to int.
            return Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), sqlParameter));
        }

        #endregion
		#endregion  BasicMethod
	}
}
