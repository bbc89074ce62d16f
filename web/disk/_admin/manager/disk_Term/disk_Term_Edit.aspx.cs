/*
 * Edits the name of one term record. The first load reads the id from the query string, keeps it
 * in view state and fills the text box. The submit button then reloads that record, replaces only
 * its name and saves it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WebDisk_BLL;
using Jayrock.Json;
using WebDisk_Model;
using disk_Common;

public partial class disk__admin_manager_disk_Term_disk_Term_Edit : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request["id"] != null)
            {
                // btnSubmit_Click takes the key from here on the postback, not from the request.
                this.ViewState["key"] = Request["id"].ToString();
                disk_Term_BLL bll = new disk_Term_BLL();
                disk_Term_Model model = bll.GetModel(new Guid(this.ViewState["key"].ToString()));
                txtt_name.Text = model.t_name != null ? model.t_name.ToString() : string.Empty;
            }
            else
            {
                Response.Write("无效参数！");
                Response.End();
            }
        }
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // A name over 50 characters stops the save after showing the current length, while exactly
        // 50 passes.
        if (txtt_name.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "学期最多只能填写50个字符！当前" + txtt_name.Text.Length + "字符");
            return;
        }

        string t_name = PageValidate.InputText(txtt_name.Text, 50);
        disk_Term_BLL bll = new disk_Term_BLL();
        // Reloading the stored record keeps its other fields as saved, so only t_name changes.
        disk_Term_Model model = bll.GetModel(new Guid(this.ViewState["key"].ToString()));
        model.t_name = t_name;
        bool result = bll.Update(model);
        if (result)
        {
            // On success the popup closes and asks the window that opened it to reload.
            MessageBox.ResponseScript(this, "window.close();window.opener.reload();");
        }
        else
        {
            MessageBox.Show(this, "错误！保存失败");
        }
    }

}
