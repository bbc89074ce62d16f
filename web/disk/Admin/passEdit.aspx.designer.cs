public partial class disk_Admin_passEdit
{
    protected global::disk_Admin_config_Header Header;

    protected global::System.Web.UI.WebControls.TextBox txt_oldpass;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvold;

    protected global::System.Web.UI.WebControls.TextBox txt_pass;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfv;

    protected global::System.Web.UI.WebControls.TextBox txt_confirm;

    protected global::System.Web.UI.WebControls.CompareValidator cv;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvconfirm;

    protected global::System.Web.UI.WebControls.Button BtnSubmit;
}
