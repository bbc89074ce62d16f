public partial class disk_login_enroll
{
    protected global::System.Web.UI.WebControls.TextBox txtur_name;

    protected global::System.Web.UI.WebControls.TextBox txtur_user;

    protected global::System.Web.UI.WebControls.TextBox txtur_pass;

    protected global::System.Web.UI.WebControls.TextBox txtPass2;

    protected global::System.Web.UI.WebControls.TextBox txttw;

    protected global::System.Web.UI.WebControls.TextBox txthd;
}
