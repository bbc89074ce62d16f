public partial class disk_Admin_notice_disk_notice_Edit
{
    protected global::disk_Admin_config_Header Header;

    protected global::System.Web.UI.WebControls.TextBox txtn_title;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvname;

    protected global::System.Web.UI.WebControls.CheckBox ckn_top;

    protected global::System.Web.UI.WebControls.CheckBox ckn_open;

    protected global::System.Web.UI.WebControls.TextBox txt_content;

    protected global::System.Web.UI.WebControls.Button BtnSubmit;
}
