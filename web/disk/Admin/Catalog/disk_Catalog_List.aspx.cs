/*
 * Shows the whole catalog tree as one flat, indented list and also answers requests to delete one
 * entry, delete several entries or toggle visibility. Each of those actions ends the response
 * before the tree is bound. Page_Load first asks disk_user_BLL which of the add, delete and edit
 * rights the admin holds, and catDelete and catEdit gate the matching actions. InitPage walks the
 * tree depth first through BindChild, tagging every row with its depth in a state column and
 * turning that depth into indent markup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using disk_Common;
using WebDisk_Model;
using WebDisk_BLL;
using System.Data;
using System.Data.SqlClient;
using WebDisk_DAL;
using disk_DBUtility;
using Jayrock;
using Jayrock.Json;
using Jayrock.Json.Conversion;

public partial class disk_Admin_Catalog_disk_Catalog_List : System.Web.UI.Page
{
    /// <summary>
    /// Shared by InitPage and BindChild for every GetNav and IsExistChild call during one request.
    /// </summary>
    disk_Catalog_BLL bll = new disk_Catalog_BLL();
    int count = 1;
    /// <summary>
    /// Public so the markup can read them; set only in Page_Load from the admin's rights.
    /// </summary>
    public bool catDelete;
    public bool catEdit;

    protected void Page_Load(object sender, EventArgs e)
    {
        WebDisk_BLL.disk_user_BLL hkqBll = new WebDisk_BLL.disk_user_BLL();
        // The returned list is checked with Contains for each of the three rights below.
        List<string> authority = hkqBll.IsExistAuthority(Authority.Or, false,
                                                         Authority.disk_Catalog_Add,
                                                         Authority.disk_Catalog_Delete,
                                                         Authority.disk_Catalog_Edit);

        disk_user_BLL.AdminNotLoginBack();
        //添加功能
        if (authority.Contains(Authority.disk_Catalog_Add))
        {
            this.litCatInsert.Visible = true;
            
        }
        //删除功能
        if (authority.Contains(Authority.disk_Catalog_Delete))
        {
            this.litCatDeleteList.Visible = true;
            this.catDelete = true;
        }
        //修改功能
        if (authority.Contains(Authority.disk_Catalog_Edit))
        {
            //开启子栏目修改
            this.catEdit = true;
        }
        //删除操作
        if (Request["deleteid"] != null && catDelete)
            DeleteNew();
        //批量删除索引
        if (Request["deleteselect"] != null && catDelete)
            DeleteSelect();
        //状态操作
        if (Request["id"] != null && catEdit)
            ChangeShow();
        // Reached only when none of the actions above ran, since each of them ends the response.
        rpt_catFather.DataSource = InitPage();
        rpt_catFather.DataBind();
    }

    private DataTable InitPage()
    {
        // Guid.Empty asks GetNav for the top-level entries, which get depth 0.
        DataTable dt = bll.GetNav(Guid.Empty);
        dt.Columns.Add("state", typeof(int));
        // Cloning after the state column is added gives dt3 the same schema, state included, so
        // ImportRow and Merge keep that column.
        dt3 = dt.Clone();
        foreach (DataRow dr in dt.Rows)
        {
            dr["state"] = 0; //第二层目录
            dt3.ImportRow(dr);
            // Each row is imported before its subtree is merged, so children follow their parent
            // directly in the output order.
            DataTable dt2 = this.BindChild(new Guid(dr[disk_Catalog_DAL.dc_id].ToString()), 0);
            if (dt2 != null)
            {
                dt3.Merge(dt2);
            }
        }
        dt3.Columns.Add("indent", typeof(string));
        foreach (DataRow dr in dt3.Rows)
        {
            for (int i = 0; i < int.Parse(dr["state"].ToString()); i++)
            {
                // Two indent spans per level: a depth 2 row gets four spans, while a top-level row
                // gets none and its indent stays empty.
                dr["indent"] += "<span class='tree-indent'></span><span class='tree-indent'></span>";
            }
        }
        return dt3;
    }

    DataTable dt3;
    /// <summary>
    /// 绑定分类
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    DataTable BindChild(Guid key,int state)
    {
        // Returns null for an entry without children, which the callers treat as nothing to merge;
        // this also ends the recursion.
        if (!bll.IsExistChild(key))
            return null;
        DataTable dtTemp = bll.GetNav(key);
        dtTemp.Columns.Add("state", typeof(int));
        DataTable dt2 = null;
        dt2 = dtTemp.Clone();
        foreach (DataRow dr in dtTemp.Rows)
        {
            // Children sit one level below the given state, so top-level rows (0) have children at
            // 1 and grandchildren at 2.
            dr["state"] = state + 1;
            dt2.ImportRow(dr);
            // This local dt3 hides the field, so each subtree is built in its own table and never
            // touches the result InitPage is filling.
            DataTable dt3 = this.BindChild(new Guid(dr[disk_Catalog_DAL.dc_id].ToString()),int.Parse (dr["state"].ToString()));
            if (dt3 != null)
            {
                dt2.Merge(dt3);
            }
        }
        return dt2;
    }

    private void DeleteNew()
    {
        JsonObject jo = new JsonObject();
        string key = Request["deleteid"];
        disk_Catalog_BLL bll = new disk_Catalog_BLL();
        // An entry with children or resources is refused with state 2 and its name in the message;
        // only an entry with neither reaches DeleteItem.
        if (bll.IsExistChild(new Guid(key)))
        {
            disk_Catalog_Model temp = bll.GetModel(new Guid(key));
            
            jo.Accumulate("state",2);
            jo.Accumulate("data", string.Format("目录[{0}]包含子目录无法删除 请先删除所有子目录！", temp.dc_name));
        }
        else if (bll.isExistResource(new Guid(key)))
        {
            disk_Catalog_Model temp = bll.GetModel(new Guid(key));
            jo.Accumulate("state", 2);
            jo.Accumulate("data", string.Format("目录[{0}]存在资源无法删除 请先删除所有资源！", temp.dc_name));
        }
        else if (bll.DeleteItem (new Guid (key),null))
        {
            jo.Accumulate("state", 1);
        }
        else
        {
            jo.Accumulate("state", -1);
            jo.Accumulate("data", "错误！删除目录失败！");
        }
        // Ends the request so the JSON is the whole response and the tree is not rendered.
        Response.Write(jo);
        Response.End();
    }

    private void DeleteSelect()
    {
        disk_Catalog_BLL bll = new disk_Catalog_BLL();
        JsonObject jo = new JsonObject();
        string keyList = Request["deleteselect"];
        // An empty or blank list is answered with state -1 without touching any entry.
        if (keyList.Trim()==string.Empty)
        {
            jo.Accumulate("state",-1);
            jo.Accumulate("data", "抱歉 无效的参数！");
        }
        else
        {
            // Each id is checked on its own; a refused or failed id is skipped rather than
            // stopping the loop, so later ids can still be deleted.
            string[] keyArray = keyList.Split(new char[] { ',' });
            int deletedCount = 0;
            bool deleted = false;
            foreach (string key in keyArray)
            {
                // A part that is not a GUID throws here and ends the loop.
                Guid guidKey = new Guid(key);
                if (bll.IsExistChild(guidKey))
                {
                    disk_Catalog_Model temp = bll.GetModel(guidKey);
                    jo.Accumulate("state",-1);
                    jo.Accumulate("data", string .Format ("目录[{0}]包含子目录无法删除 请先删除所有子目录！",temp.dc_name));
                    continue;
                }
                if (bll.isExistResource(guidKey))
                {
                    disk_Catalog_Model temp = bll.GetModel(guidKey);
                    jo.Accumulate("state", -1);
                    jo.Accumulate("data", string.Format("目录[{0}]存在资源无法删除 请先删除所有资源！", temp.dc_name));
                    continue;
                }
                deleted = bll.DeleteItem(guidKey, null);
                if (!deleted)
                {
                    disk_Catalog_Model temp = bll.GetModel(guidKey);
                    jo.Accumulate("state", -1);
                    jo.Accumulate("data", string.Format("错误！删除目录[{0}]失败！", temp.dc_name));
                }
                if (deleted)
                {
                    deletedCount++;
                    jo.Accumulate("state", 1);
                    // Each success adds another state 1 with the running total; after two
                    // deletions the latest message reports 2 directories.
                    jo.Accumulate("data", string.Format("已删除{0}个目录！", deletedCount));
                }
            }
        }
        Response.Write(jo);
        Response.End();
    }

    private void ChangeShow()
    {
        string id = Request["id"].ToString();
        string state = Request["state"].ToString();
        disk_Catalog_BLL bll = new disk_Catalog_BLL();
        disk_Catalog_Model model = new disk_Catalog_Model();
        model.dc_id = new Guid(id);
        // Only the exact text true turns visibility on; any other value, including True, turns it
        // off.
        model.dc_show = state.Equals("true");
        bll.UpdateShow(model);
        // Ends with an empty body, so the caller gets nothing back from UpdateShow.
        Response.End();
    }
}
