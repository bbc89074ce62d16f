/*
 * Reads and writes rows of the disk_Function table, which holds an id, a name and a sort value,
 * through SQLServerHelper and the shared WebConnection.ConnectionString. Inserts, updates,
 * single-row reads, existence checks and deletes build parameterized SQL around the static
 * TableName field. Paging and free queries hand a MyQuery object's SQL pieces and parameters to
 * the inherited PageInfo or to SQLServerHelper.DataTable. DeleteList opens one connection and
 * transaction and passes every key through DeleteItem with that transaction, so the whole batch
 * commits or rolls back together.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using disk_DBUtility;

namespace WebDisk_DAL
{
	/// <summary>
	/// 数据访问类:disk_Function_DAL
	/// </summary>
	public class disk_Function_DAL:SqlPagingHandler
	{
		#region  BasicMethod

		#region 表名与列名
		/// <summary>
		/// The table and column names are public, static and writable; the SQL in this class
		/// concatenates TableName but spells the column names literally.
		/// </summary>
		public static string TableName = "disk_Function";
		public static string f_id = "f_id";
		public static string f_name = "f_name";
		public static string f_sort = "f_sort";
		#endregion 表名与列名

		#region 获取单条记录参数
		/// <summary>
		/// Each factory returns a fresh parameter named @ plus its column name, with that column's
		/// type and size, which is the naming isExist expects.
		/// </summary>
		public static SqlParameter f_idParam()
		{
			SqlParameter p = new SqlParameter("@f_id", SqlDbType.UniqueIdentifier, 16);
			p.SourceColumn = "f_id";
			return p;
		}
		public static SqlParameter f_nameParam()
		{
			SqlParameter p = new SqlParameter("@f_name", SqlDbType.NVarChar, 50);
			p.SourceColumn = "f_name";
			return p;
		}
		public static SqlParameter f_sortParam()
		{
			SqlParameter p = new SqlParameter("@f_sort", SqlDbType.Int, 4);
			p.SourceColumn = "f_sort";
			return p;
		}
		#endregion 获取单条记录参数

        #region  ExtensionMethod


		/// <summary>
		/// 增加一条数据
		/// </summary>
		/// <param name="model"></param>
		/// <returns></returns>
		public bool Add(WebDisk_Model.disk_Function_Model model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into "+TableName+"(");
			strSql.Append("f_id,f_name,f_sort");
			strSql.Append(") values (");
			strSql.Append("@f_id,@f_name,@f_sort");
			strSql.Append(") ");
			
			SqlParameter[] parameters = {
					new SqlParameter("@f_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@f_name", SqlDbType.NVarChar,50),
					new SqlParameter("@f_sort", SqlDbType.Int,4)};

			// Guid.Empty is sent as DBNull rather than as a real id; any other id is inserted as
			// given.
			parameters[0].Value =  (model.f_id != Guid.Empty ? (Object)model.f_id : Convert.DBNull);
			parameters[1].Value = model.f_name;
			parameters[2].Value = model.f_sort;
			
			// 调用 SQLServerHelper 类中的方法：ExecuteNonQuery()，
			// 去执行向数据库中所插入数据的SQL语句
			// 此行代码执行后将返回受影响的行数
			int rows=SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(),parameters);
      
			// Success means at least one row was affected; a single-row insert reports 1.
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
        /// 查询分页数据 
        /// </summary> 
        /// <param name="pageindex">页码(下标0)</param> 
        /// <param name="pagesize">每页大小</param> 
        /// <param name="query">查询条件</param> 
        /// <param name="count">得到总数</param> 
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            // PageInfo gets the FROM text, column list, order, reversed order, WHERE text and
            // parameters all from the same query object, returns one page (pageindex starts at 0)
            // and writes the total row count to count.
            DataTable dt= base.PageInfo(WebConnection.ConnectionString, query.ToFrom(), pageindex, pagesize, query.ToColumn(), query.ToOrder(),query.ToReverseOrder(),query.ToWhere(), query.ToParameter().ToArray(),out count);
            if (dt.Rows.Count > 0)
            {
                // The sort is set only when rows came back, and it orders DefaultView, not dt.Rows
                // itself.
                dt.DefaultView.Sort = query.ToOrder();
            }
            return dt;
        }
        /// <summary>
        /// 查询数据
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public DataTable QueryData(MyQuery query)
        {
            // Statement and parameters both come from the query object, so placeholders and values
            // stay in step.
            string strSql = query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql, query.ToParameter().ToArray());
        }

		/// <summary>
		/// 更新一条数据
		/// </summary>
		/// <param name="model"></param>
		/// <returns></returns>
		public bool Update(WebDisk_Model.disk_Function_Model model)
		{
			StringBuilder strSql=new StringBuilder();
            strSql.Append("update " + TableName + " set ");
			// f_id is set from the same @f_id used in the WHERE, so the key never actually
			// changes; if no row has that id the method returns false.
			strSql.Append(" f_id = @f_id , ");
			strSql.Append(" f_name = @f_name , ");
			strSql.Append(" f_sort = @f_sort  ");
			strSql.Append(" where f_id=@f_id  ");
			
			SqlParameter[] parameters = {
					new SqlParameter("@f_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@f_name", SqlDbType.NVarChar,50),
					new SqlParameter("@f_sort", SqlDbType.Int,4)};

			parameters[0].Value = model.f_id;
			parameters[1].Value = model.f_name;
			parameters[2].Value = model.f_sort;


            int rows;
            rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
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
		public DataRow GetDataItem(Guid f_id)
		{

			StringBuilder strSql=new StringBuilder();
			strSql.Append("select f_id, f_name, f_sort  ");
			strSql.Append("  from "+TableName+" ");
			strSql.Append(" where f_id=@f_id ");
						SqlParameter[] parameters = {
					new SqlParameter("@f_id", SqlDbType.UniqueIdentifier,16)			};
			parameters[0].Value = f_id;

			return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text,strSql.ToString(),parameters);
		}
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public int DeleteList(string[] keys)
        {
            int cnt = 0;
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                // Every delete below runs inside this transaction; keys whose rows are already
                // gone just add nothing to the count instead of failing the batch.
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    foreach (string key in keys)
                    {
                        // new Guid throws on a malformed key, which reaches the catch and rolls
                        // back the deletes already made in this call.
                        if (DeleteItem(new Guid(key), tran))
                        {
                            cnt++;
                        }
                    }
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    try
                    {
                        // A failing rollback is swallowed so the original exception is the one
                        // rethrown.
                        tran.Rollback();
                    }
                    catch
                    {
                    }
                    throw ex;
                }
            }

            // For keys a, b, c where only a and c exist, cnt ends at 2.
            return cnt;
        }

		/// <summary>
		/// 删除一条数据
		/// </summary>
        public bool DeleteItem(Guid key, SqlTransaction tran)
		{
			
			StringBuilder strSql=new StringBuilder();
            strSql.Append("delete from " + TableName + " ");
			strSql.Append(" where f_id=@f_id ");
			SqlParameter[] parameters = {
					new SqlParameter("@f_id", SqlDbType.UniqueIdentifier,16)			};
			parameters[0].Value = key;

            int rows = 0;
            // 调用 SQLServerHelper 类中的方法：ExecuteNonQuery()，
            // 去执行删除数据的SQL语句
            // 此行代码执行后将返回受影响的行数
            if (tran != null)
            {
                // The transaction's connection is used here, which DeleteList needs so batch
                // deletes commit together; with a null transaction the connection string is used
                // instead.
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
            return DeleteItem(key, null);
        }

        /// <summary>
        /// 根据编号列的列名判断记录是否存在
        /// </summary>
        /// <param name="column_Name">编号列的列名称</param>
        /// <param name="param"></param>
        /// <param name="value">参数值</param>
        /// <returns></returns>
        public bool isExist(string column_Name, SqlParameter param, object value)
        {
            // The placeholder is @ plus column_Name, so the parameter passed in must carry exactly
            // that name; column_Name f_name gives "Select count(*) From disk_Function where
            // f_name=@f_name", matching f_nameParam().
            string strSql = string.Format("Select count(*) From {1} where {0}=@{0}", column_Name, TableName);
            // This sets Value on the caller's own parameter object.
            param.Value = value;
            int rows = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, strSql, param));
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        #endregion  ExtensionMethod

		#endregion
	}
}
