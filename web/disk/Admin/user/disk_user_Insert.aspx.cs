/*
 * Creates a new user account. The first load fills a list with every authority set, ordered by
 * creation date. On submit, the name lengths are checked, an existing user name is rejected, and a
 * model is built with a fresh Guid and ur_isAdmin false. One transaction then inserts the user
 * plus one link row per selected set. A failed insert rolls back, and no links are written.
 */
using System;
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

public partial class disk_Admin_user_disk_user_Insert : System.Web.UI.Page
{
   
    /// <summary>
    /// Requires disk_User_ADD, unlike the edit pages, which require disk_User_Edit.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        #region 权限检测
        new disk_user_BLL().IsExistAuthority(Authority.AND, false, Authority.disk_User_ADD);
        disk_user_BLL.AdminNotLoginBack();
        #endregion

        // Items are added only on first load. On postback, the submitted selection is read from
        // these same items.
        if (!IsPostBack)
        {
            MyFrom f = new MyFrom(disk_AuthoritySet_DAL.TableName);
            MyQuery query = new MyQuery(f);
            query.AddColumn(disk_AuthoritySet_DAL.as_id);
            query.AddColumn(disk_AuthoritySet_DAL.as_name);
            query.AddOrder(disk_AuthoritySet_DAL.as_cdate);
            disk_AuthoritySet_BLL bll = new disk_AuthoritySet_BLL();
            System.Data.DataTable dt = bll.Query(query);

            foreach (System.Data.DataRow dr in dt.Rows)
            {
                System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem();
                li.Value = dr[disk_AuthoritySet_DAL.as_id].ToString();
                li.Text = dr[disk_AuthoritySet_DAL.as_name].ToString();
                dllAuthority.Items.Add(li);
            }
        }
    }
    protected void BtnSubmit_Click(object sender, EventArgs e)
    {
        // Raw lengths are checked before InputText, so 51 characters shows the count and returns
        // without saving.
        if(txtname.Text.Length>50)
        {
            MessageBox.Show(this.Page,"姓名最多只能填写50个字符！当前"+txtname.Text.Length+"字符");
            return;
        }
        if(txtuser.Text.Length>50)
        {
            MessageBox.Show(this.Page,"用户名最多只能填写50个字符！当前"+txtuser.Text.Length+"字符");
            return;
        }
        string ur_name = PageValidate.InputText(txtname.Text,50);
        string ur_user = PageValidate.InputText(txtuser.Text, 50);
        string ur_pass = PageValidate.InputText(txtpassword.Text,50);
        bool ur_isLogin = chkur_isLogin.Checked;
        // Always false, so every account made here passes the list page's non-admin filter.
        bool ur_isAdmin = false;
        string content = txt_content.Text;
        disk_user_Model model = new disk_user_Model();
        disk_user_BLL bll = new disk_user_BLL();

        // The name check runs before the transaction opens, on its own query.
        if (bll.isExist(disk_user_DAL.ur_user, disk_user_DAL.ur_userParam(), ur_user))
        {
            MessageBox.Show(this.Page, string.Format("错误：用户名{0}已存在！", ur_user));
            return;
        }

        // The id is generated here so that the link rows below can reference it before the commit.
        model.ur_id = Guid.NewGuid();
        model.ur_name = ur_name;
        model.ur_user = ur_user;
        model.ur_pass = ur_pass;//disk_user_DAL.Add 加密
        model.ur_isLogin = ur_isLogin;
        model.ur_isAdmin = ur_isAdmin;
        model.ur_cdate = DateTime.Now;
        model.ur_note = content;

        using (SqlConnection conn = new SqlConnection(disk_DBUtility.WebConnection.ConnectionString))
        {
            conn.Open();
            SqlTransaction tran = conn.BeginTransaction();

            //插入此用户
            bool sqlState = bll.Add(model, tran);

            //保存设置
            disk_UserAs_BLL bll2 = new disk_UserAs_BLL();
            // Links are written only after the user insert reports success, all on the same
            // transaction.
            if (sqlState)
            {
                //增加此用户的权限设置
                for (int i = 0; i < dllAuthority.Items.Count; i++)
                {

                    if (dllAuthority.Items[i].Selected)
                    {
                        disk_UserAs_Model model2 = new disk_UserAs_Model();
                        model2.uas_id = Guid.NewGuid();
                        model2.uas_asid = new Guid(dllAuthority.Items[i].Value);
                        model2.uas_uid = model.ur_id;
                        model2.uas_cdate = DateTime.Now;
                        bll2.Add(model2, tran);
                    }
                }

                // Commit precedes the redirect message, so the list page shows the new user.
                tran.Commit();
                MessageBox.ShowAndRedirect(this.Page, "保存成功", "/disk/Admin/user/disk_user_List.aspx");
            }
            else
            {
                // Rolling back undoes the failed insert; the form stays filled for another try.
                tran.Rollback();
                MessageBox.Show(this.Page, "错误！保存失败");
            }
        }
    }
}
