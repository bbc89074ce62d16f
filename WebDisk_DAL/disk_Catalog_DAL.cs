/*
 * Reads and writes the disk_Catalog table, a tree of catalog entries in which each row points to
 * its parent through dc_parent and top-level rows hold NULL there. Every write method takes an
 * optional SqlTransaction: with one, the statement joins that transaction; with null,
 * SQLServerHelper runs it on a fresh connection from WebConnection.ConnectionString. Guid.Empty
 * and DateTime.MinValue on the model are written as NULL, and GetNav maps Guid.Empty back to the
 * NULL parent, so callers use Guid.Empty for "no parent". DeleteList wraps many DeleteItem calls
 * in one transaction, and GetCataLogPath calls itself once per ancestor.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using disk_DBUtility;
using WebDisk_Model;
using System.Text;

namespace WebDisk_DAL
{
    public class disk_Catalog_DAL : SqlPagingHandler
    {
        #region static定义
        /// <summary>
        /// Table and column names as strings, so callers can build conditions and isExist calls
        /// without spelling them by hand.
        /// </summary>
        public static string TableName = "disk_Catalog";
        public static string dc_id = "dc_id";
        public static string dc_parent = "dc_parent";
        public static string dc_index = "dc_index";
        public static string dc_name = "dc_name";
        public static string dc_sort = "dc_sort";
        public static string dc_show = "dc_show";
        public static string dc_cdate = "dc_cdate";
        #endregion

        #region 定义参数
        /// <summary>
        /// Each factory returns a new typed parameter named "@" plus its column, with SourceColumn
        /// set; the GetWhere methods read the column name from SourceColumn, and a new instance per
        /// call means setting Value on one leaves the others untouched.
        /// </summary>
        public static SqlParameter dc_idParam() { SqlParameter dc_id = new SqlParameter("@dc_id", SqlDbType.UniqueIdentifier, 16); dc_id.SourceColumn = "dc_id"; return dc_id; }
        public static SqlParameter dc_parentParam() { SqlParameter dc_parent = new SqlParameter("@dc_parent", SqlDbType.UniqueIdentifier, 16); dc_parent.SourceColumn = "dc_parent"; return dc_parent; }
        public static SqlParameter dc_indexParam() { SqlParameter dc_index = new SqlParameter("@dc_index", SqlDbType.Int, 4); dc_index.SourceColumn = "dc_index"; return dc_index; }
        public static SqlParameter dc_nameParam() { SqlParameter dc_name = new SqlParameter("@dc_name", SqlDbType.NVarChar, 255); dc_name.SourceColumn = "dc_name"; return dc_name; }
        public static SqlParameter dc_sortParam() { SqlParameter dc_sort = new SqlParameter("@dc_sort", SqlDbType.Int, 4); dc_sort.SourceColumn = "dc_sort"; return dc_sort; }
        public static SqlParameter dc_showParam() { SqlParameter dc_show = new SqlParameter("@dc_show", SqlDbType.Bit, 1); dc_show.SourceColumn = "dc_show"; return dc_show; }
        public static SqlParameter dc_cdateParam() { SqlParameter dc_cdate = new SqlParameter("@dc_cdate", SqlDbType.DateTime); dc_cdate.SourceColumn = "dc_cdate"; return dc_cdate; }
        #endregion

        #region 添加数据
        /// <summary>
        /// 添加数据
        /// </summary>
        public bool Add(disk_Catalog_Model model, SqlTransaction tran)
        {
            // The insert omits dc_index, so that column gets whatever the table supplies; this
            // class never writes it, only reads it back and uses it as a tie-breaker in GetNav's
            // ordering.
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Format("insert into {0}(", TableName));
            sb.Append("dc_id,dc_parent,dc_name,dc_sort,dc_show,dc_cdate");
            sb.Append(") values (");
            sb.Append("@dc_id,@dc_parent,@dc_name,@dc_sort,@dc_show,@dc_cdate");
            sb.Append(") ");

            SqlParameter[] parameters = {
					new SqlParameter("@dc_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@dc_parent", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@dc_name", SqlDbType.NVarChar,255),
					new SqlParameter("@dc_sort", SqlDbType.Int,4),
					new SqlParameter("@dc_show", SqlDbType.Bit,1),
					new SqlParameter("@dc_cdate", SqlDbType.DateTime)
			};
            // Guid.Empty is stored as NULL for both keys; for dc_parent this marks a top-level
            // entry, the same form GetNav and GetCataLogPath look for.
            parameters[0].Value = (model.dc_id == Guid.Empty) ? Convert.DBNull : (object)model.dc_id;
            parameters[1].Value = (model.dc_parent == Guid.Empty) ? Convert.DBNull : (object)model.dc_parent;
            parameters[2].Value = model.dc_name;
            parameters[3].Value = model.dc_sort;
            parameters[4].Value = model.dc_show;
            // As in Update, DateTime.MinValue is sent as NULL.
            parameters[5].Value = (model.dc_cdate == DateTime.MinValue) ? Convert.DBNull : (object)model.dc_cdate;

            // ExecuteNonQuery returns the affected row count, so true means the insert wrote a row
            // and a count of 0 yields false.
            int result = 0;
            if (tran != null)
            {
                result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, sb.ToString(), parameters);
            }
            else
            {
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, sb.ToString(), parameters);
            }

            if (result > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region 分页查询

        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="pageindex">当前页码</param>
        /// <param name="pagesize">页面大小</param>
        /// <param name="query">查询条件</param>
        /// <param name="count">查询到的记录数</param>
        /// <returns>数据集</returns>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            // PageInfo comes from the SqlPagingHandler base; the MyQuery supplies every piece
            // (source, columns, order, reverse order, where clause and parameters), and count is
            // filled with the total number of matches.
            DataTable ds = PageInfo(WebConnection.ConnectionString, query.ToFrom(), pageindex, pagesize, query.ToColumn(), query.ToOrder(), query.ToReverseOrder(), query.ToWhere(), query.ToParameter().ToArray(), out count);
            if (ds.Rows.Count > 0)
            {
                // Only DefaultView is sorted, by the same order text; the Rows collection keeps
                // the order PageInfo returned, so readers must go through DefaultView to see this
                // sort. An empty table skips it.
                ds.DefaultView.Sort = query.ToOrder();
            }

            return ds;
        }
        #endregion

        #region 数据查询
        /// <summary>
        /// 得到数据列表
        /// </summary>
        /// <param name="query">查询条件</param>
        /// <returns>返回实体集合</returns>
        public DataTable QueryData(MyQuery query)
        {
            // The whole statement comes from MyQuery.ToSql, with ToParameter supplying the values
            // its placeholders name.
            string sql = query.ToSql();
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, query.ToParameter().ToArray());
        }
        #endregion

        #region 修改1条数据
        /// <summary>
        /// 修改1条数据
        /// </summary>
        public bool Update(disk_Catalog_Model model, SqlTransaction tran)
        {
            // Rewrites every column except dc_id and dc_index, so a partly filled model overwrites
            // the rest: a Guid.Empty parent becomes NULL, which moves the entry to the top level,
            // and a DateTime.MinValue date becomes NULL.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("update {0} set ", TableName));
            strSql.Append(" dc_parent = @dc_parent , ");
            strSql.Append(" dc_name = @dc_name , ");
            strSql.Append(" dc_sort = @dc_sort , ");
            strSql.Append(" dc_show = @dc_show , ");
            strSql.Append(" dc_cdate = @dc_cdate  ");
            strSql.Append(" where dc_id=@dc_id  ");

            SqlParameter[] parameters = {
					new SqlParameter("@dc_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@dc_parent", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@dc_name", SqlDbType.NVarChar,255),
					new SqlParameter("@dc_sort", SqlDbType.Int,4),
					new SqlParameter("@dc_show", SqlDbType.Bit,1),
					new SqlParameter("@dc_cdate", SqlDbType.DateTime)
			};
            // Unlike Add, dc_id is not mapped to NULL here, so Guid.Empty simply matches no row
            // and the method returns false.
            parameters[0].Value = model.dc_id;
            parameters[1].Value = (model.dc_parent == Guid.Empty) ? Convert.DBNull : (object)model.dc_parent;
            parameters[2].Value = model.dc_name;
            parameters[3].Value = model.dc_sort;
            parameters[4].Value = model.dc_show;
            parameters[5].Value = (model.dc_cdate == DateTime.MinValue) ? Convert.DBNull : (object)model.dc_cdate;
            int result = 0;
            if (tran != null)
            {
                result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }

            if (result > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region 修改显示状态
        /// <summary>
        /// 修改显示状态(只写 dc_show)
        /// </summary>
        public bool UpdateShow(disk_Catalog_Model model, SqlTransaction tran)
        {
            // Writes only dc_show, so visibility can be changed without resending the rest of the
            // row; only dc_id and dc_show on the model are read.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("update {0} set ", TableName));
            strSql.Append(" dc_show = @dc_show  ");
            strSql.Append(" where dc_id=@dc_id  ");

            SqlParameter[] parameters = {
					new SqlParameter("@dc_id", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@dc_show", SqlDbType.Bit,1)
			};
            parameters[0].Value = model.dc_id;
            parameters[1].Value = model.dc_show;
            int result = 0;
            if (tran != null)
            {
                result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }
            // True when at least one row matched dc_id.
            return result > 0;
        }
        #endregion

        #region 根据主键获取数据
        /// <summary>
        /// 根据主键获取数据
        /// </summary>
        public DataRow GetDataItem(Guid dc_id)
        {
            // Fetches all seven columns, dc_index included, for one dc_id.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select dc_id, dc_parent, dc_index, dc_name, dc_sort, dc_show, dc_cdate  ");
            strSql.Append(string.Format("  from {0} ", TableName));
            strSql.Append(" where dc_id=@dc_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@dc_id", SqlDbType.UniqueIdentifier,16) };
            parameters[0].Value = dc_id;
            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
        }
        #endregion

        #region 删除一条或多条数据
        /// <summary>
        /// 删除一条或多条数据(事务提交)
        /// </summary>
        public int DeleteList(string[] keys)
        {
            int RetCount = 0;
            // One connection and one transaction cover all keys, so the deletes commit together or
            // not at all.
            using (SqlConnection SqlConn = new SqlConnection(WebConnection.ConnectionString))
            {
                SqlConn.Open();
                SqlTransaction tran = SqlConn.BeginTransaction();
                try
                {
                    // Each key must be a Guid string; new Guid throws FormatException otherwise
                    // and the whole batch is rolled back. Keys that match no row only leave
                    // RetCount unchanged: for keys {a, b, c} where b is already gone, 2 is
                    // returned. An empty array commits nothing and returns 0.
                    foreach (string key in keys)
                    {
                        if (DeleteItem(new Guid(key), tran))
                        {
                            RetCount++;
                        }
                    }
                    tran.Commit();
                }
                catch (Exception er)
                {
                    // A failed rollback is swallowed so the exception that caused it, not the
                    // rollback error, reaches the caller.
                    try
                    {
                        tran.Rollback();
                    }
                    catch
                    {
                    }
                    throw er;
                }
            }
            return RetCount;
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool DeleteItem(Guid key, SqlTransaction tran)
        {
            // Deletes only the row whose dc_id matches; rows whose dc_parent points at it and
            // files in disk_ResourceFile stay, which IsExistChild and isExistResource can detect
            // beforehand. With tran null the delete runs on its own connection.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(string.Format("delete from {0} ", TableName));
            strSql.Append(" where dc_id=@dc_id ");
            SqlParameter[] parameters = {
					new SqlParameter("@dc_id", SqlDbType.UniqueIdentifier,16)			};
            parameters[0].Value = key;

            int result = 0;

            if (tran != null)
            {
                result = SQLServerHelper.ExecuteNonQuery(tran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                result = SQLServerHelper.ExecuteNonQuery(WebConnection.ConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }

            if (result > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Shorthand for a delete outside any transaction.
        /// </summary>
        public bool DeleteItem(Guid key)
        {
            return DeleteItem(key, null);
        }
        #endregion

        #region 获取一些基本属性

        /// <summary>
        /// 返回某特定参数列是否存在
        /// </summary>
        public bool isExist(string column_Name, SqlParameter param, object value)
        {
            // column_Name is used both as the column and as the parameter name, so param must be
            // named "@" plus column_Name. Example: isExist(dc_name, dc_nameParam(), "Photos") runs
            // "Select count(*) From disk_Catalog where dc_name=@dc_name". The string goes into the
            // SQL text as given.
            string sql = string.Format("Select count(*) From {1} where {0}=@{0}", column_Name, TableName);
            // This sets Value on the caller's parameter object, which keeps the value afterwards.
            param.Value = value;
            int count = Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, param));
            if (count > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        /// <param name="sqlParameter">查询列名(参数头必须要加@)如：@dc_id</param>
        /// <param name="value">值</param>
        /// <param name="operType">比较类型:以何种方式比较大小（等于、大于、小于等等）</param>
        /// <returns>返回数据列表</returns>		
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {
            // operType chooses the comparison. The column comes from SourceColumn, so the parameter
            // should come from one of the factory methods above.
            string sql = string.Format("Select * From {1} where {0}", MyQuery.Condition(sqlParameter, value, operType), TableName);
            return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);
        }
        /// <summary>
        /// 获得一行数据
        /// </summary>
        /// <param name="sqlParameter">查询列名(参数头必须要加@)如：@dc_id</param>
        /// <param name="value">值</param>
        /// <param name="operType">比较类型:以何种方式比较大小（等于、大于、小于等等）</param>
        /// <returns>返回数据列表</returns>		
        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {
            // Same condition as GetWhereDataTable, but SQLServerHelper.DataRow hands back a single
            // DataRow of the result.
            string sql = string.Format("Select * From {1} where {0}", MyQuery.Condition(sqlParameter, value, operType), TableName);
            return SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter);
        }
        /// <summary>
        /// 获得数据列表数量
        /// </summary>
        /// <param name="sqlParameter">查询列名(参数头必须要加@)如：@dc_id</param>
        /// <param name="value">值</param>
        /// <param name="operType">比较类型:以何种方式比较大小（等于、大于、小于等等）</param>
        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {
            // The count of rows whose SourceColumn compares with value as operType says.
            string sql = string.Format("Select count(*) From {1} where {0}", MyQuery.Condition(sqlParameter, value, operType), TableName);
            return Convert.ToInt32(SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, sqlParameter));
        }
        #endregion
        #region 得到指定标签的子栏目
        /// <summary>
        /// 得到指定标签的子栏目
        /// </summary>
        /// <param name="parent">父栏目</param>
        /// <returns></returns>
        public DataTable GetNav(Guid parent)
        {
            // Guid.Empty stands for the top level. It needs its own query because
            // "dc_parent=@dc_parent" with a NULL value matches no row in SQL, while top-level rows
            // hold NULL.
            if (parent != Guid.Empty)
            {
                // Children are ordered by dc_sort, then by dc_index where dc_sort is equal;
                // dc_parent and dc_index are not among the returned columns.
                string sql = string.Format("Select dc_id, dc_name, dc_sort, dc_show, dc_cdate  From {0} where dc_parent=@dc_parent Order by dc_sort,dc_index", TableName);
                SqlParameter param = new SqlParameter("@dc_parent", SqlDbType.UniqueIdentifier, 16);
                param.Value = parent;
                return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql, param);
            }
            else
            {
                string sql = string.Format("Select dc_id, dc_name, dc_sort, dc_show, dc_cdate  From {0} where dc_parent is null Order by dc_sort,dc_index", TableName);
                return SQLServerHelper.DataTable(WebConnection.ConnectionString, CommandType.Text, sql);
            }
        }
        #endregion

        #region 是否存在指定的子栏目
        /// <summary>
        /// 是否指定栏目存在指定的子栏目
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        public bool IsExistChild(Guid parent)
        {
            // The outer select yields a row holding 1 only when a child exists; otherwise no row
            // comes back and the scalar is null, which the check below tests. Guid.Empty here
            // compares against that value, not NULL, so top-level rows are not found.
            string sql = string.Format("Select 1 Where Exists(Select * From {0} where dc_parent=@dc_parent)", TableName);
            SqlParameter param = new SqlParameter("@dc_parent", SqlDbType.UniqueIdentifier, 16);
            param.Value = parent;
            object val = SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, param);
            if (val != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 栏目是否存在资源
        /// </summary>
        /// <param name="key">栏目ID</param>
        /// <returns></returns>
        public bool isExistResource(Guid key)
        {
            // Checks the disk_ResourceFile table, not disk_Catalog: true when any file row has
            // df_dcid equal to the key. Only files directly in this catalog count, not those in
            // its children.
            string sql = "Select 1 Where Exists(Select * From disk_ResourceFile where df_dcid=@df_dcid)";
            SqlParameter param = new SqlParameter("@df_dcid", SqlDbType.UniqueIdentifier, 16);
            param.Value = key;
            object val = SQLServerHelper.ExecuteScalar(WebConnection.ConnectionString, CommandType.Text, sql, param);
            if (val != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region 得到指定栏目路径
        /// <summary>
        /// 得到指定栏目路径
        /// </summary>
        /// <param name="catalog"></param>
        /// <returns></returns>
        public string GetCataLogPath(Guid catalog)
        {
            // Builds the path root-first by recursion: each call reads its row's parent and name,
            // resolves the parent's path first, then appends "/" and its own name.
            string sql = string.Format("Select dc_parent,dc_name From {0} where dc_id=@dc_id", TableName);

            SqlParameter param = new SqlParameter("@dc_id", SqlDbType.UniqueIdentifier, 16);
            param.Value = catalog;
            DataRow row = SQLServerHelper.DataRow(WebConnection.ConnectionString, CommandType.Text, sql, param);
            string CatalogPath = string.Empty;
            // An unknown id yields an empty string; if an ancestor row is missing, the path starts
            // at the first row that was found.
            if (row == null)
                return CatalogPath;
            // A NULL dc_parent converts to an empty string, which ends the recursion. Example: for
            // "Pics" under top-level "Docs", the parent call returns "/Docs" and this call returns
            // "/Docs/Pics". Each level costs one query, and the dc_parent links must end at a
            // top-level row for the recursion to stop.
            if (row["dc_parent"].ToString() != string.Empty)
            {
                CatalogPath += this.GetCataLogPath(new Guid(row["dc_parent"].ToString()));
            }
            CatalogPath = string.Format("{0}/{1}", CatalogPath, row["dc_name"].ToString());
            return CatalogPath;
        }
        #endregion
    }
}
