public partial class disk_Admin_AuthoritySet_disk_AuthorirtySet_List
{
    protected global::System.Web.UI.WebControls.Literal litAuthInsert;

    protected global::System.Web.UI.WebControls.Literal litAuthDeleteList;

    protected global::System.Web.UI.WebControls.Repeater rpt_type;

    protected global::System.Web.UI.WebControls.Literal LitPageNav;
}
