/*
 * Returns one page of resource-file records as JSON for a data grid, but only when both "rows" and
 * "page" are sent; otherwise the page renders normally. Page_Load joins the catalog, file, user
 * and term tables, picks the columns and sort order, and may limit the query to the current user's
 * files. It then calls BuildQuery to add optional filters from request fields before running the
 * paged query. Each row becomes a JSON item, with a readable file size, under "rows", next to the
 * overall "total".
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WebDisk_BLL;
using disk_DBUtility;
using WebDisk_Model;
using disk_Common;
using WebDisk_DAL;
using System.Collections.Generic;
using Jayrock.Json.Conversion;
using Jayrock.Json;

public partial class disk__admin_manager_disk_ResourceFile_disk_ResourceFile_dataview : System.Web.UI.Page
{
   
    protected void Page_Load(object sender, EventArgs e)
    {
        disk_user_BLL ubll = new disk_user_BLL();
        //权限
        int authority = Authority.Or;
        bool isAdmin = false;
        // Authority.Or with the three file permissions looks up which of them the current user
        // holds; the list is later checked for the view-all permission.
        List<string> AuthorityList = ubll.IsExistAuthority(authority, isAdmin, new string[] { Authority.disk_ResourceFile_Add, Authority.disk_ResourceFile_Delete, Authority.disk_ResourceFile_Edit });
        //验证session
        disk_user_BLL.AdminNotLoginBack();

        if (Request["rows"] != null && Request["page"] != null)
        {
            int rows, page, totalCount;
            // int.Parse throws a FormatException if "rows" or "page" is not an integer.
            rows = int.Parse(Request["rows"].ToString());
            page = int.Parse(Request["page"].ToString());
            var returnJson = new JsonObject();

            totalCount = 0;
            disk_ResourceFile_BLL bll = new disk_ResourceFile_BLL();
            // The catalog table is the base of the query; each InnerJoin names the left table, the
            // right table and the two key columns. Files with no matching catalog, user or term
            // are therefore left out.
            MyFrom from = new MyFrom(disk_Catalog_DAL.TableName);
            from.InnerJoin(disk_Catalog_DAL.TableName, disk_ResourceFile_DAL.TableName, disk_Catalog_DAL.dc_id, disk_ResourceFile_DAL.df_dcid);
            from.InnerJoin(disk_ResourceFile_DAL.TableName, disk_user_DAL.TableName, disk_ResourceFile_DAL.df_urid, disk_user_DAL.ur_id);
            from.InnerJoin(disk_ResourceFile_DAL.TableName, disk_Term_DAL.TableName, disk_ResourceFile_DAL.df_term, disk_Term_DAL.t_id);
            MyQuery query = new MyQuery(from);
            //字段
            query.AddColumn(disk_ResourceFile_DAL.df_id);
            query.AddColumn(disk_ResourceFile_DAL.df_dcid);
            query.AddColumn(disk_Catalog_DAL.dc_name);
            query.AddColumn(disk_ResourceFile_DAL.df_urid);
            query.AddColumn(disk_Term_DAL.t_name);
            query.AddColumn(disk_user_DAL.ur_name);
            query.AddColumn(disk_ResourceFile_DAL.df_index);
            query.AddColumn(disk_ResourceFile_DAL.df_name);
            query.AddColumn(disk_ResourceFile_DAL.df_size);
            query.AddColumn(disk_ResourceFile_DAL.df_path);
            query.AddColumn(disk_ResourceFile_DAL.df_cdate);
            query.AddColumn(disk_ResourceFile_DAL.df_code);
            query.AddColumn(disk_ResourceFile_DAL.df_Recommend);
            //条件查询
            if (Request["sort"] != null && Request["order"] != null)
            {
                string sort = Request["sort"].ToString();
                string order = Request["order"].ToString();
                // A client sort column is used only if it holds nothing but letters, digits, '_'
                // and '.'; any other value is dropped. Only "desc" sorts descending, and any other
                // order value sorts ascending.
                if (sort.All(ch => char.IsLetterOrDigit(ch) || ch == '_' || ch == '.'))
                {
                    query.AddOrder(sort, order == "desc" ? true : false);
                }
            }
            // These orders come after any client sort: recommended files first, then newest, then
            // df_index and df_id. This gives each row a fixed place across pages.
            query.AddOrder(disk_ResourceFile_DAL.df_Recommend, true);
            // df_cdate is skipped when the client already sorts by it, so the same column is not
            // ordered twice.
            if (Request["sort"] == null || Request["sort"].ToString() != "df_cdate"){
                query.AddOrder(disk_ResourceFile_DAL.df_cdate, true);
            }
            query.AddOrder(disk_ResourceFile_DAL.df_index);
            query.AddOrder(disk_ResourceFile_DAL.df_id);
            //未要求查看全部时
            if (Request["all"] == null)
            {
                // Without "all", the logged-in user's record is loaded so the list can be limited
                // to their own files.
                disk_user_Model userM = new disk_user_BLL().GetModel(new Guid(disk_user_BLL.getUser()));
                //不是管理员
                if (userM.ur_isAdmin == false&&!AuthorityList.Contains( Authority.disk_ResourceFile_ALL))
                {
                    // Users who are not admins and lack the view-all permission see only the files
                    // they uploaded.
                    query.AddParam(disk_ResourceFile_DAL.df_uridParam(), userM.ur_id);
                }
            }
            // BuildQuery must run before PageingQuery so that its filters are part of both the
            // page and totalCount.
            BuildQuery(query);
            DataTable mydata = bll.PageingQuery(page, rows, query, out totalCount);

            returnJson.Accumulate("total", totalCount);
            JsonArray array = new JsonArray();
            // The loop walks from the last row to the first, so the JSON array lists the page in
            // reverse of the query's sort order.
            for (int i = mydata.Rows.Count - 1; i >= 0; i--)
            {
                DataRow row = mydata.Rows[i];
                JsonObject item = new JsonObject();
                item.Accumulate("id", row[disk_ResourceFile_DAL.df_id].ToString());
                item.Accumulate("df_dcid", row[disk_ResourceFile_DAL.df_dcid].ToString());
                item.Accumulate("t_name", row[disk_Term_DAL.t_name].ToString());
                item.Accumulate("dc_name", row[disk_Catalog_DAL.dc_name].ToString());
                item.Accumulate("ur_name", row[disk_user_DAL.ur_name].ToString());
                item.Accumulate("df_urid", row[disk_ResourceFile_DAL.df_urid].ToString());
                item.Accumulate("df_index", row[disk_ResourceFile_DAL.df_index].ToString());
                item.Accumulate("df_name", row[disk_ResourceFile_DAL.df_name].ToString());
                string df_size = string.Empty;
                // The stored byte count is turned into a readable size. For example, 500 gives
                // "500 byte", 1536 gives 1536/1024 = "1.50 KB", and 3145728 gives "3.00 MB".
                decimal fileSize = Convert.ToDecimal(row[disk_ResourceFile_DAL.df_size].ToString());
                if (fileSize < 1024)
                {
                    df_size = string.Format("{0} byte",fileSize.ToString());
                }
                else if (fileSize < 1024 * 1024)
                {
                    df_size = string.Format("{0} KB", (fileSize / 1024).ToString("0.00"));
                }
                else if (fileSize < 1024 * 1024 * 1024)
                {
                    df_size = string.Format("{0} MB", (fileSize / 1024 / 1024).ToString("0.00"));
                }
                item.Accumulate("df_Recommend", row[disk_ResourceFile_DAL.df_Recommend].ToString());
                item.Accumulate("df_size", df_size);
                item.Accumulate("df_path", row[disk_ResourceFile_DAL.df_path].ToString());
                item.Accumulate("df_cdate", row[disk_ResourceFile_DAL.df_cdate].ToString());
                item.Accumulate("df_code", row[disk_ResourceFile_DAL.df_code].ToString());
                array.Add(item);
            }
            returnJson.Accumulate("rows", array);
            Response.Write(returnJson.ToString());
            // Ending the response here keeps page markup out of the JSON body.
            Response.End();
        }
    }

    /// <summary>
    /// Adds an equality condition for each listed request field that is present and not blank after
    /// trimming. df_name instead matches by Contains, and catalog builds an IN list. GUID, integer
    /// and date fields throw if the text cannot be parsed.
    /// </summary>
    public void BuildQuery(MyQuery query)
    {
        
        if (Request["df_id"] != null && Request["df_id"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_ResourceFile_DAL.df_idParam(), new Guid(Request["df_id"].ToString().Trim()));
        }
        if (Request["df_dcid"] != null && Request["df_dcid"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_ResourceFile_DAL.df_dcidParam(), new Guid(Request["df_dcid"].ToString().Trim()));
        }
        if (Request["df_urid"] != null && Request["df_urid"].ToString().Trim() != string.Empty)
        {
            // This can sit alongside the own-files condition from Page_Load, so a restricted user
            // who asks for another user's id gets no rows.
            query.AddParam(disk_ResourceFile_DAL.df_uridParam(), new Guid(Request["df_urid"].ToString().Trim()));
        }
        if (Request["df_index"] != null && Request["df_index"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_ResourceFile_DAL.df_indexParam(), Convert.ToInt32(Request["df_index"].ToString().Trim()));
        }
        if (Request["df_name"] != null && Request["df_name"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_ResourceFile_DAL.df_nameParam(), Request["df_name"].ToString().Trim(), OperType.Contains);
        }
        if (Request["df_size"] != null && Request["df_size"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_ResourceFile_DAL.df_sizeParam(), Convert.ToInt64(Request["df_size"].ToString().Trim()));
        }
        if (Request["df_path"] != null && Request["df_path"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_ResourceFile_DAL.df_pathParam(), Request["df_path"].ToString().Trim());
        }
        if (Request["df_cdate"] != null && Request["df_cdate"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_ResourceFile_DAL.df_cdateParam(), DateTime.Parse(Request["df_cdate"].ToString().Trim()));
        }
        if (Request["df_note"] != null && Request["df_note"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_ResourceFile_DAL.df_noteParam(), Request["df_note"].ToString().Trim());
        }
        if (Request["catalog"] != null && Request["catalog"].ToString().Trim() != string.Empty)
        {
            List<string> catalogIds = new List<string>();
            // catalog is a comma-separated list of ids, and each may be wrapped in single quotes.
            // Parts that are not valid GUIDs are skipped. For example, "'g1', x" keeps only g1 and
            // gives "df_dcid in ('g1')".
            foreach (string part in Request["catalog"].ToString().Split(','))
            {
                Guid catalogId;
                if (Guid.TryParse(part.Trim().Trim('\''), out catalogId))
                {
                    catalogIds.Add("'" + catalogId.ToString() + "'");
                }
            }
            if (catalogIds.Count == 0)
            {
                // If no part parsed, Guid.Empty is the only item, so the IN list is never empty
                // and matches only files whose df_dcid is Guid.Empty.
                catalogIds.Add("'" + Guid.Empty.ToString() + "'");
            }
            string sql = string.Format("{0} in ({1})",disk_ResourceFile_DAL.df_dcid,string.Join(",", catalogIds));
            query.AddParam(sql);
        }
        if (Request["df_user"] != null && Request["df_user"].ToString().Trim() != string.Empty)
        {
            // The df_user field filters on the joined user table's name column, not on a file
            // column.
            query.AddParam(disk_user_DAL.ur_nameParam(), Request["df_user"].ToString().Trim());
        }
        if (Request["df_code"] != null && Request["df_code"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_ResourceFile_DAL.df_codeParam(), Request["df_code"].ToString().Trim());
        }
        // The exact text "false" adds no condition. Other values go to Convert.ToBoolean, which
        // throws on anything that is not a boolean string.
        if (Request["df_Recommend"] != null && Request["df_Recommend"].ToString().Trim() != string.Empty && Request["df_Recommend"].ToString() != "false")
        {
            query.AddParam(disk_ResourceFile_DAL.df_RecommendParam(),Convert.ToBoolean ( Request["df_Recommend"].ToString().Trim()));
        }
        if (Request["df_term"] != null && Request["df_term"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_ResourceFile_DAL.df_termParam(), new Guid(Request["df_term"].ToString().Trim()));
        }
        
    }
}
