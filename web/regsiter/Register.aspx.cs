/*
 * Registers this installation and creates its first administrator account. On the first load,
 * CheckDefault asks RegisterClient for the current state and either shows its message or moves to
 * RegisterComplete. On submit, btnSubmit_Click stops if the online key check succeeds. Otherwise
 * it creates an admin user from the form and sends the machine identifier and contact details to
 * the registration server. If the server refuses, it deletes that user again, so a failed
 * registration leaves no account behind.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using regsiter;

using WebDisk_BLL;
using WebDisk_Model;
using disk_Common;

namespace Project25175
{
	public  class Register : System.Web.UI.Page
	{
        /// <summary>
        /// These are protected fields whose names match control ids in the page markup; ASP.NET
        /// assigns the parsed controls to them.
        /// </summary>
        protected regsiter_RHead RHead;
        protected RequiredFieldValidator rfvCustName;
        protected TextBox TxtCustName;
        protected RequiredFieldValidator rfvTxtContacts;
        protected TextBox TxtContacts;
        protected RequiredFieldValidator rfvQQ;
        protected TextBox TxtQQ;
        protected RequiredFieldValidator rfvTxtTelePhone;
        protected TextBox TxtTelePhone;
        protected RequiredFieldValidator rfvTxtEmail;
        protected TextBox TxtEmail;
        protected RequiredFieldValidator rfvt_user;
        protected RegularExpressionValidator revtxtu_user;
        protected TextBox txtt_user;
        protected RequiredFieldValidator rfvt_pass;
        protected TextBox txtt_pass;
        protected CompareValidator cbpass;
        protected TextBox txtt_pass2;
        protected TextBox txtNewQuestion;
        protected RequiredFieldValidator rfvNewQuestion;
        protected TextBox txtNewAnswer;
        protected RequiredFieldValidator rfvNewAnswer;
        protected Button btnSubmit;
        protected HtmlForm from1;
        protected regsiter_RFooter RFooter;

        /// <summary>
        /// Supplies GetMAC, whose result is split on '|' in both CheckDefault and btnSubmit_Click.
        /// </summary>
        private regsiter.ClientFunction sf = new regsiter.ClientFunction();
        //设置产品代码
        private RegisterClient registerclient = new RegisterClient("A005");//云存储系统

		protected void Page_Load(object sender, System.EventArgs e)
		{
            if (!Page.IsPostBack)
            {
                CheckDefault();
            }
		}



        protected void CheckDefault()
        {
            string err = string.Empty;
            string mac = sf.GetMAC();
            string[] sa = mac.Split('|');
            int checkstatue = registerclient.CheckState(out err);

            // State 2 shows the message CheckState returned in err. Any state other than 2 or 3
            // leaves the form to be filled in.
            if (checkstatue == 2)
            {
                MessageBox.Show(this, err);
            }
            else if (checkstatue == 3)//如果试用版到期，转到注册页面
            {
                Server.Transfer("RegisterComplete.aspx",true);
            }
        }

    

        //注册保存
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            string result = "";
            //检查序列号，如果序列号已毕保存，直接返回，不保存。
            if (registerclient.CheckKeyOnline(out result))
            {
                return;
            }
            //发送注册--服务器返回是否注册成功
            bool registeriii = true;
            string miilstr = sf.GetMAC();
            // An empty machine string stops registration before any account is saved.
            if (string.IsNullOrEmpty(miilstr))
            {
                MessageBox.Show(this, "无法申请授权！");
                return;
            }
            string localIp = Request.Url.Host.ToString();
            // The machine string must contain a '|': its first part is sent as Macs and its second
            // as mM. Without a '|', mm[1] throws.
            string[] mm = miilstr.Split('|');
            string mM = mm[1];
            string Macs = mm[0];

            string cs_name = TxtCustName.Text.ToString();
            
            // The host name of the current request is sent as the unit name.
            string pcd_UnitName = localIp;
            string cat_name = TxtContacts.Text.ToString();
            string cfg_ContactQQ = TxtQQ.Text.ToString();
            string cfg_ContactTel = TxtTelePhone.Text.ToString();
            string cfg_ContactEmail = TxtEmail.Text.ToString();
            string mystr = "";



            string P25175_UrAnswer = PageValidate.InputText(txtNewAnswer.Text.Trim(), 100);
            string P25175_UrQuestion = PageValidate.InputText(txtNewQuestion.Text.Trim(), 100);
            string P25175_UrUser = PageValidate.InputText(txtt_user.Text.Trim(), 50);
            string P25175_UrPass = PageValidate.InputText(txtt_pass.Text.Trim(), 100);

            disk_user_BLL userbll = new disk_user_BLL();
            // Duplicate user names are rejected before anything is written.
            if (userbll.isExistUser(P25175_UrUser))
            {
                MessageBox.Show(this, "用户名已存在，请重新填写！");
                return;
            }

            disk_user_Model model = new disk_user_Model();
            model.ur_id = Guid.NewGuid();
            model.ur_name = cs_name;
            model.ur_user = P25175_UrUser;
            model.ur_pass = P25175_UrPass;
            // The registering user becomes an administrator who may log in, so the admin Header
            // shows them every link.
            model.ur_isLogin = true;
            model.ur_isAdmin = true;
            model.ur_tip = P25175_UrQuestion;
            model.ur_phone = cfg_ContactTel;
            // ur_tip and ur_Answer are the question and answer that RPReply later uses for
            // password recovery.
            model.ur_Answer = P25175_UrAnswer;
            model.ur_note = string.Empty;
            model.ur_cdate = DateTime.Now;

            // The account is saved before the server is contacted, so it can be removed by id if
            // registration fails.
            if (!userbll.Add(model))
            {
                MessageBox.Show(this, "保存账号失败！");
                return;
            }

            bool regisok = registerclient.RegisterServer(mM, Macs, cs_name, pcd_UnitName, cat_name, cfg_ContactQQ, cfg_ContactTel, cfg_ContactEmail, out mystr);
            //注册成功转向完成注册页面，失败提示

            if (regisok)
            {
                Server.Transfer("RegisterComplete.aspx", true);
            }
            else
            {
                // Removes the account created above, then shows the server's reply from mystr.
                userbll.DeleteItem(model.ur_id);
                MessageBox.Show(this, mystr);
                return;
            }
        }
	}
}
