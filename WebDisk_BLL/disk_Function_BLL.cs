/*
 * Forwards create, query, update and delete calls for the f_ table to a disk_Function_DAL instance
 * and maps returned rows into disk_Function_Model objects. The Guid and int columns are set only
 * when their text is non-empty; f_name is always copied, so a DB null becomes an empty string.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace WebDisk_BLL
{
	public class disk_Function_BLL
	{
		private readonly WebDisk_DAL.disk_Function_DAL service = new WebDisk_DAL.disk_Function_DAL();

        public bool Add(WebDisk_Model.disk_Function_Model model)
        {
            return service.Add(model);
        }
        public DataTable PageingQuery(int pageindex, int pagesize, disk_DBUtility.MyQuery query, out int count)
        {
            return service.PageingQuery(pageindex, pagesize, query, out count);
        }
        public DataTable Query(disk_DBUtility.MyQuery query)
        {
            return service.QueryData(query);
        }
        public bool Update(WebDisk_Model.disk_Function_Model model)
        {
            return service.Update(model);
        }
        public bool DeleteItem(Guid key)
        {
            // The single-argument overload gives the DAL a null transaction.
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
        public WebDisk_Model.disk_Function_Model GetModel(Guid key)
        {
            // A null row from GetDataItem comes back to the caller as null.
            return this.DataRowToModel(service.GetDataItem(key));
        }
		
		/// <summary>
		/// 将数据行转换成模型
		/// </summary>
       public WebDisk_Model.disk_Function_Model DataRowToModel(DataRow row)
       {
			WebDisk_Model.disk_Function_Model model=new WebDisk_Model.disk_Function_Model();
			if (row != null)
			{
				
				if(row["f_id"].ToString()!="")
				{
					model.f_id= new Guid(row["f_id"].ToString());
				}

				// No empty check: a null name column becomes "" on the model.
				model.f_name= row["f_name"].ToString();

				if(row["f_sort"].ToString()!="")
				{
					// A non-numeric or out-of-range f_sort makes int.Parse throw.
					model.f_sort=int.Parse(row["f_sort"].ToString());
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
		public List<WebDisk_Model.disk_Function_Model> DataTableToList(DataTable dt)
		{
			List<WebDisk_Model.disk_Function_Model> modelList = new List<WebDisk_Model.disk_Function_Model>();
			// Zero rows give an empty list; a null table throws here.
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				WebDisk_Model.disk_Function_Model model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new WebDisk_Model.disk_Function_Model();

					if(dt.Rows[n]["f_id"].ToString()!="")
					{
						model.f_id= new Guid(dt.Rows[n]["f_id"].ToString());
					}
					model.f_name= dt.Rows[n]["f_name"].ToString();
					if(dt.Rows[n]["f_sort"].ToString()!="")
					{
						model.f_sort=int.Parse(dt.Rows[n]["f_sort"].ToString());
					}

					modelList.Add(model);
				}
			}
			return modelList;
		}

        public bool isExist(string name, System.Data.SqlClient.SqlParameter param, string p_name)
        {
            // The column name, parameter and value are passed through unchanged; the DAL alone
            // decides how the lookup is made.
            return service.isExist(name, param, p_name);
        }
	}
}
