/*
 * Shows one notice's message: it loads the notice by the id parameter and puts n_message into the
 * Literal as is, and without an id nothing is set.
 */
using System;

public class disk__admin_manager_disk_Notice_disk_Notice_Look : System.Web.UI.Page
{
    protected System.Web.UI.WebControls.Literal litContent;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request["id"] != null)
        {
            WebDisk_BLL.disk_Notice_BLL bll = new WebDisk_BLL.disk_Notice_BLL();
            WebDisk_Model.disk_Notice_Model model = bll.GetModel(new Guid(Request["id"].ToString()));
            this.litContent.Text = model.n_message;
        }
    }
}
