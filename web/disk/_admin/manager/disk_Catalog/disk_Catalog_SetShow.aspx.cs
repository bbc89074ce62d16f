/*
 * Sets a folder's dc_show flag from an AJAX call and replies with JSON state 1 or -1. The
 * authority check runs first, and then the record is loaded, changed and saved through
 * disk_Catalog_BLL. All three query values must be present, or nothing is written.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WebDisk_BLL;
using WebDisk_Model;
using Jayrock.Json;

public partial class disk__admin_manager_disk_Catalog_disk_Catalog_SetShow : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The catalog-edit permission check runs before any request parameter is read.
        new disk_user_BLL().IsExistAuthority(Authority.AND, false, Authority.disk_Catalog_Edit);
        if (Request["id"] != null && Request["show"] != null && Request["column"] != null)
        {
            JsonObject json = new JsonObject();
            // Only the exact text "true" sets the flag, so "True" or "1" read as false.
            Boolean show = Request["show"].ToString() == "true" ? true : false;
            string column = Request["column"].ToString();
            disk_Catalog_BLL bll = new disk_Catalog_BLL();
            disk_Catalog_Model model = bll.GetModel(new Guid(Request["id"].ToString()));
            
            // For any other column name the record is saved unchanged and still reports success if
            // Update returns true.
            if (column == "dc_show")
            {
                model.dc_show = show;
            }

            bool result = bll.Update(model);

            if (result)
            {
                json.Accumulate("state", 1);
                json.Accumulate("data", "已保存设置！");
            }
            else
            {
                json.Accumulate("state", -1);
                json.Accumulate("data", "保存设置失败！");
            }

            Response.Write(json);
            Response.End();
        }

    }
}
