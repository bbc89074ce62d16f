public partial class disk_Admin_config_Header
{
    protected global::System.Web.UI.WebControls.Literal litAuthoritySet;

    protected global::System.Web.UI.WebControls.Literal litUser;

    protected global::System.Web.UI.WebControls.Literal litCatalog;

    protected global::System.Web.UI.WebControls.Literal litResourceFileInsert;

    protected global::System.Web.UI.WebControls.Literal litResourceFile;

    protected global::System.Web.UI.WebControls.Literal litResourceScore;

    protected global::System.Web.UI.WebControls.Literal litResourceComment;

    protected global::System.Web.UI.WebControls.Literal litNotice;

    protected global::System.Web.UI.WebControls.Literal litBackUp;

    protected global::System.Web.UI.WebControls.Label labName;
}
