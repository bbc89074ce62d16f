/*
 * Page_Load is empty, so this code-behind adds no server-side work to the page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class disk__admin_manager_disk_Term : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
