/*
 * Wraps disk_ResourceComment_DAL for comment records: every add, update, delete and query call is
 * forwarded, with the single-argument overloads supplying a null transaction. The rest converts
 * DAL rows into disk_ResourceComment_Model objects. rc_id, rc_dfid and rc_urid become Guids,
 * rc_index an int and rc_cdate a DateTime, and empty values leave the model's defaults.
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
    public class disk_ResourceComment_BLL
    {
        /// <summary>
        /// One DAL instance per BLL object, used by every method.
        /// </summary>
        private readonly disk_ResourceComment_DAL service = new disk_ResourceComment_DAL();


        #region  ExtensionMethod

        public bool Add(disk_ResourceComment_Model model, SqlTransaction tran)
        {
            return service.Add(model, tran);
        }

        public bool Add(disk_ResourceComment_Model model)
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

        public bool Update(disk_ResourceComment_Model model)
        {
            return service.Update(model, null);
        }

        public bool Update(disk_ResourceComment_Model model, SqlTransaction tran)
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
        /// Keys go to the DAL as strings; the returned int is passed back unchanged.
        /// </summary>
        public int DeleteList(string[] keys)
        {
            return service.DeleteList(keys);
        }

        #endregion
        public disk_ResourceComment_Model GetModel(Guid key)
        {
            // Gives null when the DAL has no row for key.
            return DataRowToModel(service.GetDataItem(key));
        }
        /// <summary>
        /// 转换DataRowModel
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public disk_ResourceComment_Model DataRowToModel(DataRow row)
        {
            disk_ResourceComment_Model model = new disk_ResourceComment_Model();
            if (row != null)
            {
                // DBNull prints as an empty string, so each check leaves the default in place
                // instead of letting new Guid or int.Parse throw; non-empty text that is not a
                // valid Guid or number still throws.
                if (row["rc_id"].ToString() != "")
                {
                    model.rc_id = new Guid(row["rc_id"].ToString());
                }
                if (row["rc_index"].ToString() != "")
                {
                    model.rc_index = int.Parse(row["rc_index"].ToString());
                }
                // Comment text is copied unchecked, so DBNull becomes an empty string.
                model.rc_comment = row["rc_comment"].ToString();
                if (row["rc_dfid"].ToString() != "")
                {
                    model.rc_dfid = new Guid(row["rc_dfid"].ToString());
                }
                if (row["rc_urid"].ToString() != "")
                {
                    model.rc_urid = new Guid(row["rc_urid"].ToString());
                }
                if (row["rc_cdate"].ToString() != "")
                {
                    // Uses the current culture, matching the column's ToString.
                    model.rc_cdate = DateTime.Parse(row["rc_cdate"].ToString());
                }

                return model;
            }
            // A null row gives null, not an empty model.
            return null;
        }


        /// <summary>
        /// 转换DataList
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public List<disk_ResourceComment_Model> DataTableToList(System.Data.DataTable dt)
        {
            List<disk_ResourceComment_Model> modelList = new List<disk_ResourceComment_Model>();
            // An empty table returns an empty list; the loop repeats the DataRowToModel mapping,
            // so both must change together.
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                disk_ResourceComment_Model model;
                for (int i = 0; i < rowsCount; i++)
                {
                    model = new disk_ResourceComment_Model();
                    if (dt.Rows[i]["rc_id"].ToString() != "")
                    {
                        model.rc_id = new Guid(dt.Rows[i]["rc_id"].ToString());
                    }
                    if (dt.Rows[i]["rc_index"].ToString() != "")
                    {
                        model.rc_index = int.Parse(dt.Rows[i]["rc_index"].ToString());
                    }
                    model.rc_comment = dt.Rows[i]["rc_comment"].ToString();
                    if (dt.Rows[i]["rc_dfid"].ToString() != "")
                    {
                        // Parsed only when non-empty, as in DataRowToModel, so a missing link
                        // leaves Guid.Empty.
                        model.rc_dfid = new Guid(dt.Rows[i]["rc_dfid"].ToString());
                    }
                    if (dt.Rows[i]["rc_urid"].ToString() != "")
                    {
                        model.rc_urid = new Guid(dt.Rows[i]["rc_urid"].ToString());
                    }
                    if (dt.Rows[i]["rc_cdate"].ToString() != "")
                    {
                        model.rc_cdate = DateTime.Parse(dt.Rows[i]["rc_cdate"].ToString());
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
