/*
 * Edits an existing user account. On first load, the user named by id fills the form, and a list
 * of all authority sets ordered by creation date is built, with the sets the user already holds
 * preselected. On submit, the lengths are checked and the name's uniqueness is checked only if it
 * changed. The stored user is then re-read and the form values are applied. One transaction
 * updates the user and replaces its authority-set links with the selected items. ViewState["key"]
 * carries the user id from load to submit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WebDisk_BLL;
using WebDisk_Model;
using WebDisk_DAL;
using System.Data.SqlClient;
using disk_Common;
using disk_DBUtility;

public partial class disk_Admin_user_disk_user_Edit : System.Web.UI.Page
{
   
    protected void Page_Load(object sender, EventArgs e)
    {
        #region 权限检测
        new disk_user_BLL().IsExistAuthority(Authority.AND, false, Authority.disk_User_Edit);
        disk_user_BLL.AdminNotLoginBack();
        #endregion

        if (!IsPostBack)
        {
            if (Request["id"] != null)
            {
                // BtnSubmit_Click reads the user id back from here on postback.
                ViewState["key"] = Request["id"].ToString();

                // A malformed id throws FormatException here.
                Guid id = new Guid(ViewState["key"].ToString());
                disk_user_BLL bll = new disk_user_BLL();
                disk_user_Model model = bll.GetModel(id);
                // Null name, user and note values show as empty text boxes.
                this.txtname.Text = model.ur_name != null ? model.ur_name.ToString() : string.Empty;
                this.txtuser.Text = model.ur_user != null ? model.ur_user.ToString() : string.Empty;

                this.chkur_isLogin.Checked = model.ur_isLogin;

                this.txt_content.Text = model.ur_note != null ? model.ur_note.ToString() : string.Empty;

                disk_AuthoritySet_BLL bll3 = new disk_AuthoritySet_BLL();
                // Holds as_id values as strings, so an item is preselected only when the stored
                // string equals the row's Guid ToString form exactly.
                List<string> list = bll3.GetUserAuthoritySet(id);

                MyFrom f = new MyFrom(disk_AuthoritySet_DAL.TableName);
                MyQuery query = new MyQuery(f);
                query.AddColumn(disk_AuthoritySet_DAL.as_id);
                query.AddColumn(disk_AuthoritySet_DAL.as_name);
                query.AddOrder(disk_AuthoritySet_DAL.as_cdate);
                System.Data.DataTable dt = bll3.Query(query);

                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem();
                    li.Value = dr[disk_AuthoritySet_DAL.as_id].ToString();
                    li.Text = dr[disk_AuthoritySet_DAL.as_name].ToString();
                    if (list.Contains(li.Value)) li.Selected = true;
                    dllAuthority.Items.Add(li);
                }
            }
            else
            {
                Response.Write("无效参数！");
                Response.End();
            }
        }
    }
    protected void BtnSubmit_Click(object sender, EventArgs e)
    {
        // Raw lengths are checked before InputText. A 51-character name shows the message with
        // "51" and stops the save.
        if (txtname.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "姓名最多只能填写50个字符！当前" + txtname.Text.Length + "字符");
            return;
        }
        if (txtuser.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "用户名最多只能填写50个字符！当前" + txtuser.Text.Length + "字符");
            return;
        }
        string ur_name = PageValidate.InputText(txtname.Text, 50);
        string ur_user = PageValidate.InputText(txtuser.Text, 50);
        string ur_pass = PageValidate.InputText(txtpassword.Text, 50);
        bool ur_isLogin = chkur_isLogin.Checked;
        string content = txt_content.Text;
        disk_user_BLL bll = new disk_user_BLL();
        // Reloads the stored row so that fields not on the form, such as ur_isAdmin and ur_cdate,
        // keep their saved values through Update.
        disk_user_Model model = bll.GetModel(new Guid(ViewState["key"].ToString()));

        // The uniqueness check runs only when the name changed, so saving under the user's own
        // name does not match its own row.
        if (ur_user != model.ur_user)
        {
            if (bll.isExist(disk_user_DAL.ur_user, disk_user_DAL.ur_userParam(), ur_user))
            {
                MessageBox.Show(this.Page, string.Format("错误：用户名{0}已存在！", ur_user));
                return;
            }
        }

        model.ur_name = ur_name;

        model.ur_user = ur_user;
        // A blank password box leaves the stored password untouched.
        if (ur_pass != string.Empty)
            model.ur_pass = EncryptString.Encrypt(ur_pass,EncryptString.passKey);//重置密码
        model.ur_isLogin = ur_isLogin;
        model.ur_note = content;

        using (SqlConnection conn = new SqlConnection(disk_DBUtility.WebConnection.ConnectionString))
        {
            conn.Open();
            SqlTransaction tran = conn.BeginTransaction();
            try
            {

                // If Update reports false, the transaction is rolled back and no links are
                // touched. Otherwise the old links are cleared and the selected ones re-added.
                if (bll.Update(model, tran))
                {
                    disk_UserAs_BLL bll2 = new disk_UserAs_BLL();
                    // Delete-then-insert means any set unselected in the list loses its link on
                    // commit.
                    bll2.DeleteUserAll(model.ur_id, tran);//删除所有的权限设置
                    //增加此用户的权限设置
                    for (int i = 0; i < dllAuthority.Items.Count; i++)
                    {
                        if (dllAuthority.Items[i].Selected)
                        {
                            disk_UserAs_Model model2 = new disk_UserAs_Model();
                            model2.uas_id = Guid.NewGuid();
                            // The item value is the as_id string written at load time.
                            model2.uas_asid = new Guid(dllAuthority.Items[i].Value);
                            model2.uas_uid = model.ur_id;
                            model2.uas_cdate = DateTime.Now;
                            bll2.Add(model2, tran);
                        }
                    }

                    tran.Commit();
                    MessageBox.ShowAndRedirect(this.Page, "保存成功", "/disk/Admin/user/disk_user_List.aspx");
                }
                else
                {
                    tran.Rollback();
                    MessageBox.Show(this, "错误！保存失败");
                }
            }
            catch
            {
                try
                {
                    tran.Rollback();
                }
                catch { }
                throw;
            }
        }
    }
}
