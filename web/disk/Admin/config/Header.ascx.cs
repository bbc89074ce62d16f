/*
 * Decides which admin navigation links the header shows for the signed-in user. Page_Load first
 * calls AdminNotLoginBack, then loads the user record by the id from getUser and shows the user's
 * name. An admin gets every link. Anyone else gets a link only when their authority list holds at
 * least one of the permissions that link's section checks.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using WebDisk_BLL;
using WebDisk_Model;
using disk_Common;
using System.Collections.Generic;

public partial class disk_Admin_config_Header : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        disk_user_BLL.AdminNotLoginBack();

        disk_user_BLL user_bll = new disk_user_BLL();
        // new Guid throws FormatException if getUser returns a string that is not a GUID.
        Guid gid = new Guid(disk_user_BLL.getUser());
        disk_user_Model model = user_bll.GetModel(gid);
        labName.Text = model.ur_name;

        if (model.ur_isAdmin)
        {
            // The chained assignment sets all nine link controls visible in one statement.
            this.litAuthoritySet.Visible = this.litUser.Visible = this.litCatalog.Visible
                = this.litResourceFileInsert.Visible = this.litResourceFile.Visible = this.litResourceScore.Visible
                = this.litResourceComment.Visible = this.litNotice.Visible = this.litBackUp.Visible = true;
        }
        else
        {
            // Links are only switched on below. A link whose condition fails keeps whatever
            // visibility the markup gave it.
            List<string> list = user_bll.GetUserAuthorityList(gid);

            if (list.Contains(Authority.disk_AuthoritySet_Add)
                || list.Contains(Authority.disk_AuthoritySet_Delete)
                || list.Contains(Authority.disk_AuthoritySet_Edit))
                this.litAuthoritySet.Visible = true;

            if (list.Contains(Authority.disk_User_ADD)
                || list.Contains(Authority.disk_User_Delete)
                || list.Contains(Authority.disk_User_Edit))
                this.litUser.Visible = true;

            if (list.Contains(Authority.disk_Catalog_Add)
                || list.Contains(Authority.disk_Catalog_Delete)
                || list.Contains(Authority.disk_Catalog_Edit))
                this.litCatalog.Visible = true;

            // Insert needs Add alone, while the file list below accepts Add, Delete or Edit. A
            // user holding only disk_ResourceFile_Delete therefore sees litResourceFile but not
            // litResourceFileInsert.
            if (list.Contains(Authority.disk_ResourceFile_Add))
                this.litResourceFileInsert.Visible = true;

            if (list.Contains(Authority.disk_ResourceFile_Add)
                || list.Contains(Authority.disk_ResourceFile_Delete)
                || list.Contains(Authority.disk_ResourceFile_Edit))
                this.litResourceFile.Visible = true;

            // Scores and comments are checked for a delete permission only, so that single check
            // decides each of these two links.
            if (list.Contains(Authority.disk_ResourceScore_Delete))
                this.litResourceScore.Visible = true;

            if (list.Contains(Authority.disk_ResourceComment_Delete))
                this.litResourceComment.Visible = true;

            if (list.Contains(Authority.disk_Notice_Add)
                || list.Contains(Authority.disk_Notice_Delete)
                || list.Contains(Authority.disk_Notice_Edit))
                this.litNotice.Visible = true;

            if (list.Contains(Authority.disk_BackUp))
                this.litBackUp.Visible = true;

        }
    }
}
