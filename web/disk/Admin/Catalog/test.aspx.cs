/*
 * Builds the same flattened catalog tree as the list page and binds it to rpt_catFather, passing
 * the admin's add, edit and delete rights to the markup as the text true or false. initPage starts
 * from the top-level entries at depth 0, and BindChild recurses into each entry's children. Every
 * row carries its depth in the state column and appears right after its parent. No indent column
 * is added and no delete or visibility actions are handled.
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

public partial class disk_Admin_Catalog_test : System.Web.UI.Page
{
    /// <summary>
    /// Filled by initPage and bound to the repeater as the result.
    /// </summary>
    DataTable dt3;
    disk_Catalog_BLL bll = new disk_Catalog_BLL();
    int count = 1;

    protected void Page_Load(object sender, EventArgs e)
    {
        WebDisk_BLL.disk_user_BLL hkqBll = new WebDisk_BLL.disk_user_BLL();
        List<string> authority = hkqBll.IsExistAuthority(Authority.Or, false,
                                                          Authority.disk_Catalog_Add,
                                                          Authority.disk_Catalog_Delete,
                                                          Authority.disk_Catalog_Edit);
        // Each right sets its own flag, so an admin with only the delete right gets remove true
        // and the other two false.
        if (authority.Contains(Authority.disk_Catalog_Add))
        {
            this.add = "true";
        }
        if (authority.Contains(Authority.disk_Catalog_Delete))
        {
            this.remove = "true";
        }
        if (authority.Contains(Authority.disk_Catalog_Edit))
        {
            this.edit = "true";
        }
        // Binds the tree on every request, postbacks included.
        initPage();
    }

    /// <summary>
    /// 初始化页面
    /// </summary>
    private void initPage()
    {
        DataTable dt = bll.GetNav(Guid.Empty);
        dt.Columns.Add("state", typeof(int));
        // Cloned after adding state, so the result table carries that column too.
        dt3 = dt.Clone();
        foreach (DataRow dr in dt.Rows)
        {
            dr["state"] = 0; //第二层目录
            dt3.ImportRow(dr);
            // The row is imported before its subtree is merged, keeping children directly under
            // their parent.
            DataTable dt2 = this.BindChild(new Guid(dr[disk_Catalog_DAL.dc_id].ToString()), 0);
            if (dt2 != null)
            {
                dt3.Merge(dt2);
            }
        }
        this.rpt_catFather.DataSource = dt3;
        this.rpt_catFather.DataBind();
    }

    /// <summary>
    /// 绑定分类
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    DataTable BindChild(Guid key,int state)
    {
        // Null for an entry without children stops the recursion and tells the caller there is
        // nothing to merge.
        if (!bll.IsExistChild(key))
            return null;
        DataTable dtTemp = bll.GetNav(key);
        dtTemp.Columns.Add("state", typeof(int));
        DataTable dt2 = null;
        dt2 = dtTemp.Clone();
        foreach (DataRow dr in dtTemp.Rows)
        {
            // One level deeper than the caller's state: a top-level entry's children get 1.
            dr["state"] = state + 1;
            dt2.ImportRow(dr);
            // The local dt3 here hides the field, keeping each subtree separate until it is merged
            // into its parent's table.
            DataTable dt3 = this.BindChild(new Guid(dr[disk_Catalog_DAL.dc_id].ToString()), int.Parse(dr["state"].ToString()));
            if (dt3 != null)
            {
                dt2.Merge(dt3);
            }

        }
        return dt2;
    }
    /// <summary>
    /// Default to false; Page_Load sets each to true only when the matching right is present.
    /// </summary>
    public string add = "false";
    public string edit = "false";
    public string remove = "false";
}
