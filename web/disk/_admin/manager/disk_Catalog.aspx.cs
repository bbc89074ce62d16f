/*
 * Page_Load queries disk_user_BLL for the catalog add, delete and edit rights of the current user.
 * It turns each string flag to "true" only when its own right code appears in the returned list.
 */
using System;
using System.Collections.Generic;
using WebDisk_BLL;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class disk__admin_manager_disk_Catalog : System.Web.UI.Page
{
    /// <summary>
    /// These start as "false" for each new page instance, so a right the user lacks stays "false".
    /// </summary>
    public string add = "false";
    public string edit = "false";
    public string remove = "false";

    /// <summary>
    /// 按当前用户的权限设置添加、修改、删除按钮
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Authority.Or and false are passed through unchanged with the three right codes.
        List<string> authority = new disk_user_BLL().IsExistAuthority(Authority.Or, false,
            Authority.disk_Catalog_Add, Authority.disk_Catalog_Delete, Authority.disk_Catalog_Edit);
        if (authority.Contains(Authority.disk_Catalog_Add)) this.add = "true";
        if (authority.Contains(Authority.disk_Catalog_Edit)) this.edit = "true";
        if (authority.Contains(Authority.disk_Catalog_Delete)) this.remove = "true";
    }

}
