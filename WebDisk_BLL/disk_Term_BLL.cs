/*
 * Wraps a disk_Term_DAL instance for the t_ table and maps rows to disk_Term_Model, turning the
 * t_current column into a bool. setCurrentTerm is the one method with its own flow: it opens a
 * connection and runs ClearCurrentTerm and then Update in one transaction. The two steps commit
 * together or not at all. getCurrentTerm and Fill read through the DAL, with getCurrentTerm
 * mapping its row the same way GetModel does.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace WebDisk_BLL
{
	public class disk_Term_BLL
	{
		private readonly WebDisk_DAL.disk_Term_DAL service = new WebDisk_DAL.disk_Term_DAL();

        public bool Add(WebDisk_Model.disk_Term_Model model, System.Data.SqlClient.SqlTransaction tran)
        {
            return service.Add(model, tran);
        }
        public bool Add(WebDisk_Model.disk_Term_Model model)
        {
            // Passes null for the transaction, so the add is not enlisted in any caller
            // transaction.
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
        public bool Update(WebDisk_Model.disk_Term_Model model)
        {
            // The single-argument Update sends a null transaction; setCurrentTerm uses the other
            // overload so its update joins the open transaction.
            return service.Update(model,null);
        }
        public bool Update(WebDisk_Model.disk_Term_Model model, System.Data.SqlClient.SqlTransaction tran)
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
        public WebDisk_Model.disk_Term_Model GetModel(Guid key)
        {
            // A null row from the DAL comes back as null.
            return this.DataRowToModel(service.GetDataItem(key));
        }
		
		/// <summary>
		/// 将数据行转换成模型
		/// </summary>
       public WebDisk_Model.disk_Term_Model DataRowToModel(DataRow row)
       {
			WebDisk_Model.disk_Term_Model model=new WebDisk_Model.disk_Term_Model();
			if (row != null)
			{
				
				if(row["t_id"].ToString()!="")
				{
					model.t_id= new Guid(row["t_id"].ToString());
				}

				model.t_name= row["t_name"].ToString();

				if(row["t_index"].ToString()!="")
				{
					model.t_index=int.Parse(row["t_index"].ToString());
				}

				if(row["t_current"].ToString()!="")
				{
					// Only "1" or any casing of "true" sets true; any other non-empty text, such
					// as "0" or "False", sets false, and empty text leaves the default.
					if((row["t_current"].ToString()=="1")||(row["t_current"].ToString().ToLower()=="true"))
					{
						model.t_current= true;
					}
					else
					{
						model.t_current= false;
					}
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
		public List<WebDisk_Model.disk_Term_Model> DataTableToList(DataTable dt)
		{
			List<WebDisk_Model.disk_Term_Model> modelList = new List<WebDisk_Model.disk_Term_Model>();
			// A table with zero rows returns an empty list, not null.
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				WebDisk_Model.disk_Term_Model model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new WebDisk_Model.disk_Term_Model();

					if(dt.Rows[n]["t_id"].ToString()!="")
					{
						model.t_id= new Guid(dt.Rows[n]["t_id"].ToString());
					}
					model.t_name= dt.Rows[n]["t_name"].ToString();
					if(dt.Rows[n]["t_index"].ToString()!="")
					{
						model.t_index=int.Parse(dt.Rows[n]["t_index"].ToString());
					}
					if(dt.Rows[n]["t_current"].ToString()!="")
					{
						if((dt.Rows[n]["t_current"].ToString()=="1")||(dt.Rows[n]["t_current"].ToString().ToLower()=="true"))
						{
							model.t_current= true;
						}
						else
						{
							model.t_current= false;
						}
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
            return service.GetWhereDataTable(sqlParameter, value, operType);
        }
        public DataRow GetWhereDataRow(System.Data.SqlClient.SqlParameter sqlParameter, object value, disk_DBUtility.OperType operType)
        {
            return service.GetWhereDataRow(sqlParameter, value, operType);
        }
        public int GetWhereCount(System.Data.SqlClient.SqlParameter sqlParameter, object value, disk_DBUtility.OperType operType)
        {
            return service.GetWhereCount(sqlParameter, value, operType);
        }
        #endregion
        /// <summary>
        /// 设置当前学期
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool setCurrentTerm(WebDisk_Model.disk_Term_Model model)
        {
            // The connection comes from WebConnection.ConnectionString and is disposed by the
            // using block, so an uncommitted transaction does not survive the call.
            using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(disk_DBUtility.WebConnection.ConnectionString))
            {
                conn.Open();
                System.Data.SqlClient.SqlTransaction tran = conn.BeginTransaction();
                // Clearing runs first so that the update below is the only change that can leave a
                // term marked current once the transaction commits.
                service.ClearCurrentTerm(tran);
                bool isOk = Update(model,tran);
                // A false result from Update undoes the clear as well, so the previous current
                // term stays current.
                if (!isOk)
                {
                    tran.Rollback();
                    return false;
                }
                // The commit is reached only when both steps succeed; an exception from either
                // step skips it and leaves the transaction uncommitted when the connection is
                // disposed.
                tran.Commit();
                return true;
            }
        }
        /// <summary>
        /// 获取当前学期
        /// </summary>
        /// <returns></returns>
        public WebDisk_Model.disk_Term_Model getCurrentTerm()
        {
           // A null row from getCurrentTerm comes back as a null model.
           return DataRowToModel(service.getCurrentTerm());
        }
        /// <summary>
        /// 填充所有学期
        /// </summary>
        public DataTable Fill()
        {
            // Returns the DAL's table unchanged.
            return service.Fill();
        }
	}
}
