/*
 * Serves one page of notices as JSON with a total and a rows array, for a grid that sends rows
 * (the page size) and page (the index). It builds a query over all notice columns and sorts it,
 * and BuildQuery adds exact-match filters from the request. It then runs the paged query and
 * copies each row's columns into a JSON object as strings.
 */
using System.Data;
using System;
using Jayrock.Json;
using disk_DBUtility;

using WebDisk_DAL;


public class disk__admin_manager_disk_Notice_disk_Notice_dataview : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Both paging parameters must be present, and int.Parse throws on non-numeric values, so
        // only numbers reach the paged query.
        if (Request["rows"] != null && Request["page"] != null)
        {
            int pageSize = int.Parse(Request["rows"].ToString());
            int pageIndex = int.Parse(Request["page"].ToString());

            JsonObject result = new JsonObject();
            int count = 0;

            WebDisk_BLL.disk_Notice_BLL bll = new WebDisk_BLL.disk_Notice_BLL();
            MyQuery query = new MyQuery(new MyFrom(disk_Notice_DAL.TableName));
            query.AddColumn(disk_Notice_DAL.n_id);
            query.AddColumn(disk_Notice_DAL.n_title);
            query.AddColumn(disk_Notice_DAL.n_message);
            query.AddColumn(disk_Notice_DAL.n_index);
            query.AddColumn(disk_Notice_DAL.n_top);
            query.AddColumn(disk_Notice_DAL.n_open);
            query.AddColumn(disk_Notice_DAL.n_cdate);

            // The sort keys apply in order: n_top, then n_index, then n_id. The first two pass
            // true and the last uses AddOrder's default.
            query.AddOrder(disk_Notice_DAL.n_top, true);
            query.AddOrder(disk_Notice_DAL.n_index, true);
            query.AddOrder(disk_Notice_DAL.n_id);

            BuildQuery(query);
            DataTable dt = bll.PageingQuery(pageIndex, pageSize, query, out count);
            result.Accumulate("total", count);

            JsonArray jarr = new JsonArray();
            //倒序循环将数据赋值
            for (int i = dt.Rows.Count - 1; i >= 0; i--)
            {
                JsonObject jsonln = new JsonObject();
                DataRow dr = dt.Rows[i];
                jsonln.Accumulate("id", dr[disk_Notice_DAL.n_id].ToString());
                jsonln.Accumulate("n_title", dr[disk_Notice_DAL.n_title].ToString());
                jsonln.Accumulate("n_message", dr[disk_Notice_DAL.n_message].ToString());
                jsonln.Accumulate("n_index", dr[disk_Notice_DAL.n_index].ToString());
                jsonln.Accumulate("n_top", dr[disk_Notice_DAL.n_top].ToString());
                jsonln.Accumulate("n_open", dr[disk_Notice_DAL.n_open].ToString());
                jsonln.Accumulate("n_cdate", dr[disk_Notice_DAL.n_cdate].ToString());
                jarr.Add(jsonln);
            }

            result.Accumulate("rows", jarr);

            Response.Write(result);
            Response.End();


        }
   }

    /// <summary>
    /// 根据查询参数，构建查询条件
    /// </summary>
    /// <param name="query">MyQuery</param>
    public void BuildQuery(MyQuery query)
    {
        #region 等于

        // Each filter is added only when its parameter is present and not blank after trimming, so
        // an empty search field adds no condition.
        if (Request["n_id"] != null && Request["n_id"].ToString().Trim() != string.Empty)
        {
            // A value that is not a valid Guid throws FormatException here. The same happens for a
            // non-numeric n_index, and for n_top or n_open values other than true or false in any
            // letter case.
            query.AddParam(disk_Notice_DAL.n_idParam(), new Guid(Request["n_id"].ToString().Trim()));
        }
        if (Request["n_title"] != null && Request["n_title"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_Notice_DAL.n_titleParam(), Request["n_title"].ToString().Trim());
        }
        if (Request["n_message"] != null && Request["n_message"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_Notice_DAL.n_messageParam(), Request["n_message"].ToString().Trim());
        }
        if (Request["n_index"] != null && Request["n_index"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_Notice_DAL.n_indexParam(), Convert.ToInt32(Request["n_index"].ToString().Trim()));
        }
        if (Request["n_top"] != null && Request["n_top"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_Notice_DAL.n_topParam(), Convert.ToBoolean(Request["n_top"].ToString().Trim()));
        }
        if (Request["n_open"] != null && Request["n_open"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_Notice_DAL.n_openParam(), Convert.ToBoolean(Request["n_open"].ToString().Trim()));
        }

        #endregion
    }
}
