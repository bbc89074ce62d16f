/*
 * Builds a JSON tree for folder pickers. A single synthetic root node with id "-1", the value the
 * edit and insert forms use for the root, holds the top-level folders, and BuildNav recurses into
 * sub-folders. A hide query parameter of any value sets a field that both methods read to skip
 * folders whose dc_show is false.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WebDisk_Model;
using WebDisk_BLL;
using Jayrock.Json;
using WebDisk_DAL;
using disk_Common;

public partial class disk__admin_manager_disk_Catalog_disk_Catalog_Tree : System.Web.UI.Page
{
    private disk_Catalog_BLL bll = new disk_Catalog_BLL();
    /// <summary>
    /// This field is set in Page_Load before BuildNav runs, because the recursion reads it instead
    /// of taking it as a parameter.
    /// </summary>
    private bool hide = false;

    protected void Page_Load(object sender, EventArgs e)
    {
        JsonArray jsonArray = new JsonArray();

        if (Request["hide"] != null)
        {
            hide = true;
        }

        DataTable dt = bll.GetNav(Guid.Empty);

        JsonObject parjson = new JsonObject();
        parjson.Accumulate("id", "-1");
        parjson.Accumulate("text", "根目录");
        parjson.Accumulate("iconCls", "icon-folderManager");

        JsonArray parChilden = new JsonArray();
        foreach (DataRow dr in dt.Rows)
        {
            // Skipping a hidden folder also drops its whole subtree, since BuildNav is never
            // called for it. Convert.ToBoolean accepts only "True" or "False" text in any case and
            // throws on anything else.
            if (hide && !Convert.ToBoolean(dr[disk_Catalog_DAL.dc_show].ToString()))
                continue;

            JsonObject json = new JsonObject();
            json.Accumulate("id", dr[disk_Catalog_DAL.dc_id].ToString());
            json.Accumulate("text", dr[disk_Catalog_DAL.dc_name].ToString());
            JsonArray children = BuildNav(new Guid(dr[disk_Catalog_DAL.dc_id].ToString()));
            if (children != null)
            {
                json.Accumulate("children", children);
            }
            json.Accumulate("iconCls", "icon-folderManager");
            json.Accumulate("state", "open");
            parChilden.Add(json);
        }

        // The root always gets a children array, even when it is empty, so the picker always
        // offers the root.
        parjson.Accumulate("children", parChilden);
        jsonArray.Add(parjson);

        Response.Write(jsonArray);
        Response.End();
    }

    public JsonArray BuildNav(Guid key)
    {
        // IsExistChild ignores hiding, so a folder whose children are all hidden still gets an
        // empty children array instead of none.
        if (!bll.IsExistChild(key))
        {
            return null;
        }

        JsonArray jsonArray = new JsonArray();

        DataTable dt = bll.GetNav(key);
        foreach (DataRow dr in dt.Rows)
        {
            if (hide && !Convert.ToBoolean(dr[disk_Catalog_DAL.dc_show].ToString()))
                continue;

            JsonObject json = new JsonObject();
            json.Accumulate("id", dr[disk_Catalog_DAL.dc_id].ToString());
            json.Accumulate("text", dr[disk_Catalog_DAL.dc_name].ToString());
            JsonArray children = BuildNav(new Guid(dr[disk_Catalog_DAL.dc_id].ToString()));
            if (children != null)
            {
                json.Accumulate("children", children);
            }
            json.Accumulate("iconCls", "icon-folderManager");
            json.Accumulate("state", "open");
            jsonArray.Add(json);
        }
        return jsonArray;
    }
}
