using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class disk__admin_manager_disk_user : System.Web.UI.Page
{

    /// <summary>
    /// All three action flags start as the string "false"; nothing here sets them to anything else.
    /// </summary>
    public string add = "false";
    public string edit = "false";
    public string remove = "false";
}
