/*
 * Business-layer wrapper over disk_UserAs_DAL for rows linking a user (uas_uid) to an authority
 * set (uas_asid). Most methods pass straight through to the one DAL instance in service, and
 * DataRowToModel and DataTableToList map rows to disk_UserAs_Model. AddList and DeleteUserAll take
 * the caller's SqlTransaction and neither commits nor rolls it back, so the caller owns the
 * outcome.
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
	 	//disk_UserAs
		
		public class disk_UserAs_BLL
	{
		private readonly disk_UserAs_DAL service = new disk_UserAs_DAL();
		public disk_UserAs_BLL()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(WebDisk_Model.disk_UserAs_Model model,SqlTransaction tran)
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
		public bool Update(WebDisk_Model.disk_UserAs_Model model)
		{
			// Unlike Add, Update takes no transaction, so it cannot join a caller's transaction
			// through this method.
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
		public WebDisk_Model.disk_UserAs_Model GetModel(Guid key)
		{
			
			// A missing row reaches DataRowToModel as null and comes back as a null model.
			return DataRowToModel(service.GetDataItem(key));
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public WebDisk_Model.disk_UserAs_Model DataRowToModel(DataRow row)
		{
			WebDisk_Model.disk_UserAs_Model model=new WebDisk_Model.disk_UserAs_Model();
			if (row != null)
			{
				// A NULL column gives "" and is skipped, leaving the Guid default; non-GUID text
				// makes new Guid throw FormatException.
				if(row["uas_id"].ToString()!="")
				{
					model.uas_id= new Guid(row["uas_id"].ToString());
				}
				if(row["uas_uid"].ToString()!="")
				{
					model.uas_uid= new Guid(row["uas_uid"].ToString());
				}
				if(row["uas_asid"].ToString()!="")
				{
					model.uas_asid= new Guid(row["uas_asid"].ToString());
				}
				// A NULL date leaves uas_cdate at its default.
				if(row["uas_cdate"].ToString()!="")
				{
					model.uas_cdate=DateTime.Parse(row["uas_cdate"].ToString());
				}
				return model;
			}
			return null;
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public List<WebDisk_Model.disk_UserAs_Model> DataTableToList(DataTable dt)
		{
			List<WebDisk_Model.disk_UserAs_Model> modelList = new List<WebDisk_Model.disk_UserAs_Model>();
			// A null table throws on dt.Rows; an empty one returns an empty list.
			int rowsCount=dt.Rows.Count;
			if (rowsCount > 0)
			{
				WebDisk_Model.disk_UserAs_Model model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new WebDisk_Model.disk_UserAs_Model();
					// Repeats DataRowToModel's column rules inline; keep both copies in step.
					if(dt.Rows[n]["uas_id"].ToString()!="")
					{
						model.uas_id= new Guid(dt.Rows[n]["uas_id"].ToString());
					}
					if(dt.Rows[n]["uas_uid"].ToString()!="")
					{
						model.uas_uid= new Guid(dt.Rows[n]["uas_uid"].ToString());
					}
					if(dt.Rows[n]["uas_asid"].ToString()!="")
					{
						model.uas_asid= new Guid(dt.Rows[n]["uas_asid"].ToString());
					}
					if(dt.Rows[n]["uas_cdate"].ToString()!="")
					{
						model.uas_cdate=DateTime.Parse(dt.Rows[n]["uas_cdate"].ToString());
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
        /// 添加权限集
        /// </summary>
        /// <param name="aySetList">权限集数组</param>
        /// <param name="userID">需要添加权限的用户</param>
        public bool AddList(string[] aySetList, Guid userID, SqlTransaction tran)
        {
            //添加当前用户的权限表
            foreach (string ays in aySetList)
            {
                // Each set gets its own new link id, and every row is stamped with local time.
                disk_UserAs_Model dAuthModel = new disk_UserAs_Model();
                dAuthModel.uas_id = Guid.NewGuid();
                dAuthModel.uas_uid = userID;
                dAuthModel.uas_cdate = DateTime.Now;
                // Each string must be GUID text. Otherwise FormatException escapes AddList,
                // because there is no catch here, and the caller's transaction is left for the
                // caller to roll back.
                dAuthModel.uas_asid = new Guid(ays);
                bool isOk = this.Add(dAuthModel, tran);
                if (!isOk)
                {                    
                    // Stops at the first failed Add without rolling back, so rows already added in
                    // this call stay in the caller's transaction until the caller acts. An empty
                    // array returns true with no writes.
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 删除用户权限集与用户关系
        /// </summary>		
        public int DeleteUserAll(Guid userID, SqlTransaction tran)
        {
            return service.DeleteUserAll(userID, tran);
        }
		
		#endregion  ExtensionMethod
	}
}
