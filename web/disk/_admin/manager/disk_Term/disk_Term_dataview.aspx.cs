/*
 * Serves one page of term records as JSON for a grid. Page_Load builds a query over the four term
 * columns and lets BuildQuery add filters from the request. It then runs the query through
 * PageingQuery and writes the total count plus a rows array in which every value is sent as a
 * string. Nothing is written unless both rows and page are present.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.Common;
using disk_DBUtility;
using WebDisk_BLL;
using Jayrock.Json;
using WebDisk_Model;
using WebDisk_DAL;

public partial class disk__admin_manager_disk_Term_disk_Term_dataview : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request["rows"] != null && Request["page"] != null)
        {
            // int.Parse throws on a non-numeric rows or page value, so such a request ends in an
            // error rather than an empty result.
            int rows = int.Parse(Request["rows"].ToString());
            int page = int.Parse(Request["page"].ToString());
            JsonObject objs = new JsonObject();
            int totalCount = 0;
            disk_Term_BLL bll = new disk_Term_BLL();
            MyQuery query = new MyQuery(new MyFrom(disk_Term_DAL.TableName));
            query.AddColumn(disk_Term_DAL.t_id);
            query.AddColumn(disk_Term_DAL.t_name);
            query.AddColumn(disk_Term_DAL.t_index);
            query.AddColumn(disk_Term_DAL.t_current);
            query.AddOrder(disk_Term_DAL.t_index);
            // t_id follows t_index as a second sort key, so terms that share an index keep one
            // fixed order from page to page.
            query.AddOrder(disk_Term_DAL.t_id);
            BuildQuery(query);
            // totalCount is filled through the out parameter and sent as total beside this page's
            // rows.
            DataTable dt = bll.PageingQuery(page, rows, query, out totalCount);
            objs.Accumulate("total", totalCount);
            JsonArray objList = new JsonArray();
            // PageInfo returns the page last to first, so adding the rows backwards lists them in the
            // query's order.
            for (int i = dt.Rows.Count - 1; i >= 0; i--)
            {
                DataRow row = dt.Rows[i];
                JsonObject obj = new JsonObject();
                obj.Accumulate("id", row[disk_Term_DAL.t_id].ToString());
                obj.Accumulate("t_name", row[disk_Term_DAL.t_name].ToString());
                obj.Accumulate("t_index", row[disk_Term_DAL.t_index].ToString());
                obj.Accumulate("t_current", row[disk_Term_DAL.t_current].ToString());
                objList.Add(obj);
            }
            objs.Accumulate("rows", objList);
            Response.Write(objs.ToString());
            Response.End();
        }
    }

    /// <summary>
    /// 设置查询
    /// </summary>
    /// <param name="query"></param>
    public void BuildQuery(MyQuery query)
    {
        // Each filter is added only when its parameter is present and not blank, so an empty
        // search field does not narrow the results.
        if (Request["t_id"] != null && Request["t_id"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_Term_DAL.t_idParam(), new Guid(Request["t_id"].ToString().Trim()), OperType.Equals);
        }
        if (Request["t_name"] != null && Request["t_name"].ToString().Trim() != string.Empty)
        {
            // The name filter uses Contains, so t_name=2 matches every name with a 2 in it, while
            // the other filters compare for equality.
            query.AddParam(disk_Term_DAL.t_nameParam(), Request["t_name"].ToString().Trim(), OperType.Contains);
        }
        if (Request["t_index"] != null && Request["t_index"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_Term_DAL.t_indexParam(), Convert.ToInt32(Request["t_index"].ToString().Trim()), OperType.Equals);
        }
        if (Request["t_current"] != null && Request["t_current"].ToString().Trim() != string.Empty)
        {
            // Convert.ToBoolean accepts "true" or "false" in any letter case and throws on other
            // text such as "1".
            query.AddParam(disk_Term_DAL.t_currentParam(), Convert.ToBoolean(Request["t_current"].ToString().Trim()), OperType.Equals);
        }
    }
}
