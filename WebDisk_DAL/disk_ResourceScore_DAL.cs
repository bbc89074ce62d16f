/*
 * Reads and writes rating rows in the disk_ResourceScore table, each tying a score to a resource
 * id (rs_rfid) and a user id (rs_urid) under the key rs_id. Static column names and parameter
 * factories give callers SqlParameters whose SourceColumn names the column, and the isExist and
 * GetWhere methods build their WHERE clauses from that pairing. Each write method takes an
 * optional SqlTransaction. With one, it runs on that transaction's connection; with null, it opens
 * its own connection from WebConnection.ConnectionString. DeleteList runs many DeleteItem calls
 * inside one transaction. GetResourceFileScore and isExistScore answer the average score of a
 * resource and whether a user has already rated it.
 */
using disk_DBUtility;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using WebDisk_Model;

namespace WebDisk_DAL
{
	//disk_ResourceScore
	/// <summary>
	/// disk_ResourceScore数据访问类:disk_ResourceScore
	/// </summary>
	public class disk_ResourceScore_DAL : SqlPagingHandler
	{
		#region  BasicMethod

        #region 常用字段名
        /// <summary>
        /// Table and column names as they appear in the database. TableName is spliced into every
        /// SQL string in this class, so it must match the schema exactly.
        /// </summary>
        public static String TableName = "disk_ResourceScore";
        public static String rs_id = "rs_id";
        public static String rs_index = "rs_index";
        public static String rs_score = "rs_score";
        public static String rs_rfid = "rs_rfid";
        public static String rs_urid = "rs_urid";
        public static String rs_date = "rs_date";
        #endregion

        #region 创建参数方法
        /// <summary>
        /// Each factory returns a new parameter named @ plus the column, with SourceColumn set to
        /// the same column, so the name and the column stay paired. Because every call makes a
        /// fresh object, setting Value on one parameter does not affect another.
        /// </summary>
        public static SqlParameter rs_idParam()
        {
            SqlParameter sqlParameter = new SqlParameter("@rs_id", SqlDbType.UniqueIdentifier, 16);
            sqlParameter.SourceColumn = "rs_id";
            return sqlParameter;
        }
        /// <summary>
        /// Add and Update never write rs_index, so this factory and GetDataItem are the only places
        /// here that refer to that column.
        /// </summary>
        public static SqlParameter rs_indexParam()
        {
            SqlParameter sqlParameter = new SqlParameter("@rs_index", SqlDbType.Int, 4);
            sqlParameter.SourceColumn = "rs_index";
            return sqlParameter;
        }
        public static SqlParameter rs_scoreParam()
        {
            SqlParameter sqlParameter = new SqlParameter("@rs_score", SqlDbType.Int, 4);
            sqlParameter.SourceColumn = "rs_score";
            return sqlParameter;
        }
        public static SqlParameter rs_rfidParam()
        {
            SqlParameter sqlParameter = new SqlParameter("@rs_rfid", SqlDbType.UniqueIdentifier, 16);
            sqlParameter.SourceColumn = "rs_rfid";
            return sqlParameter;
        }
        public static SqlParameter rs_uridParam()
        {
            SqlParameter sqlParameter = new SqlParameter("@rs_urid", SqlDbType.UniqueIdentifier, 16);
            sqlParameter.SourceColumn = "rs_urid";
            return sqlParameter;
        }
        public static SqlParameter rs_dateParam()
        {
            SqlParameter sqlParameter = new SqlParameter("@rs_date", SqlDbType.DateTime);
            sqlParameter.SourceColumn = "rs_date";
            return sqlParameter;
        }
        #endregion

        #region 添加

        /// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(disk_ResourceScore_Model model, SqlTransaction tran)
		{
            // rs_index is left out of the column list, so the new row gets whatever the table
            // itself supplies for that column.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("insert into {0}(", TableName));
            strSql.Append("rs_id,rs_score,rs_rfid,rs_urid,rs_date");
            strSql.Append(") values (");
            strSql.Append("@rs_id,@rs_score,@rs_rfid,@rs_urid,@rs_date");			
			strSql.Append(") ");
			

			SqlParameter[] parameters = {
					new SqlParameter("@rs_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@rs_score", SqlDbType.Int,4),
					new SqlParameter("@rs_rfid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@rs_urid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@rs_date", SqlDbType.DateTime)};
			
			// Guid.Empty means unset and is sent as SQL NULL, so a model whose rs_rfid is
			// Guid.Empty stores NULL in rs_rfid. rs_score has no such mapping, so a score of 0 is
			// stored as 0.
			parameters[0].Value = model.rs_id == Guid.Empty ? Convert.DBNull : model.rs_id;                        
			parameters[1].Value = model.rs_score;					
			parameters[2].Value = model.rs_rfid == Guid.Empty ? Convert.DBNull : model.rs_rfid;					
			parameters[3].Value = model.rs_urid == Guid.Empty ? Convert.DBNull : model.rs_urid;					
			// DateTime.MinValue (year 1) is below the earliest value SQL Server's datetime type
			// accepts (1753). Sending NULL for an unset date keeps the command from failing.
			parameters[4].Value = model.rs_date == DateTime.MinValue ? Convert.DBNull : model.rs_date;					
						
			int rows=0;
			// With a transaction, the insert joins that transaction's connection and the caller
			// commits or rolls it back. Without one, the insert runs on its own connection and
			// takes effect at once.
			if (tran !=null)
			{
				rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);			
			}
			else
			{
				rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);			
			}
			// The result is true only when at least one row was inserted.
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
            // Passes every part of the query to the paging routine of SqlPagingHandler: FROM,
            // columns, ORDER BY and its reverse, WHERE and the parameter list. That routine's out
            // value becomes count, the total number of matching rows rather than the size of this
            // page.
            DataTable resultDT = PageInfo(WebConnection.ConnectionString,
                query.ToFrom(), pageindex,
                pagesize, query.ToColumn(),
                query.ToOrder(), query.ToReverseOrder(),
                query.ToWhere(), query.ToParameter().ToArray(), out count);
            // The sort is set only on DefaultView, so Rows keeps the order the query returned and
            // only readers of the view see ToOrder's order. An empty page skips the sort.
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
            // Runs the complete SQL that MyQuery builds, without paging, with the parameter list
            // it produced.
            string commandText = query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, commandText, query.ToParameter().ToArray());
        }		

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(disk_ResourceScore_Model model, SqlTransaction tran)
		{
			// rs_id and rs_index are not in the SET list. rs_id only selects the row, and rs_index
			// keeps its stored value.
			StringBuilder strSql=new StringBuilder();
			strSql.Append(string.Format("update {0} set ",TableName));
			strSql.Append(" rs_score = @rs_score , ");
			strSql.Append(" rs_rfid = @rs_rfid , ");
			strSql.Append(" rs_urid = @rs_urid , ");
			strSql.Append(" rs_date = @rs_date  ");			
			strSql.Append(" where rs_id=@rs_id  ");
						
			SqlParameter[] parameters = {
					new SqlParameter("@rs_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@rs_score", SqlDbType.Int,4),
					new SqlParameter("@rs_rfid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@rs_urid", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@rs_date", SqlDbType.DateTime)};
			
			// If rs_id is Guid.Empty, it is sent as NULL. Because rs_id=NULL matches no row in
			// SQL, the update then changes nothing and returns false.
			parameters[0].Value = model.rs_id == Guid.Empty ? Convert.DBNull : model.rs_id;                        
			parameters[1].Value = model.rs_score;					
			parameters[2].Value = model.rs_rfid == Guid.Empty ? Convert.DBNull : model.rs_rfid;					
			parameters[3].Value = model.rs_urid == Guid.Empty ? Convert.DBNull : model.rs_urid;					
			parameters[4].Value = model.rs_date == DateTime.MinValue ? Convert.DBNull : model.rs_date;					
						
			int rows=0;
			if (tran != null)
			{
				rows =SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);			
			}
			else
			{
				rows =SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);			
			}
			// A false result means no row had the given rs_id.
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
		public DataRow GetDataItem(Guid rs_id)
		{
			StringBuilder strSql=new StringBuilder();
			// Fetches all six columns, rs_index included, for the single row with this key.
			strSql.Append("select rs_id, rs_index, rs_score, rs_rfid, rs_urid, rs_date  ");			
			strSql.Append(string.Format("  from {0} ",TableName));
			strSql.Append(" where rs_id=@rs_id ");
			SqlParameter[] parameters = {
					new SqlParameter("@rs_id", SqlDbType.UniqueIdentifier,16)			};
			parameters[0].Value = rs_id;

            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
		}

		/// <summary>
		/// 批量删除数据
		/// </summary>
		public int DeleteList(string[] keys)
		{
			// Every delete shares one connection and one transaction. Either all matched keys are
			// removed, or, on any exception, none are.
			int rowsAffected=0;
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
			{
				conn.Open();
                SqlTransaction trans = conn.BeginTransaction();
				try
				{
					// Each key must be a guid string. A malformed one makes new Guid throw
					// FormatException, which rolls back the deletions already made. A key with no
					// matching row is simply not counted, so a duplicated key counts once. An
					// empty array commits nothing and returns 0.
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
					// A failing Rollback is swallowed so that the exception from the delete loop
					// is the one that propagates.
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
			StringBuilder strSql=new StringBuilder();
			strSql.Append(string.Format("delete from {0} ",TableName));
			strSql.Append(" where rs_id=@rs_id ");
			SqlParameter[] parameters = {
					new SqlParameter("@rs_id", SqlDbType.UniqueIdentifier,16)			};
			parameters[0].Value = key;

			int rows=0;
			if (tran != null)
            {
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
			}
			else
			{
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
			}
			// True when the key matched a row. An unknown key returns false and is not treated as
			// an error.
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
            // Passing null makes the delete run on its own connection and take effect at once.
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
            // column_Name fills both the column and the parameter name: "rs_urid" gives "where
            // rs_urid=@rs_urid". The parameter must therefore be named @ plus that column, which
            // the matching factory above supplies.
            string sql = string.Format("Select count(*) From {1} where {0}=@{0}", column_Name, TableName);
            // The value is written onto the caller's parameter object, so any later reuse of that
            // object carries this value.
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
            // operType chooses the comparison. The column comes from the parameter's SourceColumn,
            // so use the factory methods above.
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
            // Counts rows whose SourceColumn column compares with value as operType says.
            string sql = string.Format("Select count(*) From {1} where {0}", MyQuery.Condition(sqlParameter, value, operType), TableName);
            return Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter));
        }

        /// <summary>
        /// 获取对应资源的评分的平均分
        /// </summary>
        /// <param name="df_id"></param>
        /// <returns></returns>
        public decimal GetResourceFileScore(Guid df_id)
        {
            // Average score of one resource. The CASE returns 0 when there are no ratings, which
            // avoids division by zero. The sum is made decimal first, so scores 4 and 5 give 4.5.
            string sql = string.Format(@"Select  CASE count(*) WHEN 0     THEN 0
                                         ELSE  isnull(sum(rs_score),0)*1.0/count(*) END
                                         From {0} where rs_rfid=@rs_rfid", TableName);
            SqlParameter sqlParameter = new SqlParameter("@rs_rfid",SqlDbType.UniqueIdentifier);
            sqlParameter.Value = df_id;
            // For example, ratings 3, 4 and 4 give 11*1.0/3, about 3.67, which is converted to
            // decimal. The 0 fallback covers a null result from the helper.
            object score = SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);
            if (score != null)
            {
                return Convert.ToDecimal(score);
            }
            else
            {
                return 0.0m;
            }
        }

        /// <summary>
        /// 判断该操作用户是否已评分资源
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="rfid"></param>
        /// <returns></returns>
        public Guid isExistScore(Guid userID,Guid rfid)
        {
            // Looks up one user's rating row for one resource. ExecuteScalar reads the first
            // column of the first row, so if several rows match, only one rs_id comes back.
            string sql = string.Format("Select rs_id From {0} where rs_urid=@rs_urid AND rs_rfid=@rs_rfid", TableName);

            // The factories name these parameters @rs_urid and @rs_rfid, matching the placeholders
            // in the SQL text.
            SqlParameter urid = rs_uridParam();
            urid.Value = userID;

            SqlParameter rf_id = rs_rfidParam();
            rf_id.Value = rfid;
            object oId = SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, urid, rf_id);
            // Guid.Empty signals that the user has not rated the resource yet. Any other value is
            // the existing row's rs_id, which can be passed to Update or DeleteItem.
            if (oId != null)
            {
                return new Guid(oId.ToString());
            }
            else
            {
                return Guid.Empty;
            }
        }
		#endregion  BasicMethod
	}
}
