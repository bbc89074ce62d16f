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
    /// The flags are strings rather than bools so the page markup can write them straight out as
    /// lowercase true or false.
    /// </summary>
    public string add = "false";
    public string edit = "false";
    public string remove = "false";
}
