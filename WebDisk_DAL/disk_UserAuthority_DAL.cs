/*
 * Stores and reads rows of disk_UserAuthority, each tying a user (ua_uid) to a ua_faid value with
 * a creation date, keyed by the ua_id GUID. Column-name strings and parameter factories let
 * callers build MyQuery filters or feed isExist and GetWhere. Add, DeleteItem and DeleteUserAll
 * accept an optional SqlTransaction and run on it when one is given; otherwise they use a
 * connection from WebConnection.ConnectionString. GetUserAY reads one user's ua_faid values, and
 * DeleteUserAll removes all of that user's rows in one statement.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using disk_DBUtility;
using WebDisk_Model;
using disk_Common;
namespace WebDisk_DAL
{
	/// <summary>
	/// Paged reads come from the PageInfo method inherited from SqlPagingHandler; all other SQL is
	/// built here against TableName.
	/// </summary>
	public class disk_UserAuthority_DAL :SqlPagingHandler
	{
                public static String TableName ="disk_UserAuthority";//表名
		     
        /// <summary>
        /// These strings equal the column names used in the SQL below and in each factory's
        /// SourceColumn, so a MyQuery condition built from them targets real columns.
        /// </summary>
        public static String ua_id ="ua_id";
        public static String ua_uid ="ua_uid";
        public static String ua_faid ="ua_faid";
        public static String ua_cdate ="ua_cdate";

#region 公有静态属性

/// <summary>
/// Every call builds a new parameter named "@" plus the column, with SourceColumn set to the
/// column. Because callers assign Value afterwards, sharing one instance across commands would mix
/// up their values.
/// </summary>
public static SqlParameter ua_idParam() {
            SqlParameter param = new SqlParameter("@ua_id", SqlDbType.UniqueIdentifier, 16);
            param.SourceColumn = "ua_id";
			return param;
}
public static SqlParameter ua_uidParam() {
            SqlParameter param = new SqlParameter("@ua_uid", SqlDbType.UniqueIdentifier, 16);
            param.SourceColumn = "ua_uid";
			return param;
}
public static SqlParameter ua_faidParam() {
            SqlParameter param = new SqlParameter("@ua_faid", SqlDbType.UniqueIdentifier, 16);
            param.SourceColumn = "ua_faid";
			return param;
}
public static SqlParameter ua_cdateParam() {
            SqlParameter param = new SqlParameter("@ua_cdate", SqlDbType.DateTime);
            param.SourceColumn = "ua_cdate";
			return param;
}

#endregion


#region 对外部提供方法

        /// <summary>
        /// Inserts the model as one row and reports whether any row was affected. An id equal to
        /// Guid.Empty becomes NULL, and so does a DateTime.MinValue date.
        /// </summary>
        public bool Add(disk_UserAuthority_Model model,SqlTransaction tran) {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(String.Format("insert into {0}(",TableName));
            strSql.Append("ua_id,ua_uid,ua_faid,ua_cdate");
            strSql.Append(") values (");
            strSql.Append("@ua_id,@ua_uid,@ua_faid,@ua_cdate");
            strSql.Append(") ");
            
            SqlParameter[] para = { 
			new SqlParameter("@ua_id",SqlDbType.UniqueIdentifier,16),
			new SqlParameter("@ua_uid",SqlDbType.UniqueIdentifier,16),
			new SqlParameter("@ua_faid",SqlDbType.UniqueIdentifier,16),
			new SqlParameter("@ua_cdate",SqlDbType.DateTime)};	//插入

            para[0].Value = (model.ua_id == Guid.Empty) ? Convert.DBNull : model.ua_id;
            para[1].Value = (model.ua_uid == Guid.Empty) ? Convert.DBNull : model.ua_uid;
            para[2].Value = (model.ua_faid == Guid.Empty) ? Convert.DBNull : model.ua_faid;
            // DateTime.MinValue stands for "no date" and is stored as NULL, as in Update.
            para[3].Value = model.ua_cdate==DateTime.MinValue?Convert.DBNull:model.ua_cdate;
            int cnt = 0;
			// With a transaction, the insert shares the caller's connection and its commit or
			// rollback; with null, it runs by itself on the connection string.
			if(tran!=null)
			{
			    cnt = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), para);
			}
			else
			{
                cnt = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), para);
			}
            if(cnt>0)
            {
               return true;
            }
            else
            {
                return false;
            }
        }        
        
        /// <summary>
        /// Builds the paged select from the MyQuery parts and lets PageInfo return the page and the
        /// total through count. Sorting DefaultView only when rows exist leaves an empty table's
        /// view untouched; the sort affects the view, not the order of dt.Rows.
        /// </summary>
        public DataTable PageingQuery(int pageindex, int pagesize,MyQuery query,out int count) {
            DataTable dt=base.PageInfo(WebConnection.ConnectionString,query.ToFrom(), pageindex, pagesize, query.ToColumn(), query.ToOrder(), query.ToReverseOrder(), query.ToWhere(), query.ToParameter().ToArray(), out count);
            if(dt.Rows.Count>0)
            {
                dt.DefaultView.Sort = query.ToOrder();
            }
            return dt;
        }
        /// <summary>
        /// Executes MyQuery.ToSql unpaged, binding the query's own parameter list.
        /// </summary>
        public DataTable QueryData(MyQuery query)
        {
             String sql = query.ToSql(); 		
        	 return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, query.ToParameter().ToArray());
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(disk_UserAuthority_Model model)
        {
            // Rewrites ua_uid, ua_faid and ua_cdate of the row found by ua_id; setting ua_id to
            // its own value keeps the key fixed. Ids are bound without the Guid.Empty-to-NULL
            // mapping that Add uses, while a DateTime.MinValue date is still stored as NULL. It
            // returns false when ua_id matches nothing.
            StringBuilder strSql=new StringBuilder();
            strSql.Append(String.Format("update {0} set ",TableName));
            strSql.Append(" ua_id = @ua_id , ");
            strSql.Append(" ua_uid = @ua_uid , ");
            strSql.Append(" ua_faid = @ua_faid , ");
            strSql.Append(" ua_cdate = @ua_cdate  ");
            strSql.Append(" where ua_id=@ua_id  ");
						
            SqlParameter[] para = { 
			new SqlParameter("@ua_id",SqlDbType.UniqueIdentifier,16),
			new SqlParameter("@ua_uid",SqlDbType.UniqueIdentifier,16),
			new SqlParameter("@ua_faid",SqlDbType.UniqueIdentifier,16),
			new SqlParameter("@ua_cdate",SqlDbType.DateTime)};

            para[0].Value = model.ua_id;
            para[1].Value = model.ua_uid;
            para[2].Value = model.ua_faid;
            para[3].Value = model.ua_cdate==DateTime.MinValue?Convert.DBNull:model.ua_cdate;
            // There is no transaction overload, so this update cannot join a caller's transaction.
            int cnt = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), para);
            if(cnt>0)
            {
               return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 根据GUID ID得到一个对象实体
        /// </summary>
        public  DataRow GetDataItem(Guid ua_id) {
         	// Selects the four columns for the given ua_id and hands back whatever the helper's
         	// DataRow call returns for that query.
         	StringBuilder strSql=new StringBuilder(); 
            strSql.Append("select ua_id, ua_uid, ua_faid, ua_cdate  ");            
			strSql.Append(String.Format("  from {0} ",TableName));
			strSql.Append(" where ua_id=@ua_id ");
			SqlParameter[] para = {
					new SqlParameter("@ua_id", SqlDbType.UniqueIdentifier,16)			};
			para[0].Value = ua_id;
			return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), para);
		}
        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="keys">keys</param>
        /// <returns>数量</returns>
        public int DeleteList(string[] keys)
        {
            // Runs one DeleteItem per key within a single transaction that commits only after the
            // loop finishes. A key that is not a valid GUID string throws from new Guid, and the
            // catch then undoes the earlier deletes. The return value counts keys that actually
            // removed a row, so three keys of which one is absent give 2, and an empty array gives
            // 0.
            int row = 0;
            using (SqlConnection connection = new SqlConnection(WebConnection.ConnectionString))
            {
                connection.Open();
                SqlTransaction tran = connection.BeginTransaction();
               
                try
                {
                    foreach (string key in keys)
                    {
                        if (DeleteItem(new Guid(key), tran))
                        {
                            row++;
                        }
                    }
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    //同时向上抛出异常，方便排错
                    try
                    {
                        // The rollback is wrapped so that an error raised while rolling back
                        // cannot replace the exception being rethrown.
                        tran.Rollback();
                    }
                    catch
                    { }
                    throw ex;
                }
            }
            return row;
        }
        /// <summary>
        /// 根据一个guid id删除一条数据
        /// </summary>
        /// <param name="key">Key</param>
        /// <param name="tran">SqlTransaction</param>
        /// <returns>bool</returns>
        public bool DeleteItem(Guid key, SqlTransaction tran)
        {
            // Removes the row with that ua_id and returns true only if a row was deleted; an
            // unknown id yields false. DeleteList passes its transaction here.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(String.Format("delete from {0} ",TableName));
            strSql.Append(" where ua_id=@ua_id ");
            SqlParameter[] para = { new SqlParameter("@ua_id", SqlDbType.UniqueIdentifier, 16)};			
			para[0].Value = key;
			int cnt=0;
			if(tran!=null)
			{
			     cnt = SQLServerHelper.ExecuteNonQuery(tran,CommandType.Text, strSql.ToString(), para);
			}
			else
			{
                 cnt = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), para);
			}
            if (cnt > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 根据一个guid id删除一条数据
        /// </summary>
        /// <param name="key">Key</param>
        /// <returns>bool</returns>
        public bool DeleteItem(Guid key)
        {
            // Passing null makes the delete use its own connection instead of a transaction.
            return DeleteItem(key, null);
        }

        /// <summary>
        /// Returns whether any row has column_Name equal to value. The SQL names its placeholder
        /// "@" plus column_Name, so param must have that exact name (for example ua_uidParam() with
        /// "ua_uid"). The call overwrites param.Value.
        /// </summary>
        public bool isExist(String column_Name,SqlParameter param,Object value)
        {
            String sql=String.Format("Select count(*) From {1} where {0}=@{0}",column_Name,TableName);
            param.Value = value;
            int cnt=Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString,CommandType.Text,sql,param));
            if(cnt > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public DataTable GetWhere(SqlParameter sqlParameter, Object value,OperType operType)
        {
            // The column comes from SourceColumn, so only parameters made by the factories above,
            // or with SourceColumn set to match their name, give valid SQL; operType chooses the comparison.
            String sql = String.Format("Select * From {1} where {0}", MyQuery.Condition(sqlParameter, value, operType), TableName);
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);
        }

		//获取当前USER的应用程序权限
        public DataTable GetUserAY(Guid userKey)
        {
            // Returns a one-column table of ua_faid for every row of the user; a user with no rows
            // gives an empty table.
            String sql = String.Format("Select ua_faid From {0} where ua_uid=@ua_uid", TableName);
            SqlParameter param = ua_uidParam();
            param.Value = userKey;
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, param);
        }

		/// <summary>
		/// Removes all rows for one user in one statement and returns the affected count, 0 if
		/// there were none. The optional transaction lets a caller combine it with other deletes
		/// for the same user, such as disk_UserAs_DAL.DeleteUserAll, so they commit together.
		/// </summary>
		public int DeleteUserAll(Guid userID,SqlTransaction tran)
        {
            string sql = string.Format("Delete From {0} where ua_uid=@ua_uid",TableName);
            SqlParameter userParam = ua_uidParam();
            userParam.Value = userID;

            if (tran != null)
            {
                return SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, sql, userParam);
            }
            return SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, sql, userParam);
        }
#endregion
	}
}
