public partial class disk__admin_manager_disk_user_disk_user_insert
{
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    protected global::System.Web.UI.WebControls.TextBox txtur_name;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvur_name;
    protected global::System.Web.UI.WebControls.TextBox txtur_user;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvur_user;
    protected global::System.Web.UI.WebControls.RegularExpressionValidator rev;
    protected global::System.Web.UI.WebControls.TextBox txtur_pass;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvur_pass;
    protected global::System.Web.UI.WebControls.RegularExpressionValidator rvfur_pass;
    protected global::System.Web.UI.WebControls.CheckBoxList dllAuthority;
    protected global::System.Web.UI.WebControls.TextBox txtur_note;
    protected global::System.Web.UI.WebControls.CheckBox chkur_isLogin;
    protected global::System.Web.UI.WebControls.Button btnSubmit;
    protected global::System.Web.UI.WebControls.Button btnClose;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
