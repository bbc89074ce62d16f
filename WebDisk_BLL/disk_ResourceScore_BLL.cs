/*
 * Wraps a disk_ResourceScore_DAL instance for the rs_ table: add, update and delete each come as a
 * pair of overloads, one taking a caller's SqlTransaction and one passing null. Reads either
 * return the DAL's DataTable, DataRow or count as they are, or map rows to
 * disk_ResourceScore_Model through DataRowToModel and DataTableToList. These two skip any column
 * whose text is empty. GetResourceFileScore and isExistScore hand their GUIDs straight to the DAL
 * and return its decimal or Guid without change.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace WebDisk_BLL
{
	public class disk_ResourceScore_BLL
	{
		private readonly WebDisk_DAL.disk_ResourceScore_DAL service = new WebDisk_DAL.disk_ResourceScore_DAL();

        public bool Add(WebDisk_Model.disk_ResourceScore_Model model, System.Data.SqlClient.SqlTransaction tran)
        {
            return service.Add(model, tran);
        }
        public bool Add(WebDisk_Model.disk_ResourceScore_Model model)
        {
            // Same as the transactional overload with a null transaction, so the DAL is given no
            // caller transaction.
            return service.Add(model, null);
        }
        public DataTable PageingQuery(int pageindex, int pagesize, disk_DBUtility.MyQuery query, out int count)
        {
            return service.PageingQuery(pageindex, pagesize, query, out count);
        }
        public DataTable Query(disk_DBUtility.MyQuery query)
        {
            return service.QueryData(query);
        }
        public bool Update(WebDisk_Model.disk_ResourceScore_Model model)
        {
            // Update without a transaction forwards null as the second argument.
            return service.Update(model,null);
        }
        public bool Update(WebDisk_Model.disk_ResourceScore_Model model, System.Data.SqlClient.SqlTransaction tran)
        {
            return service.Update(model, tran);
        }
        public bool DeleteItem(Guid key)
        {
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
        public WebDisk_Model.disk_ResourceScore_Model GetModel(Guid key)
        {
            // Returns null when the DAL gives no row, because DataRowToModel maps a null row to
            // null.
            return this.DataRowToModel(service.GetDataItem(key));
        }
		
		/// <summary>
		/// 将数据行转换成模型
		/// </summary>
       public WebDisk_Model.disk_ResourceScore_Model DataRowToModel(DataRow row)
       {
			WebDisk_Model.disk_ResourceScore_Model model=new WebDisk_Model.disk_ResourceScore_Model();
			if (row != null)
			{
				
				if(row["rs_id"].ToString()!="")
				{
					model.rs_id= new Guid(row["rs_id"].ToString());
				}

				if(row["rs_index"].ToString()!="")
				{
					// rs_index and rs_score go through int.Parse, which throws on non-integer text
					// such as "3.5".
					model.rs_index=int.Parse(row["rs_index"].ToString());
				}

				if(row["rs_score"].ToString()!="")
				{
					model.rs_score=int.Parse(row["rs_score"].ToString());
				}

				if(row["rs_rfid"].ToString()!="")
				{
					model.rs_rfid= new Guid(row["rs_rfid"].ToString());
				}

				if(row["rs_urid"].ToString()!="")
				{
					model.rs_urid= new Guid(row["rs_urid"].ToString());
				}

				if(row["rs_date"].ToString()!="")
				{
					// DateTime.Parse reads the date text using the current culture.
					model.rs_date=DateTime.Parse(row["rs_date"].ToString());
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
		public List<WebDisk_Model.disk_ResourceScore_Model> DataTableToList(DataTable dt)
		{
			List<WebDisk_Model.disk_ResourceScore_Model> modelList = new List<WebDisk_Model.disk_ResourceScore_Model>();
			// A table with no rows yields an empty list, not null.
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				WebDisk_Model.disk_ResourceScore_Model model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new WebDisk_Model.disk_ResourceScore_Model();

					if(dt.Rows[n]["rs_id"].ToString()!="")
					{
						model.rs_id= new Guid(dt.Rows[n]["rs_id"].ToString());
					}
					if(dt.Rows[n]["rs_index"].ToString()!="")
					{
						model.rs_index=int.Parse(dt.Rows[n]["rs_index"].ToString());
					}
					if(dt.Rows[n]["rs_score"].ToString()!="")
					{
						model.rs_score=int.Parse(dt.Rows[n]["rs_score"].ToString());
					}
					if(dt.Rows[n]["rs_rfid"].ToString()!="")
					{
						model.rs_rfid= new Guid(dt.Rows[n]["rs_rfid"].ToString());
					}
					if(dt.Rows[n]["rs_urid"].ToString()!="")
					{
						model.rs_urid= new Guid(dt.Rows[n]["rs_urid"].ToString());
					}
					if(dt.Rows[n]["rs_date"].ToString()!="")
					{
						model.rs_date=DateTime.Parse(dt.Rows[n]["rs_date"].ToString());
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
        #region 获取基本查询
        public DataTable GetWhereDataTable(System.Data.SqlClient.SqlParameter sqlParameter, object value, disk_DBUtility.OperType operType)
        {
            // The parameter names the column, value is what it is compared with, and operType
            // picks the comparison; the result table is returned without mapping to models.
            return service.GetWhereDataTable(sqlParameter, value, operType);
        }
        public DataRow GetWhereDataRow(System.Data.SqlClient.SqlParameter sqlParameter, object value, disk_DBUtility.OperType operType)
        {
            // Returns the DAL's DataRow as is; pass it to DataRowToModel to get a model.
            return service.GetWhereDataRow(sqlParameter, value, operType);
        }
        public int GetWhereCount(System.Data.SqlClient.SqlParameter sqlParameter, object value, disk_DBUtility.OperType operType)
        {
            // The count comes from the DAL for the same parameter, value and comparison triple.
            return service.GetWhereCount(sqlParameter, value, operType);
        }
        #endregion
        /// <summary>
        /// 获取资源文件分数
        /// </summary>
        /// <param name="df_id"></param>
        /// <returns></returns>
        public decimal GetResourceFileScore(Guid df_id)
        {
            // Returns the DAL's decimal as is; no rounding or default is applied here.
            return service.GetResourceFileScore(df_id);
        }
        /// <summary>
        /// 如果文件已存在评分个人,则更新原来的评分
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="rfid"></param>
        /// <returns></returns>
        public Guid isExistScore(Guid userID, Guid rfid)
        {
            // The user ID is passed first and the resource ID second, in the DAL's argument order.
            return service.isExistScore(userID, rfid);
        }
	}
}
