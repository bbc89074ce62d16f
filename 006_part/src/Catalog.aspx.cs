using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class disk__admin_manager_disk_Catalog : System.Web.UI.Page
{
    /// <summary>
    /// The markup reads these strings directly, so each value must stay "true" or "false" in
    /// lowercase.
    /// </summary>
    public string add = "false";
    public string edit = "false";
    public string remove = "false";

}
