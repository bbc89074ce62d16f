/*
 * Returns the full catalog folder tree as a JSON array. Page_Load reads the top-level folders, the
 * children of Guid.Empty, and BuildNav recurses into each folder's children, running one GetNav
 * call per folder that has children. A children array is added only where a folder has
 * sub-folders, and the result is written directly as the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WebDisk_BLL;
using WebDisk_Model;
using Jayrock.Json;
using WebDisk_DAL;


public partial class disk__admin_manager_disk_Catalog_disk_Catalog_Nav : System.Web.UI.Page
{
    private disk_Catalog_BLL bll = new disk_Catalog_BLL();

    protected void Page_Load(object sender, EventArgs e)
    {
        JsonArray jsonArray = new JsonArray();
        // Guid.Empty is the parent value that the edit and insert pages store for root folders.
        DataTable dt = bll.GetNav(Guid.Empty);

        foreach (DataRow dr in dt.Rows)
        {
            JsonObject json = new JsonObject();
            json.Accumulate("id", dr[disk_Catalog_DAL.dc_id].ToString());
            json.Accumulate("name", dr[disk_Catalog_DAL.dc_name].ToString());
            // The recursion goes as deep as the tree and ends only if the parent links contain no
            // cycle, which is the rule the edit page enforces.
            JsonArray children = BuildNav(new Guid(dr[disk_Catalog_DAL.dc_id].ToString()));
            if (children != null)
            {
                json.Accumulate("children", children);
            }
            // Every column is sent as its string form, so dc_show arrives as "True" or "False"
            // rather than as a JSON boolean.
            json.Accumulate("dc_show", dr[disk_Catalog_DAL.dc_show].ToString());
            json.Accumulate("dc_sort", dr[disk_Catalog_DAL.dc_sort].ToString());
            json.Accumulate("dc_cdate", dr[disk_Catalog_DAL.dc_cdate].ToString());

            json.Accumulate("iconCls", "icon-folderManager");
            jsonArray.Add(json);
        }

        Response.Write(jsonArray);
        Response.End();
    }

    public JsonArray BuildNav(Guid key)
    {
        // Returning null rather than an empty array leaves leaf folders without a children key.
        if (!bll.IsExistChild(key))
        {
            return null;
        }

        JsonArray jsonArray = new JsonArray();

        DataTable dt = bll.GetNav(key);
        foreach (DataRow dr in dt.Rows)
        {
            JsonObject json = new JsonObject();
            json.Accumulate("id", dr[disk_Catalog_DAL.dc_id].ToString());
            json.Accumulate("name", dr[disk_Catalog_DAL.dc_name].ToString());
            JsonArray children = BuildNav(new Guid(dr[disk_Catalog_DAL.dc_id].ToString()));
            if (children != null)
            {
                json.Accumulate("children", children);
            }
            json.Accumulate("dc_show", dr[disk_Catalog_DAL.dc_show].ToString());
            json.Accumulate("dc_sort", dr[disk_Catalog_DAL.dc_sort].ToString());
            json.Accumulate("dc_cdate", dr[disk_Catalog_DAL.dc_cdate].ToString());

            json.Accumulate("iconCls", "icon-folderManager");
            // Only nested nodes get state "open", so top-level entries carry no state key.
            json.Accumulate("state", "open");
            jsonArray.Add(json);
        }
        return jsonArray;
    }
}
