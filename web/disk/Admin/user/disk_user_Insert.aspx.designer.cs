public partial class disk_Admin_user_disk_user_Insert
{
    protected global::disk_Admin_config_Header Header;

    protected global::System.Web.UI.WebControls.TextBox txtname;

    protected global::System.Web.UI.WebControls.TextBox txtuser;

    protected global::System.Web.UI.WebControls.TextBox txtpassword;

    protected global::System.Web.UI.WebControls.CheckBox chkur_isLogin;

    protected global::System.Web.UI.WebControls.CheckBoxList dllAuthority;

    protected global::System.Web.UI.WebControls.TextBox txt_content;

    protected global::System.Web.UI.WebControls.Button BtnSubmit;
}
