/*
 * Adds a new term from a popup form. Both buttons run Save, which returns 1 on success, 2 when Add
 * fails and 3 when the name is too long. btnSubmit keeps the popup open and btnClose also closes
 * it, and after a success both ask the opener to reload with 'last'.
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
using disk_Common;
using WebDisk_Model;
using disk_DBUtility;
using System.Data.Common;

public partial class disk__admin_manager_disk_Term_disk_Term_Insert : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        int resultValue = Save();
        // Code 3 needs nothing here because Save has already shown its length message.
        if (resultValue == 1)
        {
            MessageBox.ResponseScript(this, "window.opener.reload('last');");
                
        }
        else if (resultValue == 2)
        {
            MessageBox.Show(this, "错误！保存失败");
        }
    }

    protected void btnClose_Click(object sender, EventArgs e)
    {
        int resultValue = Save();
        if (resultValue == 1)
        {
            MessageBox.ResponseScript(this, "window.close();window.opener.reload('last');");
        }
        else if (resultValue == 2)
        {
            MessageBox.Show(this, "错误！保存失败");
        }
    }


    /// <summary>
    /// 数据保存
    /// 返回值  1：成功 2：保存失败 3：数据有误
    /// </summary>
    private int Save()
    {

        // The length is checked on the raw text before InputText runs, so 51 characters are
        // refused with a message instead of being saved shortened.
        if (txtt_name.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "学期最多只能填写50个字符！当前" + txtt_name.Text.Length + "字符");
            return 3;
        }



        string t_name = PageValidate.InputText(txtt_name.Text, 50);

        disk_Term_Model model = new disk_Term_Model();
        disk_Term_BLL bll = new disk_Term_BLL();

        // Each term gets a fresh Guid key, and a new term never starts as the current one.
        model.t_id = Guid.NewGuid();
        model.t_name = t_name;

        model.t_current = false;
        bool result = bll.Add(model);
        if (!result)
        {
            return 2;
        }
        return 1;

    }
}
