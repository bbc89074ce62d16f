/*
 * Logs the admin out by replacing the disk_user_BLL.Key cookie with an empty one that expired a
 * day ago, then redirecting to the login page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;

public partial class disk_Admin_Exit : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        HttpCookie aCookie = new HttpCookie(WebDisk_BLL.disk_user_BLL.Key, "");
        aCookie.Expires = DateTime.Now.AddDays(-1);//此句很重要，设置Cookie失效，等于清除该Cookie   
        Response.Cookies.Add(aCookie);
        Response.Redirect("/disk/Admin/AdminLogin.aspx");
    }
}
