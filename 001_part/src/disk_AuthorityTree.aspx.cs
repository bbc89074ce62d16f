using System.Data.Common;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WebDisk_BLL;
using WebDisk_DAL;
using WebDisk_Model;
using disk_Common;

public partial class disk__admin_manager_disk_AuthoritySet_disk_AuthorityTree : System.Web.UI.Page
{
    /// <summary>
    /// Starts as an empty string rather than null, so reading it before anything assigns it gives
    /// an empty string.
    /// </summary>
    public string uid = string.Empty;
}
