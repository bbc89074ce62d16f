/*
 * Reads and writes rows of the disk_UserAs table, each linking a user id (uas_uid) to a uas_asid
 * value with a creation date, keyed by the uas_id GUID. Static column-name strings and parameter
 * factories describe the columns, so callers can build MyQuery filters or pass parameters to
 * isExist and GetWhere. Add, DeleteItem and DeleteUserAll accept an optional SqlTransaction: when
 * one is given, the command runs on that transaction's connection and commits or rolls back with
 * it; when it is null, the command uses WebConnection.ConnectionString. DeleteList opens its own
 * transaction and calls DeleteItem for each key.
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
	/// PageingQuery uses the PageInfo method inherited from SqlPagingHandler for paged reads; every
	/// other method builds its own SQL against TableName.
	/// </summary>
	public class disk_UserAs_DAL :SqlPagingHandler
	{
                public static String TableName ="disk_UserAs";//表名
		     
        /// <summary>
        /// These column names match the names written into the SQL text and into the parameter
        /// factories below, so callers can refer to columns without repeating literals.
        /// </summary>
        public static String uas_id ="uas_id";
        public static String uas_uid ="uas_uid";
        public static String uas_asid ="uas_asid";
        public static String uas_cdate ="uas_cdate";

#region 公有静态属性

/// <summary>
/// Each factory returns a new parameter named "@" plus the column, with SourceColumn set to the
/// bare column name. A fresh object on every call lets each caller set Value without touching
/// another command's parameter.
/// </summary>
public static SqlParameter uas_idParam() {
            SqlParameter param = new SqlParameter("@uas_id", SqlDbType.UniqueIdentifier, 16);
            param.SourceColumn = "uas_id";
			return param;
}
public static SqlParameter uas_uidParam() {
            SqlParameter param = new SqlParameter("@uas_uid", SqlDbType.UniqueIdentifier, 16);
            param.SourceColumn = "uas_uid";
			return param;
}
public static SqlParameter uas_asidParam() {
            SqlParameter param = new SqlParameter("@uas_asid", SqlDbType.UniqueIdentifier, 16);
            param.SourceColumn = "uas_asid";
			return param;
}
public static SqlParameter uas_cdateParam() {
            SqlParameter param = new SqlParameter("@uas_cdate", SqlDbType.DateTime);
            param.SourceColumn = "uas_cdate";
			return param;
}

#endregion


#region 对外部提供方法

        /// <summary>
        /// Inserts one row from the model and returns true when at least one row was affected.
        /// Guid.Empty in any id field is sent as NULL instead of being written as a value.
        /// </summary>
        public bool Add(disk_UserAs_Model model,SqlTransaction tran) {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(String.Format("insert into {0}(",TableName));
            strSql.Append("uas_id,uas_uid,uas_asid,uas_cdate");
            strSql.Append(") values (");
            strSql.Append("@uas_id,@uas_uid,@uas_asid,@uas_cdate");
            strSql.Append(") ");
            
            SqlParameter[] para = { 
			new SqlParameter("@uas_id",SqlDbType.UniqueIdentifier,16),
			new SqlParameter("@uas_uid",SqlDbType.UniqueIdentifier,16),
			new SqlParameter("@uas_asid",SqlDbType.UniqueIdentifier,16),
			new SqlParameter("@uas_cdate",SqlDbType.DateTime)};	//插入

            para[0].Value = (model.uas_id == Guid.Empty) ? Convert.DBNull : model.uas_id;
            para[1].Value = (model.uas_uid == Guid.Empty) ? Convert.DBNull : model.uas_uid;
            para[2].Value = (model.uas_asid == Guid.Empty) ? Convert.DBNull : model.uas_asid;
            // DateTime.MinValue is turned into NULL, as in Update.
            para[3].Value = model.uas_cdate==DateTime.MinValue?Convert.DBNull:model.uas_cdate;
            int cnt = 0;
			// A non-null transaction makes the insert part of the caller's unit of work, so it is
			// undone if that transaction rolls back.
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
        /// Passes the query's from clause, columns, order, reverse order, where clause and
        /// parameters to PageInfo, which fills count through the out parameter. When rows come
        /// back, DefaultView is sorted by the same order, so code reading through the view sees
        /// that order, while the Rows collection keeps the order returned.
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
        /// Runs the whole statement from MyQuery.ToSql with the query's parameters, with no paging.
        /// </summary>
        public DataTable QueryData(MyQuery query)
        {
             String sql = query.ToSql(); 		
        	 return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, query.ToParameter().ToArray());
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(disk_UserAs_Model model)
        {
            // Overwrites uid, asid and cdate of the row whose uas_id matches the model; uas_id is
            // assigned to itself, so the key never changes. Unlike Add, Guid.Empty ids are sent as
            // they are rather than as NULL, though DateTime.MinValue still becomes NULL. Returns
            // false when no row has that id.
            StringBuilder strSql=new StringBuilder();
            strSql.Append(String.Format("update {0} set ",TableName));
            strSql.Append(" uas_id = @uas_id , ");
            strSql.Append(" uas_uid = @uas_uid , ");
            strSql.Append(" uas_asid = @uas_asid , ");
            strSql.Append(" uas_cdate = @uas_cdate  ");
            strSql.Append(" where uas_id=@uas_id  ");
						
            SqlParameter[] para = { 
			new SqlParameter("@uas_id",SqlDbType.UniqueIdentifier,16),
			new SqlParameter("@uas_uid",SqlDbType.UniqueIdentifier,16),
			new SqlParameter("@uas_asid",SqlDbType.UniqueIdentifier,16),
			new SqlParameter("@uas_cdate",SqlDbType.DateTime)};

            para[0].Value = model.uas_id;
            para[1].Value = model.uas_uid;
            para[2].Value = model.uas_asid;
            para[3].Value = model.uas_cdate==DateTime.MinValue?Convert.DBNull:model.uas_cdate;
            // Update takes no transaction, so it always runs on its own connection.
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
        public  DataRow GetDataItem(Guid uas_id) {
         	// Looks the row up by its uas_id key and returns the result of the helper's DataRow
         	// call for that select.
         	StringBuilder strSql=new StringBuilder(); 
            strSql.Append("select uas_id, uas_uid, uas_asid, uas_cdate  ");            
			strSql.Append(String.Format("  from {0} ",TableName));
			strSql.Append(" where uas_id=@uas_id ");
			SqlParameter[] para = {
					new SqlParameter("@uas_id", SqlDbType.UniqueIdentifier,16)			};
			para[0].Value = uas_id;
			return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), para);
		}
        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="keys">keys</param>
        /// <returns>数量</returns>
        public int DeleteList(string[] keys)
        {
            // Deletes all keys inside one transaction, so on any exception none of the deletions
            // stay. Each string must parse as a GUID; a malformed key throws inside the try, which
            // rolls back the rows already deleted. row counts only keys that matched a row: for
            // keys {a, b, c} where b does not exist, the result is 2. An empty array commits an
            // empty transaction and returns 0.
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
                        // A failure while rolling back is swallowed, so the exception rethrown is
                        // the one that caused the rollback.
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
            // Returns true when a row with that uas_id was removed. An id that matches no row
            // gives false, not an exception.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(String.Format("delete from {0} ",TableName));
            strSql.Append(" where uas_id=@uas_id ");
            SqlParameter[] para = { new SqlParameter("@uas_id", SqlDbType.UniqueIdentifier, 16)};			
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
            // A null transaction sends the delete down the connection-string path.
            return DeleteItem(key, null);
        }

        /// <summary>
        /// Counts rows where column_Name equals value. The placeholder is built as "@" plus
        /// column_Name, so param must carry exactly that name (for example uas_idParam() with
        /// "uas_id"), or the command references an undeclared variable. param.Value is overwritten
        /// and keeps this value after the call.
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
            // The WHERE column is taken from SourceColumn, so the parameter name must match it;
            // operType chooses the comparison.
            String sql = String.Format("Select * From {1} where {0}", MyQuery.Condition(sqlParameter, value, operType), TableName);
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);
        }

        /// <summary>
        /// Deletes every row of one user and returns how many were removed, which is 0 when the
        /// user has none; unlike DeleteItem, it returns a count rather than a bool. The optional
        /// transaction lets a caller remove this user's rows here and in other tables as one unit.
        /// </summary>
        public int DeleteUserAll(Guid userID,SqlTransaction tran)
        {
            string sql = string.Format("Delete From {0} where uas_uid=@uas_uid", TableName);
            SqlParameter userParam = uas_uidParam();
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
