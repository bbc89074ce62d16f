/*
 * Edits an existing user and that user's authority-set memberships. On first load, Page_Load keeps
 * the id in ViewState, fills the text boxes and lists every authority set, pre-checking the sets
 * the user already holds. btnSubmit_Click reloads the user by that id and validates lengths and
 * name uniqueness. In one transaction it then updates the user and rewrites the memberships from
 * the checked boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using WebDisk_BLL;
using WebDisk_DAL;
using WebDisk_Model;
using disk_DBUtility;

public partial class disk__admin_manager_disk_user_disk_user_edit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        disk_user_BLL disk_user = new disk_user_BLL();
        disk_user.IsExistAuthority(Authority.AND, false, Authority.disk_User_Edit);
        if (!IsPostBack)
        {
            if (Request["id"] != null)
            {
                // btnSubmit_Click reads the key back from ViewState rather than the request, so
                // this must be set on first load; a malformed id makes new Guid throw.
                ViewState["key"] = Request["id"].ToString();
                Guid key = new Guid(ViewState["key"].ToString());

                disk_user_BLL bll = new disk_user_BLL();
                disk_user_Model model = bll.GetModel(key);

                txtur_name.Text = model.ur_name != null ? model.ur_name.ToString() : string.Empty;
                txtur_user.Text = model.ur_user != null ? model.ur_user.ToString() : string.Empty;
                chkur_isLogin.Checked = model.ur_isLogin;
                txtur_note.Text = model.ur_note != null ? model.ur_note.ToString() : string.Empty;

                disk_AuthoritySet_BLL as_bll = new disk_AuthoritySet_BLL();
                // The set ids are held as strings so they can be compared with ListItem.Value,
                // which holds the as_id column as text.
                List<string> asList = as_bll.GetUserAuthoritySet(key);

                //加载权限
                MyFrom fromquery = new MyFrom(disk_AuthoritySet_DAL.TableName);
                MyQuery queryAs = new MyQuery(fromquery);
                queryAs.AddColumn(disk_AuthoritySet_DAL.as_id);
                queryAs.AddColumn(disk_AuthoritySet_DAL.as_name);
                queryAs.AddOrder(disk_AuthoritySet_DAL.as_cdate);

                DataTable dt = as_bll.Query(queryAs);


                foreach (DataRow dr in dt.Rows)
                {
                    ListItem item = new ListItem();
                    item.Value = dr[disk_AuthoritySet_DAL.as_id].ToString();
                    item.Text = dr[disk_AuthoritySet_DAL.as_name].ToString();
                    if (asList.Contains(item.Value))
                    {
                        item.Selected = true;
                    }

                    dllAuthority.Items.Add(item);
                }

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
        // The length checks run on the raw text before InputText, so the message reports the typed
        // length, and each failure returns without saving.
        if (txtur_name.Text.Length > 50)
        {
            disk_Common.MessageBox.Show(this.Page, "姓名最多只能填写50个字符！当前" + txtur_name.Text.Length + "字符");
            return;
        }

        if (txtur_user.Text.Length > 50)
        {
            disk_Common.MessageBox.Show(this.Page, "用户名最多只能填写50个字符！当前" + txtur_user.Text.Length + "字符");
            return;
        }

        if (txtur_note.Text.Length > 255)
        {
            disk_Common.MessageBox.Show(this.Page, "备注最多只能填写255个字符！当前" + txtur_note.Text.Length + "字符");
            return;
        }

        string ur_name = disk_Common.PageValidate.InputText(txtur_name.Text, 50);
        string ur_user = disk_Common.PageValidate.InputText(txtur_user.Text, 50);
        string ur_pass = disk_Common.PageValidate.InputText(txtur_pass.Text, 50);
        bool ur_isLogin = chkur_isLogin.Checked;
        string ur_note = disk_Common.PageValidate.InputText(txtur_note.Text, 255);



        disk_user_Model model = new disk_user_Model();

        disk_user_BLL bll = new disk_user_BLL();
        // The stored record is reloaded, so fields that are not on the form, such as ur_isAdmin
        // and ur_cdate, keep their saved values through Update.
        model = bll.GetModel(new Guid(ViewState["key"].ToString()));
        // The uniqueness check runs only when the user name changed, so an unchanged name does not
        // conflict with the user's own row.
        if (ur_user != model.ur_user)
        {
            if (bll.isExist(disk_user_DAL.ur_user, disk_user_DAL.ur_userParam(), ur_user))
            {

                disk_Common.MessageBox.Show(this.Page, string.Format("错误：用户名{0}已存在！", ur_user));
                return;
            }
        }

        model.ur_name = ur_name;
        model.ur_user = ur_user;
        // An empty password box keeps the stored password. Only a non-empty entry is checked
        // against 16 characters of raw text and encrypted with the shared key before it replaces
        // the stored one.
        if (ur_pass != string.Empty)
        {
            if (txtur_pass.Text.Length > 16)
            {
                disk_Common.MessageBox.Show(this.Page, "密码最多只能填写16个字符！当前" + txtur_pass.Text.Length + "字符");
                return;
            }
            model.ur_pass = disk_Common.EncryptString.Encrypt(ur_pass, disk_Common.EncryptString.passKey);
        }
        model.ur_isLogin = ur_isLogin;

        model.ur_note = ur_note;

        // The user update and the membership rewrite share one connection and transaction, so the
        // user row and its set list change together or not at all.
        using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(disk_DBUtility.WebConnection.ConnectionString))
        {
            conn.Open();

            System.Data.SqlClient.SqlTransaction Tran = conn.BeginTransaction();
            try
            {
                bool isSuccess = bll.Update(model, Tran);
                if (isSuccess)
                {
                    disk_UserAs_BLL u_as_bll = new disk_UserAs_BLL();
                    // Deleting every membership and re-adding only the checked items replaces the
                    // list in full, so clearing all boxes leaves the user with no sets.
                    u_as_bll.DeleteUserAll(model.ur_id, Tran);
                    foreach (ListItem item in dllAuthority.Items)
                    {
                        if (item.Selected)
                        {
                            disk_UserAs_Model u_as_model = new disk_UserAs_Model();
                            u_as_model.uas_id = Guid.NewGuid();
                            u_as_model.uas_asid = new Guid(item.Value);
                            u_as_model.uas_uid = model.ur_id;
                            u_as_model.uas_cdate = DateTime.Now;
                            u_as_bll.Add(u_as_model, Tran);
                        }
                    }

                    Tran.Commit();
                    disk_Common.MessageBox.ResponseScript(this, "window.close();window.opener.reload();");

                }
                else
                {
                    Tran.Rollback();
                    disk_Common.MessageBox.Show(this, "错误！保存失败");
                }
            }
            catch
            {
                try
                {
                    Tran.Rollback();
                }
                catch
                {
                }
                throw;
            }


        }
    }
}
