/*
 * Creates new notices from a popup form. Both buttons call Save, which checks the title length,
 * builds a model with a fresh Guid and the current time and passes it to Add. The buttons then
 * differ only in whether the popup closes before the opener reloads.
 */
using System;
using Jayrock.Json;


public class disk__admin_manager_disk_Notice_disk_Notice_Insert : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.WebControls.TextBox txtn_title;
    protected System.Web.UI.WebControls.RequiredFieldValidator rfvn_title;
    protected System.Web.UI.WebControls.CheckBox chkn_top;
    protected System.Web.UI.WebControls.CheckBox chkn_open;
    protected CKEditor.NET.CKEditorControl txtn_message;
    protected System.Web.UI.WebControls.Button btnSubmit;
    protected System.Web.UI.WebControls.Button btnClose;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// 添加记录
    /// </summary>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
       // Save returns 1 when the notice is added, 2 when Add fails and 3 when the title is too
       // long. Code 3 needs no handling here because Save has already shown its message.
       int result= Save();

         if (result ==1)
            {
                // The window stays open, so each further click inserts another record with a new
                // Guid.
                disk_Common.MessageBox.ResponseScript(this, "window.opener.reload('last');");
            }
            else if (result == 2)
            {
                disk_Common.MessageBox.Show(this, "错误！保存失败");
            } 
    }
    
    /// <summary>
    /// 保存并关闭
    /// </summary>
    protected void btnClose_Click(object sender, EventArgs e)
    {
        int result = Save();

        if (result == 1)
        {
            disk_Common.MessageBox.ResponseScript(this, "window.close();window.opener.reload('last');");
        }
        else if (result == 2)
        {
            disk_Common.MessageBox.Show(this, "错误！保存失败");
        } 
    }

    private int  Save()
    {
        if (this.txtn_title.Text.Length >100)
        {
            disk_Common.MessageBox.Show(this.Page,"标题最多只能填写100个字符！当前"+ txtn_title.Text.Length +"字符");
            // Returning 3 lets both buttons skip their own success and failure handling, since the
            // length message is already shown.
            return 3;
        }
        string n_title = disk_Common.PageValidate.InputText(txtn_title.Text, 100);
       string n_message = this.txtn_message.Text;
       bool n_top = chkn_top.Checked;
       bool n_open = chkn_open.Checked;

        WebDisk_Model.disk_Notice_Model file_model = new WebDisk_Model.disk_Notice_Model();
        WebDisk_BLL.disk_Notice_BLL file_BLL = new WebDisk_BLL.disk_Notice_BLL();	

        file_model.n_id = Guid.NewGuid();
        file_model.n_title = n_title;
        file_model.n_message = n_message;
        file_model.n_top = n_top;
        file_model.n_open = n_open;
        // n_cdate records the creation time from the server clock.
        file_model.n_cdate =System.DateTime.Now;

        bool result = file_BLL.Add(file_model);
        if (!result)
        {
            return 2;
        }
        else
        {
            return 1;
        }
    }
}
