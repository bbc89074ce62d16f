/*
 * Reads and writes rows of the disk_user account table and gathers a user's function permissions,
 * using SQLServerHelper with WebConnection.ConnectionString. Add, UpdatePass and login pass the
 * password through EncryptString.Encrypt with EncryptString.passKey, so login compares against the
 * stored encrypted form; Add also encrypts the security answer. Add, Update and DeleteItem take an
 * optional transaction so callers can group writes, and DeleteList uses it to delete a batch under
 * one transaction. The GetWhere methods and isExist build WHERE text around a single typed
 * parameter, which the static factories supply with names matching the columns.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using disk_DBUtility;
using WebDisk_Model;
using disk_Common;

namespace WebDisk_DAL
{
	/// <summary>
	/// 数据访问类:disk_user_DAL
	/// </summary>
	public class disk_user_DAL:SqlPagingHandler
	{
		#region  BasicMethod

		#region 表名与列名
		/// <summary>
		/// ur_index has a name field and a factory but Add never writes it, so any value it holds
		/// is set on the database side; GetDataItem reads it back.
		/// </summary>
		public static string TableName = "disk_user";
		public static string ur_id = "ur_id";
		public static string ur_index = "ur_index";
		public static string ur_name = "ur_name";
		public static string ur_user = "ur_user";
		public static string ur_pass = "ur_pass";
		public static string ur_isLogin = "ur_isLogin";
		public static string ur_isAdmin = "ur_isAdmin";
		public static string ur_cdate = "ur_cdate";
		public static string ur_note = "ur_note";
		public static string ur_phone = "ur_phone";
		#endregion 表名与列名

		#region 获取单条记录参数
		/// <summary>
		/// Each factory builds a new parameter named @ plus its column, with the column's type and
		/// size; isExist relies on that naming to match its placeholder.
		/// </summary>
		public static SqlParameter ur_idParam()
		{
			SqlParameter p = new SqlParameter("@ur_id", SqlDbType.UniqueIdentifier, 16);
			p.SourceColumn = "ur_id";
			return p;
		}
		public static SqlParameter ur_indexParam()
		{
			SqlParameter p = new SqlParameter("@ur_index", SqlDbType.Int, 4);
			p.SourceColumn = "ur_index";
			return p;
		}
		public static SqlParameter ur_nameParam()
		{
			SqlParameter p = new SqlParameter("@ur_name", SqlDbType.NVarChar, 50);
			p.SourceColumn = "ur_name";
			return p;
		}
		public static SqlParameter ur_userParam()
		{
			SqlParameter p = new SqlParameter("@ur_user", SqlDbType.NVarChar, 50);
			p.SourceColumn = "ur_user";
			return p;
		}
		public static SqlParameter ur_passParam()
		{
			SqlParameter p = new SqlParameter("@ur_pass", SqlDbType.NVarChar, 50);
			p.SourceColumn = "ur_pass";
			return p;
		}
		public static SqlParameter ur_isLoginParam()
		{
			SqlParameter p = new SqlParameter("@ur_isLogin", SqlDbType.Bit, 1);
			p.SourceColumn = "ur_isLogin";
			return p;
		}
		public static SqlParameter ur_isAdminParam()
		{
			SqlParameter p = new SqlParameter("@ur_isAdmin", SqlDbType.Bit, 1);
			p.SourceColumn = "ur_isAdmin";
			return p;
		}
		public static SqlParameter ur_cdateParam()
		{
			SqlParameter p = new SqlParameter("@ur_cdate", SqlDbType.DateTime);
			p.SourceColumn = "ur_cdate";
			return p;
		}
		public static SqlParameter ur_noteParam()
		{
			SqlParameter p = new SqlParameter("@ur_note", SqlDbType.NVarChar, 255);
			p.SourceColumn = "ur_note";
			return p;
		}
		public static SqlParameter ur_phoneParam()
		{
			SqlParameter p = new SqlParameter("@ur_phone", SqlDbType.NVarChar, 50);
			p.SourceColumn = "ur_phone";
			return p;
		}
		#endregion 获取单条记录参数

        #region  ExtensionMethod


        /// <summary>
        /// 增加一条数据
        /// </summary>
        /// <param name="model"></param>
        /// <param name="tran">数据库事物</param>
        /// <returns></returns>
        public bool Add(disk_user_Model model, SqlTransaction tran)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into " + TableName + "(");
            // ur_tip and ur_Answer are written here although they have no name field or parameter
            // factory in this class.
            strSql.Append("ur_id,ur_name,ur_user,ur_pass,ur_isLogin,ur_isAdmin,ur_cdate,ur_note,ur_tip,ur_Answer,ur_phone");
            strSql.Append(") values (");
            strSql.Append("@ur_id,@ur_name,@ur_user,@ur_pass,@ur_isLogin,@ur_isAdmin,@ur_cdate,@ur_note,@ur_tip,@ur_Answer,@ur_phone");
            strSql.Append(") ");

            SqlParameter[] parameters = {
					new SqlParameter("@ur_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@ur_name", SqlDbType.NVarChar,50),
					new SqlParameter("@ur_user", SqlDbType.NVarChar,50),
					new SqlParameter("@ur_pass", SqlDbType.NVarChar,50),
					new SqlParameter("@ur_isLogin", SqlDbType.Bit,1),
					new SqlParameter("@ur_isAdmin", SqlDbType.Bit,1),
					new SqlParameter("@ur_cdate", SqlDbType.DateTime),
					new SqlParameter("@ur_note", SqlDbType.NVarChar,255),
                    new SqlParameter("@ur_tip", SqlDbType.NVarChar),
                    new SqlParameter("@ur_Answer", SqlDbType.NVarChar),
                    new SqlParameter("@ur_phone", SqlDbType.NVarChar,50)
                                          };

            // An empty id and DateTime.MinValue are sent as DBNull instead of as real values.
            parameters[0].Value = (model.ur_id != Guid.Empty ? (Object)model.ur_id : Convert.DBNull);
            parameters[1].Value = model.ur_name;
            parameters[2].Value = model.ur_user;
            // The password is stored encrypted with the shared key; login encrypts its input the
            // same way before comparing, so the two calls must stay in step or no login will
            // match.
            parameters[3].Value = EncryptString.Encrypt(model.ur_pass, EncryptString.passKey);
            parameters[4].Value = model.ur_isLogin;
            parameters[5].Value = model.ur_isAdmin;
            parameters[6].Value = (model.ur_cdate != DateTime.MinValue ? (Object)model.ur_cdate : Convert.DBNull);
            parameters[7].Value = model.ur_note;
            parameters[8].Value = model.ur_tip;
            // The security answer is encrypted as well, while the tip text is stored as given.
            parameters[9].Value = EncryptString.Encrypt(model.ur_Answer, EncryptString.passKey);
            parameters[10].Value = model.ur_phone;
            int rows = 0;
            // 调用 SQLServerHelper 类中的方法：ExecuteNonQuery()，
            // 去执行向数据库中所插入数据的SQL语句
            // 此行代码执行后将返回受影响的行数
            if (tran != null)
            {
                // Running on the caller's transaction lets this insert commit or roll back with
                // the caller's other writes; a null transaction runs it against the connection
                // string.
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
        /// 查询分页数据 
        /// </summary> 
        /// <param name="pageindex">页码(下标0)</param> 
        /// <param name="pagesize">每页大小</param> 
        /// <param name="query">查询条件</param> 
        /// <param name="count">得到总数</param> 
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            // Same paging path as the function table: every SQL piece and parameter comes from the
            // query object, pageindex starts at 0 and count receives the total.
            DataTable dt = base.PageInfo(WebConnection.ConnectionString, query.ToFrom(), pageindex, pagesize, query.ToColumn(), query.ToOrder(), query.ToReverseOrder(), query.ToWhere(), query.ToParameter().ToArray(), out count);
            if (dt.Rows.Count > 0)
            {
                // The sort applies to DefaultView only, and only when the page has rows.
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
            // Statement and parameters come from one query object, keeping placeholders and values
            // matched.
            string strSql = query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, strSql, query.ToParameter().ToArray());
        }


		/// <summary>
		/// 更新一条数据
		/// </summary>
		/// <param name="model"></param>
		public bool Update(disk_user_Model model, SqlTransaction tran)
		{
			// Every column in the SET list is overwritten, so the model must carry current values
			// for all of them, not only the ones being changed.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update "+TableName+" set ");
			// ur_id appears only in the WHERE, so the key stays fixed; SqlClient binds
			// text-command parameters by name, so the array below need not follow the SET order.
			strSql.Append(" ur_name = @ur_name , ");
			strSql.Append(" ur_user = @ur_user , ");
			strSql.Append(" ur_pass = @ur_pass , ");
			strSql.Append(" ur_isLogin = @ur_isLogin , ");
			strSql.Append(" ur_isAdmin = @ur_isAdmin , ");
			strSql.Append(" ur_cdate = @ur_cdate , ");
            strSql.Append(" ur_tip = @ur_tip , ");
            strSql.Append(" ur_Answer = @ur_Answer , ");
            strSql.Append(" ur_phone = @ur_phone , ");
			strSql.Append(" ur_note = @ur_note  ");
			strSql.Append(" where ur_id=@ur_id  ");
			
			SqlParameter[] parameters = {
					new SqlParameter("@ur_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@ur_name", SqlDbType.NVarChar,50),
					new SqlParameter("@ur_user", SqlDbType.NVarChar,50),
					new SqlParameter("@ur_pass", SqlDbType.NVarChar,50),
					new SqlParameter("@ur_isLogin", SqlDbType.Bit,1),
					new SqlParameter("@ur_isAdmin", SqlDbType.Bit,1),
					new SqlParameter("@ur_cdate", SqlDbType.DateTime),
					new SqlParameter("@ur_tip", SqlDbType.NVarChar),
                    new SqlParameter("@ur_Answer", SqlDbType.NVarChar),
					new SqlParameter("@ur_note", SqlDbType.NVarChar,255),
					new SqlParameter("@ur_phone", SqlDbType.NVarChar,50)};

			// An empty id becomes DBNull, which matches no row in the WHERE, so the update returns
			// false.
			parameters[0].Value = (model.ur_id!=Guid.Empty?(Object)model.ur_id:Convert.DBNull);
			parameters[1].Value = model.ur_name;
			parameters[2].Value = model.ur_user;
			parameters[3].Value = model.ur_pass;
			parameters[4].Value = model.ur_isLogin;
			parameters[5].Value = model.ur_isAdmin;
			parameters[6].Value = (model.ur_cdate!=DateTime.MinValue?(Object)model.ur_cdate:Convert.DBNull);
            parameters[7].Value = model.ur_tip;
            parameters[8].Value = model.ur_Answer;
			parameters[9].Value = model.ur_note;
			parameters[10].Value = model.ur_phone;

            int rows=0;
            // 调用 SQLServerHelper 类中的方法：ExecuteNonQuery()，
            // 去执行更新数据的SQL语句
            // 此行代码执行后将返回受影响的行数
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


		/// <summary>
		/// 更新用户名与密码（密码加密后保存）
		/// </summary>
		public bool UpdatePass(disk_user_Model model)
		{
			// Only the login name and the encrypted password change; the rest of the row stays as
			// it is.
			string strSql = "update " + TableName + " set ur_user = @ur_user , ur_pass = @ur_pass where ur_id=@ur_id ";
			SqlParameter userParam = ur_userParam();
			userParam.Value = model.ur_user;
			SqlParameter passParam = ur_passParam();
			passParam.Value = EncryptString.Encrypt(model.ur_pass, EncryptString.passKey);
			SqlParameter idParam = ur_idParam();
			idParam.Value = model.ur_id;
			return SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql, userParam, passParam, idParam) > 0;
		}

		/// <summary>
		/// 只修改是否允许登录 ur_isLogin
		/// </summary>
		public bool UpdateisLogin(disk_user_Model model)
		{
			// Changes only ur_isLogin and returns true when the id matched a row.
			string strSql = "update " + TableName + " set ur_isLogin = @ur_isLogin where ur_id=@ur_id ";
			SqlParameter isLoginParam = ur_isLoginParam();
			isLoginParam.Value = model.ur_isLogin;
			SqlParameter idParam = ur_idParam();
			idParam.Value = model.ur_id;
			return SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql, isLoginParam, idParam) > 0;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public DataRow GetDataItem(Guid ur_id)
		{

			StringBuilder strSql=new StringBuilder();
			// ur_pass and ur_Answer come back in their stored, encrypted form.
			strSql.Append("select ur_id, ur_index, ur_name, ur_user, ur_pass, ur_isLogin, ur_isAdmin, ur_cdate, ur_note ,ur_tip,ur_Answer,ur_phone  ");
			strSql.Append("  from "+TableName+" ");
			strSql.Append(" where ur_id=@ur_id ");
						SqlParameter[] parameters = {
					new SqlParameter("@ur_id", SqlDbType.UniqueIdentifier,16)			};
			parameters[0].Value = ur_id;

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
                // All deletes share this transaction; keys whose rows are already gone add nothing
                // to the count rather than failing the batch.
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    foreach (string key in keys)
                    {
                        // new Guid throws on a malformed key, which reaches the catch and rolls
                        // back deletes already made in this call.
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

            // For keys a, b, c where only b exists, cnt ends at 1.
            return cnt;
        }

		/// <summary>
		/// 删除一条数据
		/// </summary>
        public bool DeleteItem(Guid key, SqlTransaction tran)
		{
			
			StringBuilder strSql=new StringBuilder();
            strSql.Append("delete from " + TableName + " ");
			strSql.Append(" where ur_id=@ur_id ");
			SqlParameter[] parameters = {
					new SqlParameter("@ur_id", SqlDbType.UniqueIdentifier,16)			};
			parameters[0].Value = key;

            int rows = 0;
            // 调用 SQLServerHelper 类中的方法：ExecuteNonQuery()，
            // 去执行删除数据的SQL语句
            // 此行代码执行后将返回受影响的行数
            if (tran != null)
            {
                // The command joins the caller's transaction, which is what lets DeleteList commit
                // or roll back the batch as one unit.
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
            // The placeholder is @ plus column_Name, so the parameter must carry that exact name;
            // ur_user with ur_userParam() gives "Select count(*) From disk_user where
            // ur_user=@ur_user".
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
        /// <summary>
        /// 根据参数查询数据表
        /// </summary>
        /// <returns></returns>
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {
            // MyQuery.Condition turns the parameter, value and operator into the WHERE text, and
            // the same parameter object is then passed in to bind whatever placeholder that text
            // uses.
            string sqlstr = string.Format("Select * From {1} where {0}", MyQuery.Condition(sqlParameter, value, operType), TableName);
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sqlstr, sqlParameter);
        }

        /// <summary>
        /// 根据参数查询单行记录
        /// </summary>
        /// <returns></returns>
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {
            // Same WHERE construction as GetWhereDataTable, but the helper is asked for a single
            // row.
            string sqlstr = string.Format("Select * From {1} where {0}", MyQuery.Condition(sqlParameter, value, operType), TableName);
            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, sqlstr, sqlParameter);
        }
        /// <summary>
        /// 根据参数查询数据条数
        /// </summary>
        /// <returns></returns>
        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {
            string sqlstr = string.Format("Select count(*) From {1} where {0}", MyQuery.Condition(sqlParameter, value, operType), TableName);
            // Same WHERE construction; the count(*) scalar is converted to an int.
            return Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sqlstr, sqlParameter));
        }

        /// <summary>
        /// 登录判断
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public DataRow login(string username,string password)
        {
            // Name and encrypted password must match within one row; ur_isLogin and ur_isAdmin are
            // not checked here, and the returned row carries them for the caller to decide.
            string sqlstr = string.Format("Select * From {0} where ur_user=@ur_user AND ur_pass=@ur_pass",TableName);
             SqlParameter  userParam=ur_userParam();
             userParam.Value = username;
             SqlParameter  passParam=ur_passParam();
             // Encrypting with the same call and key as Add and UpdatePass makes the stored and
             // supplied values comparable.
             passParam.Value =EncryptString.Encrypt(password,EncryptString.passKey);
            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, sqlstr, userParam,passParam);
        }


        /// <summary>
        /// 得到用户功能权限列表
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public DataTable GetUserAuthorityList(Guid userID)
        { 
            // Permissions come from two sources: authority sets the user belongs to (disk_UserAs
            // joined to disk_AuthoritySet and then disk_As_Authority) and direct grants in
            // disk_UserAuthority; UNION merges them and drops duplicates, so a function granted
            // both ways appears once as keyid.
            string sqlstr = @"SELECT asa_faid as keyid FROM (disk_UserAs INNER JOIN disk_AuthoritySet on uas_asid = as_id) 
                            INNER JOIN disk_As_Authority on asa_asid = as_id
                            WHERE uas_uid = @uas_uid
                            UNION 
                            SELECT ua_faid as keyid FROM  disk_UserAuthority WHERE ua_uid = @uas_uid2 ";
            // Each UNION branch has its own placeholder, so the same user id is bound to both
            // @uas_uid and @uas_uid2.
            SqlParameter setUserParam = new SqlParameter("@uas_uid", SqlDbType.UniqueIdentifier);
            setUserParam.Value = userID;
            SqlParameter directUserParam = new SqlParameter("@uas_uid2", SqlDbType.UniqueIdentifier);
            directUserParam.Value = userID;

            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sqlstr, setUserParam,directUserParam);
        }
        #endregion  ExtensionMethod
 

		#endregion
	}
}
