public partial class regsiter_RPReply
{
    protected global::System.Web.UI.WebControls.Literal litOldQuestion;

    protected global::System.Web.UI.WebControls.TextBox txtOldAnswer;

    protected global::System.Web.UI.WebControls.TextBox txtt_user;

    protected global::System.Web.UI.WebControls.TextBox txtt_pass;
}
