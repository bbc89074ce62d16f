/*
 * Toggles one of two flags on a notice and replies with JSON. The page needs id, show and column,
 * where show is true only for the exact string "true" and column picks n_top or n_open.
 */
using System;
using Jayrock.Json;

public class disk__admin_manager_disk_Notice_disk_Notice_SetShow : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request["id"] != null && Request["show"] != null && Request["column"] != null)
        {
            JsonObject result = new JsonObject();
            bool show = Request["show"].ToString() == "true" ? true : false;
            string column = Request["column"].ToString();

            WebDisk_BLL.disk_Notice_BLL bll = new WebDisk_BLL.disk_Notice_BLL();
            WebDisk_Model.disk_Notice_Model model = bll.GetModel(new Guid(Request["id"].ToString()));

            // Any other column value changes nothing on the model, yet Update still runs and the
            // reply reports its result.
            if (column == "n_top")
            {
                model.n_top = show;
            }
            else if (column == "n_open")
            {
                model.n_open = show;
            }
               
            bool state = bll.Update(model);
            if (state)
            {
                result.Accumulate("state", 1);//成功
                result.Accumulate("data", "已保存设置！");

            }
            else
            {
                result.Accumulate("state", -1);//失败
                result.Accumulate("data", "保存设置失败！");
            }

            Response.Write(result);
            Response.End();
        }
    }
}
