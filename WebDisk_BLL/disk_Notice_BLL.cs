/*
 * Connects notice handling to disk_Notice_DAL. Add, update, delete, paging and condition queries
 * all forward to the DAL, with the single-argument overloads passing a null transaction. UpdateTop
 * and UpdateOpen each change one flag and take no transaction at all. Rows come back as DataRow or
 * DataTable and are turned into disk_Notice_Model objects by DataRowToModel or DataTableToList.
 * Both apply the same column rules: empty values leave model defaults, and the two flags accept
 * "1" or "true".
 */
using System;
using System.Data;
using System.Collections.Generic;
using WebDisk_Model;
using WebDisk_DAL;
using disk_DBUtility;
using System.Data.SqlClient;

namespace WebDisk_BLL
{
    public class disk_Notice_BLL
    {
        /// <summary>
        /// Single DAL instance shared by all methods of one BLL object.
        /// </summary>
        private readonly disk_Notice_DAL service = new disk_Notice_DAL();


        #region  ExtensionMethod

        public bool Add(disk_Notice_Model model, SqlTransaction tran)
        {
            return service.Add(model, tran);
        }

        public bool Add(disk_Notice_Model model)
        {
            return service.Add(model, null);
        }

        public System.Data.DataTable PageingQuery(int pageindex, int pagesize, MyQuery query, out int count)
        {
            return service.PageingQuery(pageindex, pagesize, query, out count);
        }

        public System.Data.DataTable Query(MyQuery query)
        {
            return service.QueryData(query);
        }

        public bool Update(disk_Notice_Model model)
        {
            return service.Update(model, null);
        }

        public bool Update(disk_Notice_Model model, SqlTransaction tran)
        {
            return service.Update(model, tran);
        }

        public bool DeleteItem(Guid key)
        {
            return service.DeleteItem(key, null);
        }

        public bool DeleteItem(Guid key, SqlTransaction tran)
        {
            return service.DeleteItem(key, tran);
        }

        /// <summary>
        /// String keys go to the DAL unchanged; the count returned is whatever the DAL reports.
        /// </summary>
        public int DeleteList(string[] keys)
        {
            return service.DeleteList(keys);
        }

        /// <summary>
        /// 只修改置顶标记 n_top
        /// </summary>
        public bool UpdateTop(disk_Notice_Model model)
        {
            // Forwards the model as is; unlike Update, there is no overload taking a
            // SqlTransaction.
            return service.UpdateTop(model);
        }

        /// <summary>
        /// 只修改公开标记 n_open
        /// </summary>
        public bool UpdateOpen(disk_Notice_Model model)
        {
            return service.UpdateOpen(model);
        }

        #endregion
        public disk_Notice_Model GetModel(Guid key)
        {
            // Null when the DAL finds no row for key, since a null row maps to null.
            return DataRowToModel(service.GetDataItem(key));
        }
        /// <summary>
        /// 转换DataRowModel
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public disk_Notice_Model DataRowToModel(DataRow row)
        {
            disk_Notice_Model model = new disk_Notice_Model();
            if (row != null)
            {
                // DBNull prints as an empty string, so this check keeps Guid.Empty instead of
                // making new Guid throw.
                if (row["n_id"].ToString() != "")
                {
                    model.n_id = new Guid(row["n_id"].ToString());
                }
                // Title and message are copied without a check; DBNull becomes an empty string.
                model.n_title = row["n_title"].ToString();
                model.n_message = row["n_message"].ToString();
                if (row["n_index"].ToString() != "")
                {
                    model.n_index = int.Parse(row["n_index"].ToString());
                }
                if (row["n_top"].ToString() != "")
                {
                    // n_top is true for "1" or "true" in any casing; any other non-empty text,
                    // such as "0", gives false, and an empty value leaves the model default.
                    if ((row["n_top"].ToString() == "1") || (row["n_top"].ToString().ToLower() == "true"))
                    {
                        model.n_top = true;
                    }
                    else
                    {
                        model.n_top = false;
                    }
                }
                if (row["n_open"].ToString() != "")
                {
                    // Same rule as n_top: "True" or "1" sets n_open, while "False" or "0" clears
                    // it.
                    if ((row["n_open"].ToString() == "1") || (row["n_open"].ToString().ToLower() == "true"))
                    {
                        model.n_open = true;
                    }
                    else
                    {
                        model.n_open = false;
                    }
                }
                if (row["n_cdate"].ToString() != "")
                {
                    // Parsed with the current culture, the same culture the column's ToString
                    // used.
                    model.n_cdate = DateTime.Parse(row["n_cdate"].ToString());
                }

                return model;
            }
            // A null row gives null rather than an empty model.
            return null;
        }


        /// <summary>
        /// 转换DataList
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public List<disk_Notice_Model> DataTableToList(System.Data.DataTable dt)
        {
            List<disk_Notice_Model> modelList = new List<disk_Notice_Model>();
            // An empty table returns an empty list; the per-row mapping below copies
            // DataRowToModel and must be kept in step with it.
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                disk_Notice_Model model;
                for (int i = 0; i < rowsCount; i++)
                {
                    model = new disk_Notice_Model();
                    if (dt.Rows[i]["n_id"].ToString() != "")
                    {
                        model.n_id = new Guid(dt.Rows[i]["n_id"].ToString());
                    }
                    model.n_title = dt.Rows[i]["n_title"].ToString();
                    model.n_message = dt.Rows[i]["n_message"].ToString();
                    if (dt.Rows[i]["n_index"].ToString() != "")
                    {
                        // int.Parse runs only on non-empty text, so a DBNull index keeps the
                        // default while non-numeric text still throws.
                        model.n_index = int.Parse(dt.Rows[i]["n_index"].ToString());
                    }
                    if (dt.Rows[i]["n_top"].ToString() != "")
                    {
                        if ((dt.Rows[i]["n_top"].ToString() == "1") || (dt.Rows[i]["n_top"].ToString().ToLower() == "true"))
                        {
                            model.n_top = true;
                        }
                        else
                        {
                            model.n_top = false;
                        }
                    }
                    if (dt.Rows[i]["n_open"].ToString() != "")
                    {
                        if ((dt.Rows[i]["n_open"].ToString() == "1") || (dt.Rows[i]["n_open"].ToString().ToLower() == "true"))
                        {
                            model.n_open = true;
                        }
                        else
                        {
                            model.n_open = false;
                        }
                    }
                    if (dt.Rows[i]["n_cdate"].ToString() != "")
                    {
                        model.n_cdate = DateTime.Parse(dt.Rows[i]["n_cdate"].ToString());
                    }

                    modelList.Add(model);
                }
            }
            return modelList;
        }

        public bool isExist(string name, SqlParameter param, string p_name)

        {
            return service.isExist(name, param, p_name);
        }
        public DataTable GetWhereDataTable(SqlParameter sqlParameter, object value, OperType operType)
        {
            return service.GetWhereDataTable(sqlParameter, value, operType);
        }

        public DataRow GetWhereDataRow(SqlParameter sqlParameter, object value, OperType operType)
        {
            return service.GetWhereDataRow(sqlParameter, value, operType);
        }

        public int GetWhereCount(SqlParameter sqlParameter, object value, OperType operType)
        {
            return service.GetWhereCount(sqlParameter, value, operType);
        }
    }
}
