public partial class disk_Admin_ResourceFile_disk_Down
{
    protected global::System.Web.UI.WebControls.Label labName;

    protected global::System.Web.UI.WebControls.Label labPath;

    protected global::System.Web.UI.WebControls.Literal litNote;

    protected global::System.Web.UI.WebControls.HiddenField hfAvgScore;

    protected global::System.Web.UI.WebControls.HiddenField hfDid;

    protected global::System.Web.UI.WebControls.HiddenField hfScore;

    protected global::System.Web.UI.WebControls.TextBox txtPj;

    protected global::System.Web.UI.WebControls.Repeater rptList;

    protected global::Stubs.Pager PagerButtom;
}
