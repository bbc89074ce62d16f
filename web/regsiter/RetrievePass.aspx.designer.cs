public partial class regsiter_RetrievePass
{
    protected global::System.Web.UI.WebControls.TextBox txtt_user;

    protected global::System.Web.UI.WebControls.TextBox txtt_pass;
}
