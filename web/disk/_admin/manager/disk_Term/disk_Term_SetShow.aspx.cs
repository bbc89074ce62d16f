/*
 * Sets the t_current flag of one term through an AJAX request carrying id, show and column, and
 * answers with JSON whose state is 1 or -1. If any of the three parameters is missing, nothing is
 * written.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WebDisk_BLL;
using Jayrock.Json;
using WebDisk_Model;

public partial class disk__admin_manager_disk_Term_disk_Term_SetShow : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request["id"] != null && Request["show"] != null && Request["column"] != null)
        {
            JsonObject objs = new JsonObject();
            // Only the exact lowercase string "true" turns the flag on, so "True" or "1" count as
            // false.
            bool show = Request["show"].ToString() == "true" ? true : false;
            string column = Request["column"].ToString();
            disk_Term_BLL bll = new disk_Term_BLL();
            disk_Term_Model model = bll.GetModel(new Guid(Request["id"].ToString()));
            // Any column other than t_current leaves the model unchanged, yet setCurrentTerm below
            // is still called with it.
            switch (column)
            {
                    case "t_current":
                      model.t_current = show;
                      break;
            }
            bool result = bll.setCurrentTerm(model);
            if (result)
            {
                objs.Accumulate("state", 1);
                objs.Accumulate("data", "已保存设置！");
            }
            else
            {
                objs.Accumulate("state", -1);
                objs.Accumulate("data", "保存设置失败！");
            }
            Response.Write(objs.ToString());
            Response.End();
        }
    }
}
