/*
 * Forwards create, query, update and delete calls for the fa_ table to a disk_FunAuthority_DAL
 * instance and maps its rows into disk_FunAuthority_Model objects. Guid and int columns are set
 * only when their text is non-empty, while fa_name is always copied as text. GetAll returns the
 * DAL's table unchanged; disk_user_BLL uses it to build the authority list for admin users.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace WebDisk_BLL
{
    public class disk_FunAuthority_BLL
	{
		private readonly WebDisk_DAL.disk_FunAuthority_DAL service = new WebDisk_DAL.disk_FunAuthority_DAL();

        public bool Add(WebDisk_Model.disk_FunAuthority_Model model)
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
        public bool Update(WebDisk_Model.disk_FunAuthority_Model model)
        {
            return service.Update(model);
        }
        public bool DeleteItem(Guid key)
        {
            // Passes a null transaction, unlike the two-argument overload that carries the
            // caller's.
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
        public WebDisk_Model.disk_FunAuthority_Model GetModel(Guid key)
        {
            return this.DataRowToModel(service.GetDataItem(key));
        }
		
		/// <summary>
		/// 将数据行转换成模型
		/// </summary>
       public WebDisk_Model.disk_FunAuthority_Model DataRowToModel(DataRow row)
       {
			WebDisk_Model.disk_FunAuthority_Model model=new WebDisk_Model.disk_FunAuthority_Model();
			if (row != null)
			{
				
				if(row["fa_id"].ToString()!="")
				{
					model.fa_id= new Guid(row["fa_id"].ToString());
				}

				if(row["fa_fid"].ToString()!="")
				{
					model.fa_fid= new Guid(row["fa_fid"].ToString());
				}

				// fa_name has no empty check: a DB null becomes an empty string rather than
				// leaving the property at its default.
				model.fa_name= row["fa_name"].ToString();

				if(row["fa_sort"].ToString()!="")
				{
					// int.Parse throws on text that is not an integer or lies outside the Int32
					// range.
					model.fa_sort=int.Parse(row["fa_sort"].ToString());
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
		public List<WebDisk_Model.disk_FunAuthority_Model> DataTableToList(DataTable dt)
		{
			List<WebDisk_Model.disk_FunAuthority_Model> modelList = new List<WebDisk_Model.disk_FunAuthority_Model>();
			// With zero rows the list comes back empty, never null.
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				WebDisk_Model.disk_FunAuthority_Model model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new WebDisk_Model.disk_FunAuthority_Model();

					if(dt.Rows[n]["fa_id"].ToString()!="")
					{
						model.fa_id= new Guid(dt.Rows[n]["fa_id"].ToString());
					}
					if(dt.Rows[n]["fa_fid"].ToString()!="")
					{
						model.fa_fid= new Guid(dt.Rows[n]["fa_fid"].ToString());
					}
					model.fa_name= dt.Rows[n]["fa_name"].ToString();
					if(dt.Rows[n]["fa_sort"].ToString()!="")
					{
						model.fa_sort=int.Parse(dt.Rows[n]["fa_sort"].ToString());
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
        /// <summary>
        /// 获取所有
        /// </summary>
        /// <returns></returns>
        public DataTable GetAll()
        {
            // disk_user_BLL.GetUserAuthorityList reads a keyid column from each row of this table
            // for admin users, so the DAL result must include that column.
            return service.GetAll();
        }
	}
}
