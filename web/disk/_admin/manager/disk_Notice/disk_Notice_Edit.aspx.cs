/*
 * Edits one existing notice in a popup window. The first GET reads the id parameter into
 * ViewState, loads the notice and fills the title, the message and the two checkboxes. A later
 * submit reloads the same record by that ViewState key, copies the edited values over it and saves
 * it with Update.
 */
using System;

public class disk__admin_manager_disk_Notice_disk_Notice_Edit : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.WebControls.TextBox txtn_title;
    protected System.Web.UI.WebControls.RequiredFieldValidator rfvn_title;
    protected System.Web.UI.WebControls.CheckBox chkn_top;
    protected System.Web.UI.WebControls.CheckBox chkn_open;
    protected CKEditor.NET.CKEditorControl txtn_message;
    protected System.Web.UI.WebControls.Button btnSubmit;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
       
        if (!IsPostBack)
        {
            if (Request["id"] != null)
            {
                // The key is kept in ViewState so btnSubmit_Click can find the record on postback,
                // because the query string is not read again then.
                ViewState["key"] = Request["id"].ToString();
                WebDisk_BLL.disk_Notice_BLL bll = new WebDisk_BLL.disk_Notice_BLL();
                WebDisk_Model.disk_Notice_Model model = bll.GetModel(new Guid(ViewState["key"].ToString()));

                this.txtn_title.Text = model.n_title != null ? model.n_title.ToString() : string.Empty;
                this.txtn_message.Text = model.n_message != null ? model.n_message.ToString() : string.Empty;
                this.chkn_top.Checked = model.n_top;
                this.chkn_open.Checked = model.n_open;

            }
            else
            {
                Response.Write("无效参数！");
                Response.End();
            }
        }
    }

    /// <summary>
    /// 保存记录
    /// </summary>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // Titles over 100 characters are rejected with a message showing the current length,
        // before any database call is made.
        if (this.txtn_title.Text.Length > 100)
        {
            disk_Common.MessageBox.Show(this.Page, "标题最多只能填写100个字符！当前" + txtn_title.Text.Length + "字符");
            return;
        }
        string n_title = disk_Common.PageValidate.InputText(txtn_title.Text, 100);
       string n_message = this.txtn_message.Text;
       bool n_top = chkn_top.Checked;
       bool n_open = chkn_open.Checked;

        WebDisk_BLL.disk_Notice_BLL bll = new WebDisk_BLL.disk_Notice_BLL();

        WebDisk_Model.disk_Notice_Model model = bll.GetModel(new Guid(ViewState["key"].ToString()));

        model.n_title = n_title;
        model.n_message = n_message;
        model.n_top = n_top;
        model.n_open = n_open;
        // n_cdate is reset to the current time on every save, so editing a notice moves its stored
        // date forward.
        model.n_cdate =System.DateTime.Now;

        bool result = bll.Update(model);
        if (result)
        {
            // On success the popup closes itself and asks the window that opened it to reload.
            disk_Common.MessageBox.ResponseScript(this, "window.close();window.opener.reload();");
        }
        else
        {
            disk_Common.MessageBox.Show(this, "错误！保存失败");
        }

    }
}
