/*
 * Reads and writes rows of the disk_AS_Authority table, where each row has an asa_id key, links an
 * asa_asid value to an asa_faid value and carries an asa_cdate. Each statement is built as
 * parameterized SQL text and run through SQLServerHelper. Methods that take a SqlTransaction run
 * on it so the caller can group several writes; the others run on WebConnection's connection
 * string. DeleteList opens its own connection and transaction and sends every key through
 * DeleteItem, so the batch commits or rolls back as a unit. Paging goes through the inherited
 * PageInfo, and free-form queries are rendered by a MyQuery object.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using disk_DBUtility;
using WebDisk_Model;
namespace WebDisk_DAL
{
    /// <summary>
    /// 权限集权限 数据访问类:disk_AS_Authority_DAL
    /// </summary>
    public class disk_AS_Authority_DAL:SqlPagingHandler
    {

		#region   成员方法
		//定义部分静态字符类型
		public static string TableName="disk_AS_Authority";
        /// <summary>
        /// Column names, exposed so callers can pass them to isExist or to query builders; each
        /// matches the SourceColumn set by the factory of the same name below.
        /// </summary>
        public static string asa_id = "asa_id";
        public static string asa_asid = "asa_asid";
        public static string asa_faid = "asa_faid";
        public static string asa_cdate = "asa_cdate";

		#region 静态字段
		/// <summary>
		/// Every call returns a new SqlParameter, so setting Value on one, as isExist and GetSetAY
		/// do, leaves other callers' instances alone. The parameter name is always '@' plus the
		/// column name, which isExist depends on.
		/// </summary>
		public static SqlParameter asa_idParam() 
		{
			SqlParameter param=new SqlParameter("@asa_id", SqlDbType.UniqueIdentifier,16);
			param.SourceColumn="asa_id";
			return param;
		}
		public static SqlParameter asa_asidParam() 
		{
			SqlParameter param=new SqlParameter("@asa_asid", SqlDbType.UniqueIdentifier,16);
			param.SourceColumn="asa_asid";
			return param;
		}
		public static SqlParameter asa_faidParam() 
		{
			SqlParameter param=new SqlParameter("@asa_faid", SqlDbType.UniqueIdentifier,16);
			param.SourceColumn="asa_faid";
			return param;
		}
		public static SqlParameter asa_cdateParam() 
		{
			SqlParameter param=new SqlParameter("@asa_cdate", SqlDbType.DateTime);
			param.SourceColumn="asa_cdate";
			return param;
		}
		#endregion

        /// <summary>
        /// 功能:增加数据
        /// </summary>
        public bool Add(disk_AS_Authority_Model model, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
						strSql.Append(string.Format("insert into {0}(",TableName));
						strSql.Append("asa_id,asa_asid,asa_faid,asa_cdate");
			strSql.Append(") values (");
			strSql.Append("@asa_id,@asa_asid,@asa_faid,@asa_cdate");
			strSql.Append(") ");
			SqlParameter[] parameters = {
			new SqlParameter("@asa_id", SqlDbType.UniqueIdentifier,16),
			new SqlParameter("@asa_asid", SqlDbType.UniqueIdentifier,16),
			new SqlParameter("@asa_faid", SqlDbType.UniqueIdentifier,16),
			new SqlParameter("@asa_cdate", SqlDbType.DateTime)};
						// An id equal to Guid.Empty is written as NULL rather than stored as that
						// Guid.
						parameters[0].Value = (model.asa_id==Guid.Empty?Convert.DBNull:model.asa_id);
			parameters[1].Value = (model.asa_asid==Guid.Empty?Convert.DBNull:model.asa_asid);
			parameters[2].Value = (model.asa_faid==Guid.Empty?Convert.DBNull:model.asa_faid);
			// DateTime.MinValue is below SQL Server's datetime range, so an unset date is written
			// as NULL, as in Update.
			parameters[3].Value = model.asa_cdate == DateTime.MinValue ? DBNull.Value : (object)model.asa_cdate;
            int rows = 0;
            // With a transaction, the insert joins the caller's unit of work and commits or rolls
            // back with it. Without one, it runs alone on a connection from
            // WebConnection.ConnectionString.
            if (tran != null)
            {
                rows = SQLServerHelper.ExecuteNonQuery(tran,CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }
            if (rows > 0) {return true;} else {return false;}
        }

        /// <summary>
        /// Fetches one page through the inherited PageInfo, passing the FROM, column list, order,
        /// reverse order, WHERE and parameters that MyQuery renders; the total row count comes back
        /// through count. When the page has rows, the same order string is set on DefaultView.Sort,
        /// which orders the view but leaves the table's own row order as it came back.
        /// </summary>
        public DataTable PageingQuery(int pageindex,int pagesize,MyQuery query,out int count)
        {
            var dt = PageInfo(WebConnection.ConnectionString,query.ToFrom(),pageindex,pagesize,query.ToColumn(),query.ToOrder(),query.ToReverseOrder(), query.ToWhere(),query.ToParameter().ToArray(), out count);
            if (dt.Rows.Count > 0)
            {
                dt.DefaultView.Sort = query.ToOrder();
            }
            return dt;     
        }

        /// <summary>
        /// 根据指定Where条件取得数据对象
        /// </summary>
        public DataTable QueryData(MyQuery query)
        {
            string strsql = query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strsql, query.ToParameter().ToArray());
        }

        /// <summary>
        /// 功能:更新一条数据
        /// </summary>
        public bool Update(disk_AS_Authority_Model model)
        {
            StringBuilder strSql=new StringBuilder();
            strSql.Append(string.Format("update {0} set ",TableName));
						// One @asa_id both matches the row and rewrites its key, so an update
						// never changes asa_id; the other three columns are overwritten from the
						// model.
						strSql.Append(" asa_id = @asa_id , "); 
			strSql.Append(" asa_asid = @asa_asid , "); 
			strSql.Append(" asa_faid = @asa_faid , "); 
			strSql.Append(" asa_cdate = @asa_cdate  ");			
			strSql.Append(" where asa_id=@asa_id  ");
			SqlParameter[] parameters = {
			new SqlParameter("@asa_id", SqlDbType.UniqueIdentifier,16),
			new SqlParameter("@asa_asid", SqlDbType.UniqueIdentifier,16),
			new SqlParameter("@asa_faid", SqlDbType.UniqueIdentifier,16),
			new SqlParameter("@asa_cdate", SqlDbType.DateTime)};
						parameters[0].Value = model.asa_id;
			parameters[1].Value = model.asa_asid;
			parameters[2].Value = model.asa_faid;
            parameters[3].Value = model.asa_cdate == DateTime.MinValue ? DBNull.Value : (object)model.asa_cdate;
            // This overload takes no transaction and always runs alone; false means no row had the
            // given asa_id.
            int rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(),parameters);
            if (rows > 0) {return true;} else {return false;}
        }

        /// <summary>
        /// 功能:得到一个对象实体
        /// </summary>
        public DataRow GetDataItem(Guid asa_id)
        {
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select asa_id, asa_asid, asa_faid, asa_cdate  ");
			strSql.Append(string.Format("  from {0} ",TableName));
			strSql.Append(" where asa_id=@asa_id ");
			SqlParameter[] parameters = {
					new SqlParameter("@asa_id", SqlDbType.UniqueIdentifier,16)		};
			parameters[0].Value = asa_id;

            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// 功能:批量删除
        /// </summary>
        public int DeleteList(string[] keys)
        {
            // Counts only keys whose delete removed a row, so a missing or repeated key adds
            // nothing. For example, keys {A, A, B} with A and B present delete 2 rows and return
            // 2, and an empty array returns 0.
            int count = 0;
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                // Every delete in the loop shares this one transaction, so either all of them are
                // committed or none is.
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    foreach (string key in keys)
                    {
                        // new Guid throws on a null or malformed key; that lands in the catch and
                        // undoes the deletes already made for earlier keys.
                        if(DeleteItem(new Guid(key), tran)){
                            count++;
                        }
                    }
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // A failing Rollback is swallowed so that the exception from the loop is the
                    // one the caller receives.
                    try
                    {
                        tran.Rollback();
                    }
                    catch { }
                    throw ex;
                }
            }
            return count;
        }

        /// <summary>
        /// 功能:删除一条数据
        /// </summary>
        public bool DeleteItem(Guid key,SqlTransaction tran)
        {
            StringBuilder strSql=new StringBuilder();
            strSql.Append(string.Format("delete from {0} ",TableName));
			strSql.Append(" where asa_id=@asa_id ");
			SqlParameter[] parameters = {
					new SqlParameter("@asa_id", SqlDbType.UniqueIdentifier,16)			};
			parameters[0].Value = key;

            int rows = 0;
            // Same dispatch as Add: DeleteList always passes a transaction, and DeleteItem(Guid)
            // always passes null.
            if (tran != null)
            {
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }
            if (rows > 0) {return true;} else {return false;}
        }

      
        /// <summary>
        /// 功能:删除一条数据
        /// </summary>
        public bool DeleteItem(Guid key)
        {
            return DeleteItem(key, null);
        }

        /// <summary>
        /// 功能:判断是否存在
        /// </summary>
        public bool isExist(string column_Name, SqlParameter param, object value)
        {
            // column_Name fills both the column and the parameter name, so param must be named '@'
            // plus that column. For example, isExist(asa_asid, asa_asidParam(), id) runs Select
            // count(*) From disk_AS_Authority where asa_asid=@asa_asid and returns true for a
            // count of 1 or more.
            string sql = string.Format("Select count(*) From {1} where {0}=@{0}", column_Name, TableName);
            param.Value = value;
            int rows = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, param));
            if (rows > 0) { return true; } else { return false; }
        }

        #region 相关方法

        public DataTable GetWhere(SqlParameter sqlParameter,object value,OperType operType)
        {
            // The same parameter object is passed to MyQuery.Condition to build the WHERE text and
            // is then sent with the command; every column of the matching rows is returned.
            string sql = string.Format("Select * From {1} where {0}", MyQuery.Condition(sqlParameter, value, operType), TableName);
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);
        }

        /// <summary>
        /// 获取指定权限集的所有权限
        /// </summary>
        public DataTable GetSetAY(Guid asid)
        {
            // Returns only the asa_faid column, one row for each link whose asa_asid equals asid.
            string sql = string.Format("Select asa_faid From {0} where asa_asid=@asa_asid", TableName);
            
            SqlParameter param = disk_AS_Authority_DAL.asa_asidParam();
            param.Value = asid;

            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, param);
        }
        /// <summary>
        /// 删除一个权限集的权限
        /// </summary>
        public int DeleteAsAll(Guid asKey, SqlTransaction tran)
        {
            // Removes every row with the given asa_asid in one statement and returns how many were
            // deleted. There is no connection-string path here, so the caller must supply the
            // transaction.
            string sql = string.Format("Delete From {0} where asa_asid=@asa_asid", TableName);
            SqlParameter param = disk_AS_Authority_DAL.asa_asidParam();
            param.Value = asKey;
            return SQLServerHelper.ExecuteNonQuery(tran,CommandType.Text,sql,param);
        }

        #endregion

        #endregion

    }
}
