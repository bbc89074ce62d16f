/*
 * Handles delete requests for catalog folders and answers with JSON. A single GUID in deleteKey or
 * a comma-separated list in deleteList goes to disk_Catalog_BLL, which fills the JsonObject that
 * becomes the whole response. With neither parameter, the request falls through to normal page
 * rendering.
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


public partial class disk__admin_manager_disk_Catalog_disk_Catalog_Delete : System.Web.UI.Page
{
    private disk_Catalog_BLL bll = new disk_Catalog_BLL();

    protected void Page_Load(object sender, EventArgs e)
    {
        // deleteKey wins when both parameters are sent, and new Guid throws when the value is not
        // in GUID format.
        if (Request["deleteKey"] != null)
        {
            JsonObject json = new JsonObject();
            bll.DeleteCatalog(new Guid(Request["deleteKey"].ToString()), json);
            Response.Write(json);
            Response.End();
        }
        else if (Request["deleteList"] != null)
        {
            JsonObject json = new JsonObject();
            string deleteList = Request["deleteList"].ToString().Trim();
            // A blank list is rejected with state -1 before the BLL is called.
            if (deleteList.Trim() == string.Empty)
            {
                json.Accumulate("state", -1);
                json.Accumulate("data", "抱歉 无效的参数！");
            }
            else
            {
                // Split keeps empty entries, so "a,,b" yields three ids, one of them an empty
                // string.
                string[] ids = deleteList.Split(',');
                bll.DeleteCatalogList(ids, json);
            }

            // Response.End stops the page so that no page markup follows the JSON.
            Response.Write(json);
            Response.End();
        }
            
    }
}
