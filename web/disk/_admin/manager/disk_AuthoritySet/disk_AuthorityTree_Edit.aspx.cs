/*
 * Page class whose only members are three public string fields, name, note and asid, each
 * initialised to an empty string.
 */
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

public partial class disk__admin_manager_disk_AuthoritySet_disk_AuthorityTree_Edit : System.Web.UI.Page
{
    public string name = string.Empty;
    public string note = string.Empty;
    public string asid = string.Empty;
}
