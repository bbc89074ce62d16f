/*
 * Business-layer wrapper over disk_UserAuthority_DAL for rows granting a user (ua_uid) one
 * authority (ua_faid) directly. Most methods pass straight through to the single DAL instance in
 * service, and DataRowToModel and DataTableToList map rows to disk_UserAuthority_Model. GetUserAY
 * turns the DAL's result table into a list of authority Guids. AddList and DeleteUserAll run
 * inside a transaction supplied by the caller, who must commit or roll it back.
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
	 	//disk_UserAuthority
		
		public class disk_UserAuthority_BLL
	{
		private readonly disk_UserAuthority_DAL service = new disk_UserAuthority_DAL();
		public disk_UserAuthority_BLL()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(WebDisk_Model.disk_UserAuthority_Model model,SqlTransaction tran)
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
		public bool Update(WebDisk_Model.disk_UserAuthority_Model model)
		{
			// Update takes no transaction, unlike Add and the delete overload.
			return service.Update(model);
		}
		
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool DeleteItem(Guid key)
		{
			
			// Same DAL call as the overload below, with null given in place of a transaction.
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
		public WebDisk_Model.disk_UserAuthority_Model GetModel(Guid key)
		{
			
			// A missing row reaches DataRowToModel as null and comes back as a null model.
			return DataRowToModel(service.GetDataItem(key));
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public WebDisk_Model.disk_UserAuthority_Model DataRowToModel(DataRow row)
		{
			WebDisk_Model.disk_UserAuthority_Model model=new WebDisk_Model.disk_UserAuthority_Model();
			if (row != null)
			{
				// A NULL column gives "" and is skipped, leaving the Guid default; non-GUID text
				// makes new Guid throw FormatException.
				if(row["ua_id"].ToString()!="")
				{
					model.ua_id= new Guid(row["ua_id"].ToString());
				}
				if(row["ua_uid"].ToString()!="")
				{
					model.ua_uid= new Guid(row["ua_uid"].ToString());
				}
				if(row["ua_faid"].ToString()!="")
				{
					model.ua_faid= new Guid(row["ua_faid"].ToString());
				}
				// A NULL date leaves ua_cdate at its default.
				if(row["ua_cdate"].ToString()!="")
				{
					model.ua_cdate=DateTime.Parse(row["ua_cdate"].ToString());
				}
				return model;
			}
			return null;
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public List<WebDisk_Model.disk_UserAuthority_Model> DataTableToList(DataTable dt)
		{
			List<WebDisk_Model.disk_UserAuthority_Model> modelList = new List<WebDisk_Model.disk_UserAuthority_Model>();
			// A null table throws on dt.Rows; an empty one returns an empty list.
			int rowsCount=dt.Rows.Count;
			if (rowsCount > 0)
			{
				WebDisk_Model.disk_UserAuthority_Model model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new WebDisk_Model.disk_UserAuthority_Model();
					// Repeats DataRowToModel's column rules inline; keep both copies in step.
					if(dt.Rows[n]["ua_id"].ToString()!="")
					{
						model.ua_id= new Guid(dt.Rows[n]["ua_id"].ToString());
					}
					if(dt.Rows[n]["ua_uid"].ToString()!="")
					{
						model.ua_uid= new Guid(dt.Rows[n]["ua_uid"].ToString());
					}
					if(dt.Rows[n]["ua_faid"].ToString()!="")
					{
						model.ua_faid= new Guid(dt.Rows[n]["ua_faid"].ToString());
					}
					if(dt.Rows[n]["ua_cdate"].ToString()!="")
					{
						model.ua_cdate=DateTime.Parse(dt.Rows[n]["ua_cdate"].ToString());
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
        /// 根据条件返回数据
        /// operType枚举类型，对应数据库比较操作
        /// </summary>
        public DataTable GetWhere(SqlParameter sqlParameter, object value, OperType operType)
        {
            return service.GetWhere(sqlParameter, value, operType);
        }


        /// <summary>
        /// 根据条件获取用户权限集合
        /// </summary>
        /// <param name="userKey"></param>
        /// <returns></returns>
        public List<Guid> GetUserAY(Guid userKey)
        {
            // The result rows must carry a ua_faid column. An empty table gives an empty list.
            DataTable dt = service.GetUserAY(userKey);
            List<Guid> list = new List<Guid>();
            foreach (DataRow dr in dt.Rows)
            {
                // Unlike DataRowToModel, there is no empty check here, so a NULL ua_faid ("" after
                // ToString) makes new Guid throw FormatException.
                list.Add(new Guid(dr["ua_faid"].ToString()));
            }
            return list;
        }

        /// <summary>
        /// 添加用户权限
        /// </summary>
        /// <param name="userAyList">权限数组</param> 
        public bool AddList(string[] userAyList, Guid userID, SqlTransaction tran)
        {
            //添加当前用户的权限表
            foreach (string ua in userAyList)
            {
                // Each authority gets its own new link id, and every row is stamped with local
                // time.
                disk_UserAuthority_Model dAuthModel = new disk_UserAuthority_Model();
                dAuthModel.ua_id = Guid.NewGuid();
                dAuthModel.ua_uid = userID;
                dAuthModel.ua_cdate = DateTime.Now;
                // Each string must be GUID text; otherwise FormatException leaves AddList
                // uncaught, with earlier rows still pending in the caller's transaction.
                dAuthModel.ua_faid = new Guid(ua);
                bool isOk = this.Add(dAuthModel, tran);
                if (!isOk)
                {                    
                    // Returns at the first failed Add without rolling back, so the caller decides
                    // whether to roll back. An empty array returns true with no writes.
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 删除映射集关系
        /// </summary>		
        public int DeleteUserAll(Guid userID, SqlTransaction tran)
        {
            // Takes the caller's transaction, so running this before AddList with the same
            // transaction lets both steps commit or roll back together.
            return service.DeleteUserAll(userID, tran);
        }
		
		#endregion  ExtensionMethod
	}
}
