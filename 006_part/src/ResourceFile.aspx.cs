using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WebDisk_BLL;
using disk_Common;

public partial class disk__admin_manager_disk_ResourceFile : System.Web.UI.Page
{
    public string id = string.Empty;
    public string add = "false";
    public string edit = "false";
    public string remove = "false";

    public string bindTerm()
    {
        StringBuilder sb = new StringBuilder();
        disk_Term_BLL tBll = new disk_Term_BLL();
        // This overload takes true instead of a label and a selected id, so no term starts out
        // chosen here.
        StaticOper.FillSBDWList(tBll.Fill(), sb, true);
        return sb.ToString();
    }
}
