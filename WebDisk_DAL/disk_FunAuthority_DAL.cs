/*
 * Stores and reads rows of the disk_FunAuthority table, each an fa_id key with an fa_fid
 * reference, a name and an integer sort value. Every statement is parameterized SQL run through
 * SQLServerHelper. DeleteList opens one connection and transaction and sends each key through
 * DeleteItem; Add and Update take no transaction and always run alone on WebConnection's
 * connection string. GetAll returns only the keys, renamed to keyid.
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
    /// 页面权限表功能字段 数据访问类:disk_FunAuthority_DAL
    /// </summary>
    public class disk_FunAuthority_DAL:SqlPagingHandler
    {

		#region   成员方法
		//定义部分静态字符类型
		public static string TableName="disk_FunAuthority";
        public static string fa_id = "fa_id";
        public static string fa_fid = "fa_fid";
        public static string fa_name = "fa_name";
        public static string fa_sort = "fa_sort";

		#region 静态字段
		public static SqlParameter fa_idParam() 
		{
			SqlParameter param=new SqlParameter("@fa_id", SqlDbType.UniqueIdentifier,16);
			param.SourceColumn="fa_id";
			return param;
		}
		public static SqlParameter fa_fidParam() 
		{
			SqlParameter param=new SqlParameter("@fa_fid", SqlDbType.UniqueIdentifier,16);
			param.SourceColumn="fa_fid";
			return param;
		}
		public static SqlParameter fa_nameParam() 
		{
			SqlParameter param=new SqlParameter("@fa_name", SqlDbType.NVarChar,50);
			param.SourceColumn="fa_name";
			return param;
		}
		public static SqlParameter fa_sortParam() 
		{
			SqlParameter param=new SqlParameter("@fa_sort", SqlDbType.Int,4);
			param.SourceColumn="fa_sort";
			return param;
		}
		#endregion

        /// <summary>
        /// 功能:增加数据
        /// </summary>
        public bool Add(disk_FunAuthority_Model model)
        {
            StringBuilder strSql = new StringBuilder();
						strSql.Append(string.Format("insert into {0}(",TableName));
						strSql.Append("fa_id,fa_fid,fa_name,fa_sort");
			strSql.Append(") values (");
			strSql.Append("@fa_id,@fa_fid,@fa_name,@fa_sort");
			strSql.Append(") ");
			SqlParameter[] parameters = {
			new SqlParameter("@fa_id", SqlDbType.UniqueIdentifier,16),
			new SqlParameter("@fa_fid", SqlDbType.UniqueIdentifier,16),
			new SqlParameter("@fa_name", SqlDbType.NVarChar,50),
			new SqlParameter("@fa_sort", SqlDbType.Int,4)};
						// Both Guid columns become NULL when they equal Guid.Empty. fa_name is
						// passed as it is, so a null name leaves the parameter without a value and
						// the insert fails.
						parameters[0].Value = (model.fa_id==Guid.Empty?Convert.DBNull:model.fa_id);
			parameters[1].Value = (model.fa_fid==Guid.Empty?Convert.DBNull:model.fa_fid);
			parameters[2].Value = model.fa_name;
			parameters[3].Value = model.fa_sort;
            // Always a standalone statement on the default connection; true when a row was
            // inserted.
            int rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(),parameters);
            if (rows > 0) {return true;} else {return false;}
        }

        public DataTable PageingQuery(int pageindex,int pagesize,MyQuery query,out int count)
        {
            // PageInfo returns the requested page and the total count through count; a non-empty
            // page also gets the query's order on DefaultView.Sort.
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
        public bool Update(disk_FunAuthority_Model model)
        {
            StringBuilder strSql=new StringBuilder();
            strSql.Append(string.Format("update {0} set ",TableName));
						// A single @fa_id both finds the row and rewrites its key, so fa_id never
						// changes; the remaining columns are taken from the model.
						strSql.Append(" fa_id = @fa_id , "); 
			strSql.Append(" fa_fid = @fa_fid , "); 
			strSql.Append(" fa_name = @fa_name , "); 
			strSql.Append(" fa_sort = @fa_sort  ");			
			strSql.Append(" where fa_id=@fa_id  ");
			SqlParameter[] parameters = {
			new SqlParameter("@fa_id", SqlDbType.UniqueIdentifier,16),
			new SqlParameter("@fa_fid", SqlDbType.UniqueIdentifier,16),
			new SqlParameter("@fa_name", SqlDbType.NVarChar,50),
			new SqlParameter("@fa_sort", SqlDbType.Int,4)};
						// As in Add, an empty fa_fid is stored as NULL.
						parameters[0].Value = model.fa_id;
			parameters[1].Value = (model.fa_fid==Guid.Empty?Convert.DBNull:model.fa_fid);
			parameters[2].Value = model.fa_name;
			parameters[3].Value = model.fa_sort;
            // False means no row had that fa_id.
            int rows = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(),parameters);
            if (rows > 0) {return true;} else {return false;}
        }

        /// <summary>
        /// 功能:得到一个对象实体
        /// </summary>
        public DataRow GetDataItem(Guid fa_id)
        {
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select fa_id, fa_fid, fa_name, fa_sort  ");
			strSql.Append(string.Format("  from {0} ",TableName));
			strSql.Append(" where fa_id=@fa_id ");
			SqlParameter[] parameters = {
					new SqlParameter("@fa_id", SqlDbType.UniqueIdentifier,16)		};
			parameters[0].Value = fa_id;

            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// 功能:批量删除
        /// </summary>
        public int DeleteList(string[] keys)
        {
            // Counts only keys whose delete removed a row; with keys {A, A, B} and A and B
            // present, it returns 2.
            int count = 0;
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                // One transaction spans every delete and is committed after the loop, so a failure
                // on any key undoes the whole list.
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    foreach (string key in keys)
                    {
                        // new Guid throws on a null or badly formed key string, which sends
                        // control to the catch block.
                        if(DeleteItem(new Guid(key), tran)){
                            count++;
                        }
                    }
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    try
                    {
                        // A Rollback failure is ignored so the exception raised during the deletes
                        // is the one rethrown.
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
			strSql.Append(" where fa_id=@fa_id ");
			SqlParameter[] parameters = {
					new SqlParameter("@fa_id", SqlDbType.UniqueIdentifier,16)			};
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
            // The placeholder is '@' plus column_Name, so param must carry that name. For example,
            // isExist(fa_name, fa_nameParam(), "x") counts rows where fa_name=@fa_name and returns
            // true for any count above 0.
            string sql = string.Format("Select count(*) From {1} where {0}=@{0}", column_Name, TableName);
            param.Value = value;
            int rows = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, param));
            if (rows > 0) { return true; } else { return false; }
        }

        public DataTable GetAll()
        {
            // Selects every row's fa_id under the alias keyid, with no filter or order, so callers
            // must read the column named keyid.
            string sql = string.Format("Select fa_id as keyid From {0}",TableName);
            return SQLServerHelper.DataTable(WebConnection.ConnectionString,CommandType.Text, sql);
        }

        #endregion

    }
}
