/*
 * Serves one page of non-admin users as JSON with a total count, for a grid that sends rows and
 * page parameters. Page_Load builds a MyQuery over the user table with fixed columns and ordering,
 * and adds the admin filter. BuildQuery then appends optional filters taken from the request
 * before the paged query runs and each row is copied into a JSON array. Nothing is written when
 * rows or page is missing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WebDisk_BLL;
using WebDisk_DAL;
using WebDisk_Model;
using disk_DBUtility;
using System.Data;
using Jayrock.Json;

public partial class disk__admin_manager_disk_user_disk_user_dataview : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        disk_user_BLL disk_user = new disk_user_BLL();
        // Passes Or over the add, delete and edit flags, where the edit and insert pages pass AND
        // with a single flag.
        disk_user.IsExistAuthority(Authority.Or, false, Authority.disk_User_ADD, Authority.disk_User_Delete, Authority.disk_User_Edit);
        if (Request["rows"] != null && Request["page"] != null)
        {
            // int.Parse throws on a non-numeric rows or page value, and no range check is made, so
            // zero or negative values reach PageingQuery as given.
            int pagesize = int.Parse(Request["rows"].ToString());
            int pageindex = int.Parse(Request["page"].ToString());

            JsonObject json = new JsonObject();
            int recordCount = 0;
            disk_user_BLL user_BLL = new disk_user_BLL();

            MyQuery query = new MyQuery(new MyFrom(disk_user_DAL.TableName));

            query.AddColumn(disk_user_DAL.ur_id);
            query.AddColumn(disk_user_DAL.ur_index);
            query.AddColumn(disk_user_DAL.ur_name);
            query.AddColumn(disk_user_DAL.ur_user);
            query.AddColumn(disk_user_DAL.ur_isLogin);
            query.AddColumn(disk_user_DAL.ur_isAdmin);
            query.AddColumn(disk_user_DAL.ur_cdate);
            query.AddColumn(disk_user_DAL.ur_note);

            // Ordering by ur_index then ur_id gives rows with equal ur_index a fixed order across
            // pages.
            query.AddOrder(disk_user_DAL.ur_index);
            query.AddOrder(disk_user_DAL.ur_id);

            // Limits the list to users whose ur_isAdmin is false before any request filters are
            // added.
            query.AddParam(disk_user_DAL.ur_isAdminParam(), false);
            BuildQuery(query);
            // recordCount comes back through the out parameter as the full match count, not the
            // page size; for example, 37 matches with rows=10 give total 37 and at most 10 rows.
            DataTable dt = new disk_user_BLL().PageingQuery(pageindex, pagesize, query, out recordCount);

            json.Accumulate("total", recordCount);


            JsonArray array = new JsonArray();
            // Walks the table from the last row to the first, so the JSON rows come out in the
            // reverse of the query order.
            for (int i = dt.Rows.Count - 1; i >= 0; i--)
            {
                DataRow row = dt.Rows[i];

                JsonObject item = new JsonObject();
                item.Accumulate("id", row[disk_user_DAL.ur_id].ToString());
                item.Accumulate("ur_index", row[disk_user_DAL.ur_index].ToString());
                item.Accumulate("ur_name", row[disk_user_DAL.ur_name].ToString());
                item.Accumulate("ur_user", row[disk_user_DAL.ur_user].ToString());
                item.Accumulate("ur_isLogin", row[disk_user_DAL.ur_isLogin].ToString());
                item.Accumulate("ur_isAdmin", row[disk_user_DAL.ur_isAdmin].ToString());
                item.Accumulate("ur_cdate", row[disk_user_DAL.ur_cdate].ToString());
                item.Accumulate("ur_note", row[disk_user_DAL.ur_note].ToString());

                array.Add(item);
            }

            json.Accumulate("rows", array);
            Response.Write(json);
            Response.End();
        }

    }

    /// <summary>
    /// Adds one parameter for each request field that is present and not blank after trimming,
    /// using the trimmed value. Missing or blank fields add nothing, so a request with no filters
    /// leaves only the fixed admin condition.
    /// </summary>
    public void BuildQuery(MyQuery query)
    {


        if (Request["ur_id"] != null && Request["ur_id"].ToString().Trim() != string.Empty)
        {
            // new Guid, Convert.ToInt32, Convert.ToBoolean and DateTime.Parse throw on malformed
            // input, which aborts the whole request.
            query.AddParam(disk_user_DAL.ur_idParam(), new Guid(Request["ur_id"].ToString().Trim()));
        }

        if (Request["ur_index"] != null && Request["ur_index"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_user_DAL.ur_indexParam(), Convert.ToInt32(Request["ur_index"].ToString().Trim()));
        }

        if (Request["ur_name"] != null && Request["ur_name"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_user_DAL.ur_nameParam(), Request["ur_name"].ToString().Trim());
        }

        if (Request["ur_user"] != null && Request["ur_user"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_user_DAL.ur_userParam(), Request["ur_user"].ToString().Trim());
        }

        if (Request["ur_pass"] != null && Request["ur_pass"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_user_DAL.ur_passParam(), Request["ur_pass"].ToString().Trim());
        }

        if (Request["ur_isLogin"] != null && Request["ur_isLogin"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_user_DAL.ur_isLoginParam(), Convert.ToBoolean(Request["ur_isLogin"].ToString().Trim()));
        }

        if (Request["ur_isAdmin"] != null && Request["ur_isAdmin"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_user_DAL.ur_isAdminParam(), Convert.ToBoolean(Request["ur_isAdmin"].ToString().Trim()));
        }

        if (Request["ur_cdate"] != null && Request["ur_cdate"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_user_DAL.ur_cdateParam(), DateTime.Parse(Request["ur_cdate"].ToString().Trim()));
        }

        if (Request["ur_note"] != null && Request["ur_note"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_user_DAL.ur_noteParam(), Request["ur_note"].ToString().Trim());
        }

    }
}
