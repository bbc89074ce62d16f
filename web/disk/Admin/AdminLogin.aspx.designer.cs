public partial class disk_Admin_AdminLogin
{
    protected global::System.Web.UI.WebControls.TextBox txtUser;

    protected global::System.Web.UI.WebControls.TextBox txtPass;

    protected global::System.Web.UI.WebControls.TextBox txtCode;
}
