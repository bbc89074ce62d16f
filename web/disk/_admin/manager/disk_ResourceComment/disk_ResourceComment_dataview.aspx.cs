/*
 * Returns one page of resource comments as JSON for a grid. Page_Load runs an authority check and
 * reads the page size and number from the request. It then builds a query that joins comments to
 * users and resource files and lets BuildQuery add filters from other request fields. Finally it
 * runs a paged query and writes an object with "total" and "rows", then ends the response. If
 * either rows or page is missing, this code writes nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
/// <summary>
/// Implementing IRequiresSessionState gives each request read and write access to session state.
/// </summary>
public class disk__admin_manager_disk_ResourceComment_disk_ResourceComment_dataview : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    /// <summary>
    /// 评论列表数据（datagrid 的 rows/page），连接用户与资源文件取 ur_name、df_name
    /// </summary>
    protected void Page_Load(object sender, EventArgs e) {
        // The check runs first, before any request field is read, so it applies even when rows or
        // page is absent.
        new WebDisk_BLL.disk_user_BLL().IsExistAuthority(WebDisk_BLL.Authority.AND, false, WebDisk_BLL.Authority.disk_ResourceComment_Delete);
        if (Request["rows"] != null && Request["page"] != null) {
            // int.Parse throws on a non-numeric value, and no range check is made on either number
            // here.
            int pageSize = int.Parse(Request["rows"].ToString());
            int pageIndex = int.Parse(Request["page"].ToString());
            int count = 0;
            disk_DBUtility.MyFrom from = new disk_DBUtility.MyFrom(WebDisk_DAL.disk_ResourceComment_DAL.TableName);
            // These are inner joins, so a comment whose user or resource file has no matching row
            // is left out of both rows and count.
            from.InnerJoin(WebDisk_DAL.disk_ResourceComment_DAL.TableName, WebDisk_DAL.disk_user_DAL.TableName, WebDisk_DAL.disk_ResourceComment_DAL.rc_urid, WebDisk_DAL.disk_user_DAL.ur_id);
            from.InnerJoin(WebDisk_DAL.disk_ResourceComment_DAL.TableName, WebDisk_DAL.disk_ResourceFile_DAL.TableName, WebDisk_DAL.disk_ResourceComment_DAL.rc_dfid, WebDisk_DAL.disk_ResourceFile_DAL.df_id);
            disk_DBUtility.MyQuery query = new disk_DBUtility.MyQuery(from);
            query.AddColumn(WebDisk_DAL.disk_ResourceComment_DAL.rc_id);
            query.AddColumn(WebDisk_DAL.disk_ResourceComment_DAL.rc_index);
            query.AddColumn(WebDisk_DAL.disk_ResourceComment_DAL.rc_comment);
            query.AddColumn(WebDisk_DAL.disk_ResourceComment_DAL.rc_cdate);
            query.AddColumn(WebDisk_DAL.disk_user_DAL.ur_name);
            query.AddColumn(WebDisk_DAL.disk_ResourceFile_DAL.df_name);
            query.AddOrder(WebDisk_DAL.disk_ResourceComment_DAL.rc_index, true);
            // rc_id is the second sort key and orders comments that share the same rc_index.
            query.AddOrder(WebDisk_DAL.disk_ResourceComment_DAL.rc_id);
            // Filters are added before PageingQuery, so the query already holds them when it runs.
            BuildQuery(query);
            System.Data.DataTable dt = new WebDisk_BLL.disk_ResourceComment_BLL().PageingQuery(pageIndex, pageSize, query, out count);

            Jayrock.Json.JsonObject result = new Jayrock.Json.JsonObject();
            // count comes from PageingQuery's out parameter and is not the number of rows in this
            // page.
            result.Accumulate("total", count);
            Jayrock.Json.JsonArray rows = new Jayrock.Json.JsonArray();
            //倒序循环将数据赋值
            for (int i = dt.Rows.Count - 1; i >= 0; i--) {
                System.Data.DataRow dr = dt.Rows[i];
                Jayrock.Json.JsonObject item = new Jayrock.Json.JsonObject();
                // The grid key is "id", not "rc_id".
                item.Accumulate("id", dr[WebDisk_DAL.disk_ResourceComment_DAL.rc_id].ToString());
                item.Accumulate("rc_index", dr[WebDisk_DAL.disk_ResourceComment_DAL.rc_index].ToString());
                item.Accumulate("rc_comment", dr[WebDisk_DAL.disk_ResourceComment_DAL.rc_comment].ToString());
                item.Accumulate("rc_cdate", dr[WebDisk_DAL.disk_ResourceComment_DAL.rc_cdate].ToString());
                item.Accumulate("ur_name", dr[WebDisk_DAL.disk_user_DAL.ur_name].ToString());
                item.Accumulate("df_name", dr[WebDisk_DAL.disk_ResourceFile_DAL.df_name].ToString());
                rows.Add(item);
            }
            result.Accumulate("rows", rows);
            // Response.End ends the request, so no page markup follows the JSON.
            Response.Write(result);
            Response.End();
        }
    }
    /// <summary>
    /// Each filter is added only when its field is present and non-blank after trimming. A
    /// malformed value makes the conversion throw: a bad Guid string, a non-integer rc_index or an
    /// unparseable date.
    /// </summary>
    public void BuildQuery(disk_DBUtility.MyQuery query) {
        if (Request["rc_id"] != null && Request["rc_id"].ToString().Trim() != string.Empty) {
            query.AddParam(WebDisk_DAL.disk_ResourceComment_DAL.rc_idParam(), new Guid(Request["rc_id"].ToString().Trim()), disk_DBUtility.OperType.Equals);
        }

        if (Request["rc_index"] != null && Request["rc_index"].ToString().Trim() != string.Empty) {
            query.AddParam(WebDisk_DAL.disk_ResourceComment_DAL.rc_indexParam(), Convert.ToInt32(Request["rc_index"].ToString().Trim()), disk_DBUtility.OperType.Equals);
        }

        if (Request["rc_comment"] != null && Request["rc_comment"].ToString().Trim() != string.Empty) {
            query.AddParam(WebDisk_DAL.disk_ResourceComment_DAL.rc_commentParam(), Request["rc_comment"].ToString().Trim(), disk_DBUtility.OperType.Equals);
        }

        if (Request["rc_dfid"] != null && Request["rc_dfid"].ToString().Trim() != string.Empty) {
            query.AddParam(WebDisk_DAL.disk_ResourceComment_DAL.rc_dfidParam(), new Guid(Request["rc_dfid"].ToString().Trim()), disk_DBUtility.OperType.Equals);
        }

        if (Request["rc_urid"] != null && Request["rc_urid"].ToString().Trim() != string.Empty) {
            query.AddParam(WebDisk_DAL.disk_ResourceComment_DAL.rc_uridParam(), new Guid(Request["rc_urid"].ToString().Trim()), disk_DBUtility.OperType.Equals);
        }

        if (Request["rc_cdate"] != null && Request["rc_cdate"].ToString().Trim() != string.Empty) {
            // DateTime.Parse uses the server's current culture, and the filter is an exact Equals
            // on the full value, time included.
            query.AddParam(WebDisk_DAL.disk_ResourceComment_DAL.rc_cdateParam(), System.DateTime.Parse(Request["rc_cdate"].ToString().Trim()), disk_DBUtility.OperType.Equals);
        }

        // User name and file name match partially (Contains); every other field matches exactly.
        if (Request["ur_name"] != null && Request["ur_name"].ToString().Trim() != string.Empty) {
            query.AddParam(WebDisk_DAL.disk_user_DAL.ur_nameParam(), Request["ur_name"].ToString().Trim(), disk_DBUtility.OperType.Contains);
        }

        if (Request["df_name"] != null && Request["df_name"].ToString().Trim() != string.Empty) {
            query.AddParam(WebDisk_DAL.disk_ResourceFile_DAL.df_nameParam(), Request["df_name"].ToString().Trim(), disk_DBUtility.OperType.Contains);
        }
    }
}
