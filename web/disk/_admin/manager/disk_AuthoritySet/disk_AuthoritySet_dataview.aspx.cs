/*
 * Answers a paging grid with JSON: after a rights check it queries the id, name, note and
 * creation-date columns of authority sets, filtered by BuildQuery from request fields, and returns
 * "total" for all matches plus "rows" for the requested page, every value as a string.
 */
using System;
using System.Data;
using System.Data.Common;
using Jayrock.Json;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WebDisk_BLL;
using WebDisk_DAL;
using WebDisk_Model;
using disk_Common;
using disk_DBUtility;

public class disk__admin_manager_disk_AuthoritySet_disk_AuthoritySet_dataview : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The return value is discarded, so any effect of a failed rights check has to come from
        // within IsExistAuthority itself.
        new disk_user_BLL().IsExistAuthority(Authority.Or, false, Authority.disk_AuthoritySet_Add, Authority.disk_AuthoritySet_Delete, Authority.disk_AuthoritySet_Edit);
        // Without both paging parameters nothing is written here and the page renders normally.
        if (Request["rows"] != null && Request["page"] != null)
        {
            // int.Parse throws on non-numeric input; no range check is done on rows or page here.
            int rows = int.Parse(Request["rows"].ToString());
            int page = int.Parse(Request["page"].ToString());
            JsonObject objs = new JsonObject();
            int totalCount = 0;
            disk_AuthoritySet_BLL bll = new disk_AuthoritySet_BLL();
            MyQuery query = new MyQuery(new MyFrom(disk_AuthoritySet_DAL.TableName));
            query.AddColumn(disk_AuthoritySet_DAL.as_id);
            query.AddColumn(disk_AuthoritySet_DAL.as_name);
            query.AddColumn(disk_AuthoritySet_DAL.as_note);
            query.AddColumn(disk_AuthoritySet_DAL.as_cdate);
            query.AddOrder(disk_AuthoritySet_DAL.as_cdate);
            query.AddOrder(disk_AuthoritySet_DAL.as_id);
            BuildQuery(query);
            DataTable dt = bll.PageingQuery(page, rows, query, out totalCount);
            objs.Accumulate("total", totalCount);
            JsonArray objList = new JsonArray();
            // Rows are walked from last to first, so the JSON lists them in reverse of the
            // cdate-then-id order the query returns; for example, A,B,C becomes C,B,A.
            for (int i = dt.Rows.Count - 1; i >= 0; i--)
            {
                DataRow row = dt.Rows[i];
                JsonObject obj = new JsonObject();
                obj.Accumulate("id", row[disk_AuthoritySet_DAL.as_id].ToString());
                obj.Accumulate("as_name", row[disk_AuthoritySet_DAL.as_name].ToString());
                obj.Accumulate("as_note", row[disk_AuthoritySet_DAL.as_note].ToString());
                obj.Accumulate("as_cdate", row[disk_AuthoritySet_DAL.as_cdate].ToString());
                objList.Add(obj);
            }
            objs.Accumulate("rows", objList);
            Response.Write(objs.ToString());
            // Ends the response so that only the JSON is sent.
            Response.End();
        }
    }

    /// <summary>
    /// Adds one filter for each request field that is present and not blank after trimming; with
    /// none, the query stays unfiltered.
    /// </summary>
    public void BuildQuery(MyQuery query)
    {

        if (Request["as_id"] != null && Request["as_id"].ToString().Trim() != string.Empty)
        {
            // The Guid constructor throws FormatException on a malformed id.
            query.AddParam(disk_AuthoritySet_DAL.as_idParam(), new Guid(Request["as_id"].ToString().Trim()), OperType.Equals);
        }

        if (Request["as_name"] != null && Request["as_name"].ToString().Trim() != string.Empty)
        {
            // Only the name uses Contains for partial matching; the other fields use Equals.
            query.AddParam(disk_AuthoritySet_DAL.as_nameParam(), Request["as_name"].ToString().Trim(), OperType.Contains);
        }

        if (Request["as_note"] != null && Request["as_note"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_AuthoritySet_DAL.as_noteParam(), Request["as_note"].ToString().Trim(), OperType.Equals);
        }

        if (Request["as_cdate"] != null && Request["as_cdate"].ToString().Trim() != string.Empty)
        {
            // DateTime.Parse uses the server's current culture and throws on text it cannot parse.
            query.AddParam(disk_AuthoritySet_DAL.as_cdateParam(), DateTime.Parse(Request["as_cdate"].ToString().Trim()), OperType.Equals);
        }

    }
}
