public partial class disk_Admin_Catalog_test
{
    protected global::System.Web.UI.WebControls.Repeater rpt_catFather;
}
