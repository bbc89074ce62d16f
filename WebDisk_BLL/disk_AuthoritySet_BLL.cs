/*
 * Business-layer wrapper over disk_AuthoritySet_DAL. Most methods pass straight through to the one
 * DAL instance held in service. DataRowToModel and DataTableToList turn query rows into
 * disk_AuthoritySet_Model objects. SetAuthoritySet and EditAuthoritySet open their own connection
 * and transaction, write the set row through Add or Update, then write one disk_AS_Authority link
 * row per comma-separated id through disk_AS_Authority_BLL, committing only if every write reports
 * success. GetUserAuthoritySet builds a MyQuery on the disk_UserAs table and returns the matching
 * uas_asid values as strings.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using WebDisk_Model;
using WebDisk_DAL;
using disk_DBUtility;
namespace WebDisk_BLL
{
	 	//disk_AuthoritySet
		
		public class disk_AuthoritySet_BLL
	{
		/// <summary>
		/// A single DAL instance per BLL object; every forwarding method below goes through it.
		/// </summary>
		private readonly disk_AuthoritySet_DAL service = new disk_AuthoritySet_DAL();
		public disk_AuthoritySet_BLL()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(WebDisk_Model.disk_AuthoritySet_Model model,SqlTransaction tran)
		{
			return service.Add(model, tran);
		}


        

        /// <summary>
        /// 查询多条数据
        /// </summary>
        /// <param name="query">参数：MyQuery</param>
        /// <param name="count">总数量</param>
        /// <returns></returns>
        public DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            return service.PageingQuery(pageindex, pagesize, query, out count);
        }
        /// <summary>
        /// 根据条件返回查询结果
        /// </summary>
        public DataTable Query(MyQuery query)
        {
            return service.QueryData(query);
        }
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(WebDisk_Model.disk_AuthoritySet_Model model,SqlTransaction tran)
		{
			return service.Update(model,tran);
		}
		
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool DeleteItem(Guid key)
		{
			
			// Same DAL call as the transactional overload below, with null given in place of a
			// transaction.
			return service.DeleteItem(key, null);
		}
		/// <summary>
		/// 删除一条数据（带事物）
		/// </summary>
		public bool DeleteItem(Guid key,SqlTransaction tran)
		{
			
			return service.DeleteItem(key,tran);
		}
		/// <summary>
		/// 删除多条数据
		/// </summary>
		public Int32 DeleteList(string[] keys)
		{
			return service.DeleteList(keys);
		}
		/// <summary>
		/// 获得数据实体
		/// </summary>
		public WebDisk_Model.disk_AuthoritySet_Model GetModel(Guid key)
		{
			
			// GetDataItem's row goes straight into DataRowToModel, so when no row comes back the
			// caller gets null rather than an exception.
			return DataRowToModel(service.GetDataItem(key));
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public WebDisk_Model.disk_AuthoritySet_Model DataRowToModel(DataRow row)
		{
			// The model is created before the null check, but it is returned only when a row
			// exists; a null row yields null.
			WebDisk_Model.disk_AuthoritySet_Model model=new WebDisk_Model.disk_AuthoritySet_Model();
			if (row != null)
			{
				// DBNull.Value.ToString() is "", so a NULL as_id leaves the model's default value;
				// non-empty text that is not a GUID makes new Guid throw FormatException.
				if(row["as_id"].ToString()!="")
				{
					model.as_id= new Guid(row["as_id"].ToString());
				}
				// No check is made on these text columns, so a NULL as_name or as_note becomes ""
				// rather than null.
				model.as_name=row["as_name"].ToString();
				model.as_note=row["as_note"].ToString();
				// A NULL date is skipped the same way and leaves as_cdate at its default.
				if(row["as_cdate"].ToString()!="")
				{
					model.as_cdate=DateTime.Parse(row["as_cdate"].ToString());
				}
				return model;
			}
			return null;
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public List<WebDisk_Model.disk_AuthoritySet_Model> DataTableToList(DataTable dt)
		{
			List<WebDisk_Model.disk_AuthoritySet_Model> modelList = new List<WebDisk_Model.disk_AuthoritySet_Model>();
			// A null table throws on dt.Rows; an empty table returns an empty list, never null.
			int rowsCount=dt.Rows.Count;
			if (rowsCount > 0)
			{
				WebDisk_Model.disk_AuthoritySet_Model model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new WebDisk_Model.disk_AuthoritySet_Model();
					// Repeats DataRowToModel's per-column rules inline, so a change to column
					// handling has to be made in both places.
					if(dt.Rows[n]["as_id"].ToString()!="")
					{
						model.as_id= new Guid(dt.Rows[n]["as_id"].ToString());
					}
					model.as_name=dt.Rows[n]["as_name"].ToString();
					model.as_note=dt.Rows[n]["as_note"].ToString();
					if(dt.Rows[n]["as_cdate"].ToString()!="")
					{
						model.as_cdate=DateTime.Parse(dt.Rows[n]["as_cdate"].ToString());
					}
					modelList.Add(model);
				}
			}
			return modelList;
		}

		#endregion  BasicMethod
		#region  ExtensionMethod


        /// <summary>
        /// 判断是否存在
        /// </summary>
        /// <param name="name">T-SQL</param>
        /// <returns>存在则返回true</returns>
        public bool isExist(string name, SqlParameter param, string p_name)
        {
            return service.isExist(name, param, p_name);
        }

        /// <summary>
        /// 添加权限集及关联关系
        /// </summary> 
        public bool SetAuthoritySet(string clist, string name, string note)
        {
            // Split(',') on "a,b" gives two ids. An empty string gives one empty element, and new
            // Guid("") then throws inside the try, which ends in rollback and false. A null clist
            // throws here, before any connection is opened.
            string[] list = clist.Split(',');
            disk_AS_Authority_BLL biz = new disk_AS_Authority_BLL();
            // The one transaction is handed to both this.Add and biz.Add, so the set row and its
            // link rows commit or roll back together; using disposes the connection on every
            // return path.
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    disk_AuthoritySet_Model asModel = new disk_AuthoritySet_Model();
                    // The id is generated here so the link rows below can reference it before
                    // anything is committed.
                    asModel.as_id = Guid.NewGuid();
                    asModel.as_name = name;
                    asModel.as_cdate = DateTime.Now;
                    asModel.as_note = note;
                    if (!this.Add(asModel, tran))
                    {
                        tran.Rollback();
                        return false;
                    }
                    // Each element produces one link row; duplicate ids in clist produce duplicate
                    // link rows, because nothing here removes them.
                    foreach (string faid in list)
                    {
                        disk_AS_Authority_Model aModel = new disk_AS_Authority_Model();
                        aModel.asa_id = Guid.NewGuid();
                        aModel.asa_cdate = DateTime.Now;
                        aModel.asa_asid = asModel.as_id;
                        // Text that is not a GUID throws here, and the catch below rolls back the
                        // set row as well.
                        aModel.asa_faid = new Guid(faid);
                        bool isOk = biz.Add(aModel, tran);
                        if (!isOk)
                        {
                            tran.Rollback();
                            return false;
                        }
                    }
                    tran.Commit();
                    return true;
                }
                catch
                {
                    // Rollback is wrapped in its own try so that a failure while rolling back
                    // still ends in false rather than an exception.
                    try
                    {
                        tran.Rollback();
                    }
                    catch { }
                    return false;
                }
            }
        }

        /// <summary>
        /// 编辑权限集及关联关系
        /// </summary> 
        public bool EditAuthoritySet(string clist, string name, string note, Guid asKey)
        {
            // Same split behaviour as in SetAuthoritySet: an empty clist gives one empty id, which
            // throws at new Guid and ends in rollback and false.
            string[] list = clist.Split(',');
            disk_AS_Authority_BLL biz = new disk_AS_Authority_BLL();
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    // Existing link rows for asKey are removed first, inside the transaction; the
                    // result is not checked, so the edit goes on either way.
                    biz.DeleteAsAll(asKey, tran);
                    //修改权限集主表
                    disk_AuthoritySet_Model asModel = this.GetModel(asKey);
                    // Only the name and the note change; as_id and as_cdate keep their stored
                    // values.
                    asModel.as_name = name;
                    asModel.as_note = note;
                    if (!this.Update(asModel, tran))
                    {
                        tran.Rollback();
                        return false;
                    }                    
                    //添加关联关系
                    foreach (string faid in list)
                    {
                        disk_AS_Authority_Model aModel = new disk_AS_Authority_Model();                        
                        aModel.asa_id = Guid.NewGuid();
                        aModel.asa_cdate = DateTime.Now;
                        aModel.asa_asid = asModel.as_id;
                        aModel.asa_faid = new Guid(faid);
                        bool isOk = biz.Add(aModel, tran);
                        if (!isOk)
                        {
                            tran.Rollback();
                            return false;
                        }
                    }
                    tran.Commit();
                    return true;
                }
                catch
                {
                    try
                    {
                        tran.Rollback();
                    }
                    catch { }
                    return false;
                }
            }
        }


        /// <summary>
        /// 查询当前登录的用户对应的权限集
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public List<string> GetUserAuthoritySet(Guid key)
        {
            // The table comes from the MyQuery object even though the query runs through this
            // class's Query. It selects uas_asid where uas_uid equals key.
            MyQuery query = new MyQuery(new MyFrom(disk_UserAs_DAL.TableName));
            query.AddColumn(disk_UserAs_DAL.uas_asid);
            query.AddParam(disk_UserAs_DAL.uas_uidParam(), key, OperType.Equals);
            DataTable dt = this.Query(query);
            List<string> list = new List<string>();
            foreach (DataRow dr in dt.Rows)
            {
                // Each id is returned as text; a user with no rows gets an empty list.
                list.Add(dr[disk_UserAs_DAL.uas_asid].ToString());
            }
            return list;
        }
        #endregion  ExtensionMethod
    }
}
