/*
 * Forwards resource file operations to disk_ResourceFile_DAL, passing a null transaction from the
 * single-argument overloads, and turns the rows it reads into disk_ResourceFile_Model objects.
 * DataRowToModel and DataTableToList hold the same column mapping: four Guid columns, an int
 * index, a long size, a recommend flag, a creation date and several text columns. Empty values
 * leave the model's defaults. GetModel combines a DAL single-row read with DataRowToModel, so a
 * missing row reaches the caller as null.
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
    public class disk_ResourceFile_BLL
    {
        /// <summary>
        /// The DAL instance every method of this object calls.
        /// </summary>
        private readonly disk_ResourceFile_DAL service = new disk_ResourceFile_DAL();

        #region  ExtensionMethod

        public bool Add(disk_ResourceFile_Model model, SqlTransaction tran)
        {
            return service.Add(model, tran);
        }

        public bool Add(disk_ResourceFile_Model model)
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

        public bool Update(disk_ResourceFile_Model model)
        {
            return service.Update(model, null);
        }

        public bool Update(disk_ResourceFile_Model model, SqlTransaction tran)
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
        /// Keys go to the DAL as strings; the int returned is the DAL's own result.
        /// </summary>
        public int DeleteList(string[] keys)
        {
            return service.DeleteList(keys);
        }
        #endregion
        public disk_ResourceFile_Model GetModel(Guid key)
        {
            return DataRowToModel(service.GetDataItem(key));
        }
        /// <summary>
        /// 转换DataRowModel
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public disk_ResourceFile_Model DataRowToModel(DataRow row)
        {
            disk_ResourceFile_Model model = new disk_ResourceFile_Model();
            if (row != null)
            {
                // DBNull prints as an empty string, so these checks keep Guid.Empty rather than
                // making new Guid throw; any non-empty text that is not a GUID still throws
                // FormatException.
                if (row["df_id"].ToString() != "")
                {
                    model.df_id = new Guid(row["df_id"].ToString());
                }
                if (row["df_dcid"].ToString() != "")
                {
                    model.df_dcid = new Guid(row["df_dcid"].ToString());
                }
                if (row["df_urid"].ToString() != "")
                {
                    model.df_urid = new Guid(row["df_urid"].ToString());
                }
                if (row["df_term"].ToString() != "")
                {
                    model.df_term = new Guid(row["df_term"].ToString());
                }
                if (row["df_index"].ToString() != "")
                {
                    model.df_index = int.Parse(row["df_index"].ToString());
                }
                model.df_name = row["df_name"].ToString();
                if (row["df_size"].ToString() != "")
                {
                    // Parsed as long, so sizes above int.MaxValue, such as 3000000000, are kept
                    // intact.
                    model.df_size = long.Parse(row["df_size"].ToString());
                }
                // Text columns such as df_ext and df_path are copied without checks, so DBNull
                // becomes an empty string.
                model.df_ext = row["df_ext"].ToString();
                model.df_path = row["df_path"].ToString();
                if (row["df_Recommend"].ToString() != "")
                {
                    // Only "1" or any casing of "true" set df_Recommend; other non-empty text such
                    // as "0" clears it, and an empty value leaves the default.
                    if ((row["df_Recommend"].ToString() == "1") || (row["df_Recommend"].ToString().ToLower() == "true"))
                    {
                        model.df_Recommend = true;
                    }
                    else
                    {
                        model.df_Recommend = false;
                    }
                }
                if (row["df_cdate"].ToString() != "")
                {
                    // Parsed with the current culture, the same one the column's ToString used to
                    // produce the text.
                    model.df_cdate = DateTime.Parse(row["df_cdate"].ToString());
                }
                model.df_code = row["df_code"].ToString();
                model.df_note = row["df_note"].ToString();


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
        public List<disk_ResourceFile_Model> DataTableToList(System.Data.DataTable dt)
        {
            List<disk_ResourceFile_Model> modelList = new List<disk_ResourceFile_Model>();
            // An empty table returns an empty list, never null.
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                disk_ResourceFile_Model model;
                for (int i = 0; i < rowsCount; i++)
                {
                    // Same mapping as DataRowToModel, column for column; a change to either needs
                    // the same change in the other.
                    model = new disk_ResourceFile_Model();
                    if (dt.Rows[i]["df_id"].ToString() != "")
                    {
                        model.df_id = new Guid(dt.Rows[i]["df_id"].ToString());
                    }
                    if (dt.Rows[i]["df_dcid"].ToString() != "")
                    {
                        model.df_dcid = new Guid(dt.Rows[i]["df_dcid"].ToString());
                    }
                    if (dt.Rows[i]["df_urid"].ToString() != "")
                    {
                        model.df_urid = new Guid(dt.Rows[i]["df_urid"].ToString());
                    }
                    if (dt.Rows[i]["df_term"].ToString() != "")
                    {
                        model.df_term = new Guid(dt.Rows[i]["df_term"].ToString());
                    }
                    if (dt.Rows[i]["df_index"].ToString() != "")
                    {
                        model.df_index = int.Parse(dt.Rows[i]["df_index"].ToString());
                    }
                    model.df_name = dt.Rows[i]["df_name"].ToString();
                    if (dt.Rows[i]["df_size"].ToString() != "")
                    {
                        // long, as in DataRowToModel, so large sizes do not overflow.
                        model.df_size = long.Parse(dt.Rows[i]["df_size"].ToString());
                    }
                    model.df_ext = dt.Rows[i]["df_ext"].ToString();
                    model.df_path = dt.Rows[i]["df_path"].ToString();
                    if (dt.Rows[i]["df_Recommend"].ToString() != "")
                    {
                        if ((dt.Rows[i]["df_Recommend"].ToString() == "1") || (dt.Rows[i]["df_Recommend"].ToString().ToLower() == "true"))
                        {
                            model.df_Recommend = true;
                        }
                        else
                        {
                            model.df_Recommend = false;
                        }
                    }
                    if (dt.Rows[i]["df_cdate"].ToString() != "")
                    {
                        model.df_cdate = DateTime.Parse(dt.Rows[i]["df_cdate"].ToString());
                    }
                    // df_code and df_note are taken as text with no empty check, so DBNull gives
                    // an empty string here too.
                    model.df_code = dt.Rows[i]["df_code"].ToString();
                    model.df_note = dt.Rows[i]["df_note"].ToString();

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
