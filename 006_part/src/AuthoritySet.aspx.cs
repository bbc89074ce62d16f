using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class disk__admin_manager_disk_AuthoritySet : System.Web.UI.Page
{
    /// <summary>
    /// These page-level strings default to "false" and are written unchanged into the markup.
    /// </summary>
    public string add = "false";
    public string edit = "false";
    public string remove = "false";
}
