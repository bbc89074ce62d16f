/*
 * Code-behind for the page that Register transfers to after registration or when CheckDefault gets
 * state 3; Page_Load does nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using WebDisk_BLL;
using WebDisk_Model;
using disk_Common;

public partial class regsiter_RegisterComplete : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
