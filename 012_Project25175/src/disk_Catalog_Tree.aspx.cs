using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data;
using Jayrock;
using Jayrock.Json;
using Jayrock.Json.Conversion;
using WebDisk_BLL;
using WebDisk_DAL;
using disk_Common;
using WebDisk_Model;

/// <summary>
/// EasyUI树型结构页面
/// </summary>
public partial class disk__admin_manager_disk_Catalog_disk_Catalog_Tree : System.Web.UI.Page
{
    private bool hide;
    disk_Catalog_BLL bll = new disk_Catalog_BLL();
    /// <summary>
    /// 页面已加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        JsonArray treeArray = new JsonArray();

        if (Request["hide"] != null) hide = true;
       
        DataTable dt = bll.GetNav(Guid.Empty);
        JsonObject ndFather = new JsonObject();
        ndFather.Accumulate("id", "-1");
        ndFather.Accumulate("text", "根目录");
        ndFather.Accumulate("iconCls", "icon-folderManager");
        JsonArray childArray = new JsonArray();
        foreach (DataRow dr in dt.Rows)
        {
            if (hide && !Convert.ToBoolean(dr[disk_Catalog_DAL.dc_show].ToString()))
                continue;
            JsonObject nd = new JsonObject();
            nd.Accumulate("id", dr[disk_Catalog_DAL.dc_id].ToString());
            nd.Accumulate("text", dr[disk_Catalog_DAL.dc_name].ToString());
            JsonArray ary = BuildNav(new Guid(dr[disk_Catalog_DAL.dc_id].ToString()));
            if (ary != null)
            {
                nd.Accumulate("children", ary);
            }
            nd.Accumulate("iconCls", "icon-folderManager");
            nd.Accumulate("state", "open");
            childArray.Add(nd);
        }
        ndFather.Accumulate("children", childArray);

        treeArray.Add(ndFather);

        Response.Write(treeArray);
        Response.End();
    }

    /// <summary>
    /// 递归树
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public JsonArray BuildNav(Guid key)
    {
        if (!bll.IsExistChild (key))
            return null;
        JsonArray jyArray = new JsonArray();

       
        DataTable dt = bll.GetNav(key);
        foreach (DataRow dr in dt.Rows)
        {
            if (hide && !Convert.ToBoolean(dr[disk_Catalog_DAL.dc_show].ToString()))
                continue;
            JsonObject jynd = new JsonObject();
            jynd.Accumulate("id", dr[disk_Catalog_DAL.dc_id].ToString());
            jynd.Accumulate("text", dr[disk_Catalog_DAL.dc_name].ToString());
            JsonArray ary = BuildNav(new Guid(dr[disk_Catalog_DAL.dc_id].ToString()));
            if (ary != null)
            {
                jynd.Accumulate("children", ary);
            }
            jynd.Accumulate("iconCls", "icon-folderManager");
            jynd.Accumulate("state", "open");
            jyArray.Add(jynd);
        }
        return jyArray;
    }
   
}
