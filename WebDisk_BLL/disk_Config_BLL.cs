/*
 * Passes configuration records between callers and disk_Config_DAL, keyed by an int c_id. Nearly
 * every method forwards its arguments unchanged, and the single-argument Add, Update and
 * DeleteItem forward a null transaction. DataRowToModel and DataTableToList turn DAL rows into
 * disk_Config_Model objects with the same three-column mapping.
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
    public class disk_Config_BLL
    {
        /// <summary>
        /// Each BLL object owns one DAL instance that all its methods call.
        /// </summary>
        private readonly disk_Config_DAL service = new disk_Config_DAL();


        #region  ExtensionMethod

        public bool Add(disk_Config_Model model, SqlTransaction tran)
        {
            return service.Add(model, tran);
        }

        public bool Add(disk_Config_Model model)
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

        public bool Update(disk_Config_Model model)
        {
            return service.Update(model, null);
        }

        public bool Update(disk_Config_Model model, SqlTransaction tran)
        {
            return service.Update(model, tran);
        }

        public bool DeleteItem(int key)
        {
            return service.DeleteItem(key, null);
        }

        public bool DeleteItem(int key, SqlTransaction tran)
        {
            return service.DeleteItem(key, tran);
        }

        /// <summary>
        /// Takes keys as strings and hands them straight to the DAL; the int returned comes from
        /// the DAL unchanged.
        /// </summary>
        public int DeleteList(string[] keys)
        {
            return service.DeleteList(keys);
        }

        #endregion
        public disk_Config_Model GetModel(int key)
        {
            // Yields null when the DAL returns no row for key.
            return DataRowToModel(service.GetDataItem(key));
        }
        /// <summary>
        /// 转换DataRowModel
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public disk_Config_Model DataRowToModel(DataRow row)
        {
            disk_Config_Model model = new disk_Config_Model();
            if (row != null)
            {
                // An empty c_id, which is what a DBNull prints as, leaves the model default; any
                // other non-numeric text makes int.Parse throw.
                if (row["c_id"].ToString() != "")
                {
                    model.c_id = int.Parse(row["c_id"].ToString());
                }
                // The two text columns are copied without checks, so DBNull becomes an empty
                // string.
                model.c_value = row["c_value"].ToString();
                model.c_note = row["c_note"].ToString();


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
        public List<disk_Config_Model> DataTableToList(System.Data.DataTable dt)
        {
            List<disk_Config_Model> modelList = new List<disk_Config_Model>();
            // An empty table gives an empty list; the per-row mapping repeats DataRowToModel and
            // must change with it.
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                disk_Config_Model model;
                for (int i = 0; i < rowsCount; i++)
                {
                    model = new disk_Config_Model();
                    // Same empty check as DataRowToModel: a DBNull c_id leaves the default instead
                    // of reaching int.Parse.
                    if (dt.Rows[i]["c_id"].ToString() != "")
                    {
                        model.c_id = int.Parse(dt.Rows[i]["c_id"].ToString());
                    }
                    model.c_value = dt.Rows[i]["c_value"].ToString();
                    model.c_note = dt.Rows[i]["c_note"].ToString();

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
