/*
 * Applies catalog rules on top of disk_Catalog_DAL, to which most members simply forward their
 * arguments; the single-argument Add and Update overloads forward a null transaction. Deletion is
 * guarded: a catalog is removed only if it has no child catalogs and no resources. The outcome is
 * written into a caller-supplied Jayrock JsonObject as a "state" of 1 or -1 plus a "data" message.
 * Rows read by the DAL become disk_Catalog_Model objects through DataRowToModel and
 * DataTableToList, which share one column mapping. IsUnder walks the parent chain with one
 * GetModel lookup per level.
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
    public class disk_Catalog_BLL
    {
        /// <summary>
        /// The one DAL instance every method of this object goes through; it is created with the
        /// BLL object and never replaced.
        /// </summary>
        private readonly disk_Catalog_DAL service = new disk_Catalog_DAL();

        #region  ExtensionMethod

        public bool Add(disk_Catalog_Model model, SqlTransaction tran)
        {
            return service.Add(model, tran);
        }

        /// <summary>
        /// Same as the transactional overload with tran set to null; use the other overload to take
        /// part in a caller's SqlTransaction.
        /// </summary>
        public bool Add(disk_Catalog_Model model)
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

        public bool Update(disk_Catalog_Model model, SqlTransaction tran)
        {
            return service.Update(model, tran);
        }

        public bool Update(disk_Catalog_Model model)
        {
            return service.Update(model, null);
        }

        /// <summary>
        /// 只修改显示状态 dc_show
        /// </summary>
        public bool UpdateShow(disk_Catalog_Model model)
        {
            // Has no transactional overload and always hands the DAL a null transaction.
            return service.UpdateShow(model, null);
        }

        #endregion

        /// <summary>
        /// 删除合法的目录
        /// </summary>
        /// <param name="key"></param>
        /// <param name="json"></param>
        /// <returns></returns>
        public bool DeleteCatalog(Guid key, Jayrock.Json.JsonObject json)
        {
            //分情况 1：如果分类存在子分类则无法删除 2.如果分类下存在资料则无法删除 3
            if (IsExistChild(key))
            {
                // The child check runs before the resource check, so a catalog with both children
                // and resources reports only the child message; GetModel is read here just to put
                // dc_name into that message.
                disk_Catalog_Model model = GetModel(key);
                // Every outcome of this method adds exactly one state and one data entry to json:
                // state -1 for a refusal or failure and 1 for success.
                json.Accumulate("state", -1);
                json.Accumulate("data", String.Format("目录[{0}]包含子目录无法删除 请先删除所有子目录！", model.dc_name));
                return false;
            }
            else
            {
                if (isExistResource(key))
                {
                    disk_Catalog_Model model = GetModel(key);
                    json.Accumulate("state", -1);
                    json.Accumulate("data", String.Format("目录[{0}]存在资源无法删除 请先删除所有资源！", model.dc_name));
                    return false;
                }
                else
                {
                    // Reached only when both checks pass; the delete runs with a null transaction,
                    // apart from the two checks before it.
                    bool isok = DeleteItem(key, null);
                    if (isok)
                    {
                        json.Accumulate("state", 1);
                        json.Accumulate("data", "已删除该目录！");

                        return true;
                    }
                    else
                    {
                        json.Accumulate("state", -1);
                        json.Accumulate("data", "错误！删除目录失败！");

                        return false;
                    }
                }

            }
        }

        /// <summary>
        /// 删除合法的目录
        /// </summary>
        public int DeleteCatalogList(string[] keys, Jayrock.Json.JsonObject json)
        {
            //分情况 1：如果分类存在子分类则无法删除 2.如果分类下存在资料则无法删除 3
            bool isok = false;
            string msg = string.Empty;
            // Counts catalogs actually deleted, and is the return value on both the success and
            // the early-stop paths.
            int count = 0;
            // Keys are handled in order, and the loop stops at the first key that is refused or
            // fails, leaving earlier deletions in place. For keys [A, B, C] where B has a child
            // catalog, A is deleted and count becomes 1. json then gets state -1 with B's message,
            // and 1 is returned without touching C.
            foreach (var key in keys)
            {
                // new Guid throws FormatException for a string that is not a GUID; catalogs
                // deleted for earlier keys stay deleted.
                Guid g_key = new Guid(key);
                if (IsExistChild(g_key))//如果存在子目录
                {
                    disk_Catalog_Model model = GetModel(g_key);
                    json.Accumulate("state", -1);
                    json.Accumulate("data", String.Format("目录[{0}]包含子目录无法删除 请先删除所有子目录！", model.dc_name));
                    return count;
                }
                else
                {
                    if (isExistResource(g_key))//如果存在资源
                    {
                        disk_Catalog_Model model = GetModel(g_key);
                        json.Accumulate("state", -1);
                        json.Accumulate("data", String.Format("目录[{0}]存在资源无法删除 请先删除所有资源！", model.dc_name));
                        return count;
                    }
                    else
                    {
                        isok = DeleteItem(g_key, null);
                        if (!isok)
                        {
                            disk_Catalog_Model model = GetModel(g_key);
                            json.Accumulate("state", -1);
                            // Falls back to the raw key string when the row can no longer be read.
                            json.Accumulate("data", String.Format("错误！删除目录[{0}]失败！", model != null ? model.dc_name : key));
                            return count;
                        }
                        count++;
                    }
                }
            }
            // isok is true here only when the loop ran to the end with a successful delete; for an
            // empty keys array it stays false, so json gets no entries and 0 is returned.
            if (isok)
            {
                json.Accumulate("state", 1);
                json.Accumulate("data", String.Format("已删除{0}个目录！", count));
            }
            return count;
        }

        public bool DeleteItem(Guid key, SqlTransaction tran)
        {
            return service.DeleteItem(key, tran);
        }

        public disk_Catalog_Model GetModel(Guid key)
        {
            // Returns null when the DAL gives back no row, because DataRowToModel maps a null row
            // to null.
            return DataRowToModel(service.GetDataItem(key));
        }

        /// <summary>
        /// 转换DataRowModel
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public disk_Catalog_Model DataRowToModel(DataRow row)
        {
            disk_Catalog_Model model = new disk_Catalog_Model();
            if (row != null)
            {
                // A DBNull column prints as an empty string, so each empty check leaves that field
                // at the model's default instead of failing to parse.
                if (row["dc_id"].ToString() != "")
                {
                    model.dc_id = new Guid(row["dc_id"].ToString());
                }
                if (row["dc_parent"].ToString() != "")
                {
                    model.dc_parent = new Guid(row["dc_parent"].ToString());
                }
                if (row["dc_index"].ToString() != "")
                {
                    model.dc_index = int.Parse(row["dc_index"].ToString());
                }
                // Copied without a check; a DBNull name becomes an empty string.
                model.dc_name = row["dc_name"].ToString();
                if (row["dc_sort"].ToString() != "")
                {
                    model.dc_sort = int.Parse(row["dc_sort"].ToString());
                }
                if (row["dc_show"].ToString() != "")
                {
                    // Only "1" or any casing of "true" count as shown; any other non-empty value,
                    // such as "0" or "False", sets dc_show to false.
                    if ((row["dc_show"].ToString() == "1") || (row["dc_show"].ToString().ToLower() == "true"))
                    {
                        model.dc_show = true;
                    }
                    else
                    {
                        model.dc_show = false;
                    }
                }
                if (row["dc_cdate"].ToString() != "")
                {
                    // DateTime.Parse and the column's ToString both use the current culture, so
                    // the text produced here parses back under that same culture.
                    model.dc_cdate = DateTime.Parse(row["dc_cdate"].ToString());
                }

                return model;
            }
            // A null row yields null, not an empty model.
            return null;
        }

        /// <summary>
        /// 转换DataList
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public List<disk_Catalog_Model> DataTableToList(System.Data.DataTable dt)
        {
            List<disk_Catalog_Model> modelList = new List<disk_Catalog_Model>();
            // An empty table gives an empty list, never null.
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                disk_Catalog_Model model;
                for (int i = 0; i < rowsCount; i++)
                {
                    // Repeats the DataRowToModel mapping column by column; a change to one mapping
                    // needs the same change in the other.
                    model = new disk_Catalog_Model();
                    if (dt.Rows[i]["dc_id"].ToString() != "")
                    {
                        model.dc_id = new Guid(dt.Rows[i]["dc_id"].ToString());
                    }
                    if (dt.Rows[i]["dc_parent"].ToString() != "")
                    {
                        model.dc_parent = new Guid(dt.Rows[i]["dc_parent"].ToString());
                    }
                    if (dt.Rows[i]["dc_index"].ToString() != "")
                    {
                        model.dc_index = int.Parse(dt.Rows[i]["dc_index"].ToString());
                    }
                    model.dc_name = dt.Rows[i]["dc_name"].ToString();
                    if (dt.Rows[i]["dc_sort"].ToString() != "")
                    {
                        model.dc_sort = int.Parse(dt.Rows[i]["dc_sort"].ToString());
                    }
                    if (dt.Rows[i]["dc_show"].ToString() != "")
                    {
                        if ((dt.Rows[i]["dc_show"].ToString() == "1") || (dt.Rows[i]["dc_show"].ToString().ToLower() == "true"))
                        {
                            model.dc_show = true;
                        }
                        else
                        {
                            model.dc_show = false;
                        }
                    }
                    if (dt.Rows[i]["dc_cdate"].ToString() != "")
                    {
                        model.dc_cdate = DateTime.Parse(dt.Rows[i]["dc_cdate"].ToString());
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

        public DataTable GetNav(Guid parent)
        {
            return service.GetNav(parent);
        }

        /// <summary>
        /// 是否存在子目录
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        public bool IsExistChild(Guid parent)
        {
            return service.IsExistChild(parent);
        }

        /// <summary>
        /// catalog 是否为 key 的子目录（任意层）
        /// </summary>
        public bool IsUnder(Guid catalog, Guid key)
        {
            // Starts from catalog itself and moves one parent up per pass, with one GetModel query
            // each. The loop ends at a catalog whose dc_parent is Guid.Empty or whose row is
            // missing. It has no depth limit, so the parent chain must end. For C under B under A,
            // IsUnder(C, A) first compares C's parent B, then moves to B, finds B's parent is A
            // and returns true.
            for (disk_Catalog_Model model = GetModel(catalog); model != null && model.dc_parent != Guid.Empty; model = GetModel(model.dc_parent))
            {
                // The test is on each model's parent, never on the model itself, so IsUnder(x, x)
                // is false unless x is among its own ancestors.
                if (model.dc_parent == key) return true;
            }
            return false;
        }

        /// <summary>
        /// 是否存在资源
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool isExistResource(Guid key)
        {
            return service.isExistResource(key);
        }

        public string GetCataLogPath(Guid catalog)
        {
            return service.GetCataLogPath(catalog);
        }
    }
}
