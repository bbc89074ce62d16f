/*
 * Stores and reads rows of the disk_AuthoritySet table, each an as_id key with a name, a note and
 * a creation date. SQL is assembled as parameterized text and executed through SQLServerHelper,
 * either on a caller-supplied SqlTransaction or on WebConnection's connection string. Add, Update
 * and DeleteItem accept a transaction so they can be combined with other writes. DeleteList owns a
 * connection and transaction and wraps every delete in it. Paging goes through the inherited
 * PageInfo, and ad hoc queries go through MyQuery.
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
    /// 权限集 数据访问类:disk_AuthoritySet_DAL
    /// </summary>
    public class disk_AuthoritySet_DAL:SqlPagingHandler
    {

		#region   成员方法
		//定义部分静态字符类型
		public static string TableName="disk_AuthoritySet";
        /// <summary>
        /// Column names that callers pass to isExist; each equals the SourceColumn of its factory
        /// and, with '@' added, that factory's parameter name.
        /// </summary>
        public static string as_id = "as_id";
        public static string as_name = "as_name";
        public static string as_note = "as_note";
        public static string as_cdate = "as_cdate";

		#region 静态字段
		public static SqlParameter as_idParam() 
		{
			SqlParameter param=new SqlParameter("@as_id", SqlDbType.UniqueIdentifier,16);
			param.SourceColumn="as_id";
			return param;
		}
		/// <summary>
		/// The sizes 50 and 255 match the NVarChar sizes declared in Add and Update; with an
		/// explicit size, a longer input string is cut to that length when sent.
		/// </summary>
		public static SqlParameter as_nameParam() 
		{
			SqlParameter param=new SqlParameter("@as_name", SqlDbType.NVarChar,50);
			param.SourceColumn="as_name";
			return param;
		}
		public static SqlParameter as_noteParam() 
		{
			SqlParameter param=new SqlParameter("@as_note", SqlDbType.NVarChar,255);
			param.SourceColumn="as_note";
			return param;
		}
		public static SqlParameter as_cdateParam() 
		{
			SqlParameter param=new SqlParameter("@as_cdate", SqlDbType.DateTime);
			param.SourceColumn="as_cdate";
			return param;
		}
		#endregion

        /// <summary>
        /// 功能:增加数据
        /// </summary>
        public bool Add(disk_AuthoritySet_Model model, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
						strSql.Append(string.Format("insert into {0}(",TableName));
						strSql.Append("as_id,as_name,as_note,as_cdate");
			strSql.Append(") values (");
			strSql.Append("@as_id,@as_name,@as_note,@as_cdate");
			strSql.Append(") ");
			SqlParameter[] parameters = {
			new SqlParameter("@as_id", SqlDbType.UniqueIdentifier,16),
			new SqlParameter("@as_name", SqlDbType.NVarChar,50),
			new SqlParameter("@as_note", SqlDbType.NVarChar,255),
			new SqlParameter("@as_cdate", SqlDbType.DateTime)};
			// An as_id of Guid.Empty becomes NULL. The name and note are passed as they are, so a
			// null string leaves the parameter with no value and the command fails with a
			// missing-parameter error instead of storing NULL.
			parameters[0].Value = (model.as_id == Guid.Empty ? Convert.DBNull : model.as_id);
            parameters[1].Value = model.as_name;
			parameters[2].Value = model.as_note;
			// DateTime.MinValue lies outside SQL datetime range, so an unset date becomes NULL.
			parameters[3].Value = model.as_cdate == DateTime.MinValue ? DBNull.Value : (object)model.as_cdate;
            int rows = 0;
            // A non-null transaction makes the insert part of the caller's unit of work; null runs
            // it alone on the default connection.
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

        public DataTable PageingQuery(int pageindex,int pagesize,MyQuery query,out int count)
        {
            // PageInfo returns one page and fills count with the total. A non-empty page gets the
            // query's order string on its DefaultView, so readers of the view see that order.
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
        public bool Update(disk_AuthoritySet_Model model, SqlTransaction tran)
        {
            StringBuilder strSql=new StringBuilder();
            strSql.Append(string.Format("update {0} set ",TableName));
						// One @as_id both selects the row and rewrites its key, so the id never
						// changes. Like Add, Update accepts a transaction, and null means a
						// standalone statement.
						strSql.Append(" as_id = @as_id , "); 
			strSql.Append(" as_name = @as_name , "); 
			strSql.Append(" as_note = @as_note , "); 
			strSql.Append(" as_cdate = @as_cdate  ");			
			strSql.Append(" where as_id=@as_id  ");
			SqlParameter[] parameters = {
			new SqlParameter("@as_id", SqlDbType.UniqueIdentifier,16),
			new SqlParameter("@as_name", SqlDbType.NVarChar,50),
			new SqlParameter("@as_note", SqlDbType.NVarChar,255),
			new SqlParameter("@as_cdate", SqlDbType.DateTime)};
						parameters[0].Value = model.as_id;
			parameters[1].Value = model.as_name;
			parameters[2].Value = model.as_note;
            parameters[3].Value = model.as_cdate == DateTime.MinValue ? DBNull.Value : (object)model.as_cdate;
            int rows = 0;
            if (tran != null)
            {
                rows = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }
            // False means no row matched as_id.
            if (rows > 0) {return true;} else {return false;}
        }

        /// <summary>
        /// 功能:得到一个对象实体
        /// </summary>
        public DataRow GetDataItem(Guid as_id)
        {
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select as_id, as_name, as_note, as_cdate  ");
			strSql.Append(string.Format("  from {0} ",TableName));
			strSql.Append(" where as_id=@as_id ");
			SqlParameter[] parameters = {
					new SqlParameter("@as_id", SqlDbType.UniqueIdentifier,16)		};
			parameters[0].Value = as_id;

            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// 功能:批量删除
        /// </summary>
        public int DeleteList(string[] keys)
        {
            // Returns only the number of keys that actually removed a row, so keys {A, A, B} with
            // A and B present return 2.
            int count = 0;
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                // All deletes run inside this one transaction and are committed together after the
                // loop, or not at all.
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    foreach (string key in keys)
                    {
                        // A null or malformed key string makes new Guid throw, which rolls back
                        // the deletes already made in this call.
                        if(DeleteItem(new Guid(key), tran)){
                            count++;
                        }
                    }
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // Errors from Rollback itself are discarded so the original exception is the
                    // one rethrown.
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
			strSql.Append(" where as_id=@as_id ");
			SqlParameter[] parameters = {
					new SqlParameter("@as_id", SqlDbType.UniqueIdentifier,16)			};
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
            // column_Name doubles as the parameter name, so it must pair with the matching
            // factory. For example, isExist(as_name, as_nameParam(), "x") runs Select count(*)
            // From disk_AuthoritySet where as_name=@as_name and is true when any row has that
            // name.
            string sql = string.Format("Select count(*) From {1} where {0}=@{0}", column_Name, TableName);
            param.Value = value;
            int rows = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, param));
            if (rows > 0) { return true; } else { return false; }
        }

        #endregion

    }
}
