public partial class RetrievePass_RPUser
{
    protected global::System.Web.UI.WebControls.TextBox txtPhone;
}
