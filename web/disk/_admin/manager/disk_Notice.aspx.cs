/*
 * Page_Load asks disk_user_BLL which notice add, delete and edit rights the current user has. It
 * sets each string flag to "true" only if the returned list contains that flag's own right code.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using disk_Common;
using WebDisk_BLL;

public partial class disk__admin_manager_disk_Notice : System.Web.UI.Page
{
    /// <summary>
    /// Each flag stays "false" unless Page_Load finds its right in the list.
    /// </summary>
    public string add = "false";
    public string edit = "false";
    public string remove = "false";

    /// <summary>
    /// 按当前用户的权限设置添加、修改、删除按钮
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // The result is a list of right codes that is tested with Contains.
        List<string> authority = new disk_user_BLL().IsExistAuthority(Authority.Or, false,
            Authority.disk_Notice_Add, Authority.disk_Notice_Delete, Authority.disk_Notice_Edit);
        if (authority.Contains(Authority.disk_Notice_Add)) this.add = "true";
        if (authority.Contains(Authority.disk_Notice_Edit)) this.edit = "true";
        if (authority.Contains(Authority.disk_Notice_Delete)) this.remove = "true";
    }
}
