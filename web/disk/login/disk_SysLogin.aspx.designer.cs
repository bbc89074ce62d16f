public partial class disk_login_disk_SysLogin
{
    protected global::System.Web.UI.WebControls.TextBox txtUsername;

    protected global::System.Web.UI.WebControls.TextBox txtPassword;

    protected global::System.Web.UI.WebControls.TextBox txtValidCode;

    protected global::System.Web.UI.WebControls.Label labTs;
}
