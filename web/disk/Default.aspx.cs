/*
 * Default page whose load handler has an empty postback branch and whose button handler does
 * nothing, so the page only renders its markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;

/// <summary>
/// 默认主页
/// </summary>
public partial class disk_Default : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack)
        {
        }
    }

    protected void Button1_Click(object sender, EventArgs e)
    {

    }
}
