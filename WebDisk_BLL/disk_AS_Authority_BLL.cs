/*
 * Forwards create, paged query, query, update and delete calls for the asa_ table to one
 * disk_AS_Authority_DAL instance. It turns the DataRow and DataTable results into
 * disk_AS_Authority_Model objects, or, in GetSetAY, into a plain list of asa_faid GUIDs. Methods
 * that take a SqlTransaction let a caller enlist the write in its own transaction. DataRowToModel
 * and DataTableToList map columns by the same rule: a column whose text is empty, as a DB null is,
 * is skipped and the property keeps its default.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace WebDisk_BLL
{
	public class disk_AS_Authority_BLL
	{
		/// <summary>
		/// Created once per BLL instance; every method below delegates to this object.
		/// </summary>
		private readonly WebDisk_DAL.disk_AS_Authority_DAL service = new WebDisk_DAL.disk_AS_Authority_DAL();

        public bool Add(WebDisk_Model.disk_AS_Authority_Model model, System.Data.SqlClient.SqlTransaction tran)
        {
            return service.Add(model, tran);
        }
        public DataTable PageingQuery(int pageindex, int pagesize, disk_DBUtility.MyQuery query, out int count)
        {
            return service.PageingQuery(pageindex, pagesize, query, out count);
        }
        public DataTable Query(disk_DBUtility.MyQuery query)
        {
            return service.QueryData(query);
        }
        public bool Update(WebDisk_Model.disk_AS_Authority_Model model)
        {
            return service.Update(model);
        }
        public bool DeleteItem(Guid key)
        {
            // The overload without a transaction hands the DAL null, so no caller transaction is
            // passed down.
            return service.DeleteItem(key,null);
        }
        public bool DeleteItem(Guid key,System.Data.SqlClient.SqlTransaction tran)
        {
            return service.DeleteItem(key, tran);
        }
        public int DeleteList(string[] keys)
        {
            return service.DeleteList(keys);
        }
        public WebDisk_Model.disk_AS_Authority_Model GetModel(Guid key)
        {
            // If GetDataItem returns null, DataRowToModel returns null, so callers must check for
            // it.
            return this.DataRowToModel(service.GetDataItem(key));
        }
		
		/// <summary>
		/// 将数据行转换成模型
		/// </summary>
       public WebDisk_Model.disk_AS_Authority_Model DataRowToModel(DataRow row)
       {
			WebDisk_Model.disk_AS_Authority_Model model=new WebDisk_Model.disk_AS_Authority_Model();
			if (row != null)
			{
				
				// DBNull.ToString() gives an empty string, so a null column is skipped; a
				// non-empty value that is not a GUID makes the Guid constructor throw.
				if(row["asa_id"].ToString()!="")
				{
					model.asa_id= new Guid(row["asa_id"].ToString());
				}

				if(row["asa_asid"].ToString()!="")
				{
					model.asa_asid= new Guid(row["asa_asid"].ToString());
				}

				if(row["asa_faid"].ToString()!="")
				{
					model.asa_faid= new Guid(row["asa_faid"].ToString());
				}

				if(row["asa_cdate"].ToString()!="")
				{
					// DateTime.Parse reads the text form of the value using the current thread
					// culture.
					model.asa_cdate=DateTime.Parse(row["asa_cdate"].ToString());
				}

				return model;
			}
			else
			{
				return null;
			}
		}
		
		/// <summary>
		/// 将数据表转换成模型集
		/// </summary>
		public List<WebDisk_Model.disk_AS_Authority_Model> DataTableToList(DataTable dt)
		{
			List<WebDisk_Model.disk_AS_Authority_Model> modelList = new List<WebDisk_Model.disk_AS_Authority_Model>();
			// An empty table skips the loop and yields an empty list rather than null; a null
			// table throws on dt.Rows.
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				WebDisk_Model.disk_AS_Authority_Model model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new WebDisk_Model.disk_AS_Authority_Model();

					if(dt.Rows[n]["asa_id"].ToString()!="")
					{
						model.asa_id= new Guid(dt.Rows[n]["asa_id"].ToString());
					}
					if(dt.Rows[n]["asa_asid"].ToString()!="")
					{
						model.asa_asid= new Guid(dt.Rows[n]["asa_asid"].ToString());
					}
					if(dt.Rows[n]["asa_faid"].ToString()!="")
					{
						model.asa_faid= new Guid(dt.Rows[n]["asa_faid"].ToString());
					}
					if(dt.Rows[n]["asa_cdate"].ToString()!="")
					{
						model.asa_cdate=DateTime.Parse(dt.Rows[n]["asa_cdate"].ToString());
					}

					modelList.Add(model);
				}
			}
			return modelList;
		}

        public bool isExist(string name, System.Data.SqlClient.SqlParameter param, string p_name)
        {
            return service.isExist(name, param, p_name);
        }

        public List<WebDisk_Model.disk_AS_Authority_Model> GetWhere(System.Data.SqlClient.SqlParameter sqlParameter, object value, disk_DBUtility.OperType operType)
        {
            return this.DataTableToList(service.GetWhere(sqlParameter, value, operType));
        }
        /// <summary>
        /// 获取权限集表
        /// </summary>
        /// <param name="asid">账户集合ID</param>
        /// <returns></returns>
        public List<Guid> GetSetAY(Guid asid)
        {
            DataTable dt = service.GetSetAY(asid);
            List<Guid> list = new List<Guid>();
            foreach (DataRow dr in dt.Rows)
            {
                // Unlike DataTableToList there is no empty check here, so every row must hold a
                // GUID in asa_faid or the Guid constructor throws.
                list.Add(new Guid(dr["asa_faid"].ToString()));
            }
            return list;
        }
        public int DeleteAsAll(Guid asKey, System.Data.SqlClient.SqlTransaction tran)
        {
            // Forwards asKey with the caller's transaction; the int returned comes straight from
            // the DAL.
            return service.DeleteAsAll(asKey, tran);
        }
	}
}
