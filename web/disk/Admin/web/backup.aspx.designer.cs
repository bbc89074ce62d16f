public partial class disk_Admin_web_backup
{
    protected global::disk_Admin_config_Header Header;

    protected global::System.Web.UI.WebControls.Button btnBack;

    protected global::System.Web.UI.WebControls.ListBox ListBox;

    protected global::System.Web.UI.WebControls.Button btnhy;

    protected global::System.Web.UI.WebControls.Button btnGetBack;

    protected global::System.Web.UI.WebControls.Button removeFile;

    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
