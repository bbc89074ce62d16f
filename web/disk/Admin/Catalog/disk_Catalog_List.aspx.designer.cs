public partial class disk_Admin_Catalog_disk_Catalog_List
{
    protected global::System.Web.UI.WebControls.Literal litCatInsert;

    protected global::System.Web.UI.WebControls.Literal litCatDeleteList;

    protected global::System.Web.UI.WebControls.Repeater rpt_catFather;
}
