/*
 * On the first request, Page_Load reads the page size from config entry 3 and stores the current
 * term's id in CurrentTerm. bindTerm builds the term list text, headed by a "全部学期" entry,
 * separately from Page_Load.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WebDisk_BLL;
using WebDisk_Model;
using disk_Common;

public partial class disk__admin_manager_disk_main : System.Web.UI.Page
{
    /// <summary>
    /// Read from config entry 3; becomes 0 if its value text is not a number, because a failed
    /// TryParse writes 0.
    /// </summary>
    public int pagesize = 20;
    public string CurrentTerm = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        // A new page instance is built for each request, so on a postback pagesize stays 20 and
        // CurrentTerm stays empty.
        if (!IsPostBack)
        {
            disk_Config_BLL configBll = new disk_Config_BLL();
            disk_Config_Model configModel = configBll.GetModel(3);
            int.TryParse(configModel.c_value, out pagesize);

            disk_Term_BLL termBll = new disk_Term_BLL();
            var termModel = termBll.getCurrentTerm();
            // With no current term, CurrentTerm stays the empty string.
            if (termModel != null)
            {
                CurrentTerm = termModel.t_id.ToString();
            }
        }
    }
    public string bindTerm()
    {
        StringBuilder sb = new StringBuilder();
        disk_Term_BLL tBll = new disk_Term_BLL();
        // The current term is fetched again here rather than read from CurrentTerm, so the list
        // also gets it on postbacks.
        var currentTerm = tBll.getCurrentTerm();
        if (currentTerm != null)
        {
            // When a current term exists, its id is passed as an extra argument. Otherwise the
            // shorter overload below is used.
            StaticOper.FillSBDWList(tBll.Fill(), sb, "全部学期", currentTerm.t_id.ToString());
        }
        else
        {
            StaticOper.FillSBDWList(tBll.Fill(), sb, "全部学期");
        }
        return sb.ToString();
    }
}
