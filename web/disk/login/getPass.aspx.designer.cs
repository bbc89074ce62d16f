public partial class disk_login_getPass
{
    protected global::System.Web.UI.WebControls.Panel namePanel;

    protected global::System.Web.UI.WebControls.TextBox txtUserName;

    protected global::System.Web.UI.WebControls.Panel twPanel;

    protected global::System.Web.UI.WebControls.Literal litContent;

    protected global::System.Web.UI.WebControls.TextBox txthd;

    protected global::System.Web.UI.WebControls.Panel updatePanel;

    protected global::System.Web.UI.WebControls.TextBox txtur_pass;

    protected global::System.Web.UI.WebControls.TextBox txtPass2;
}
