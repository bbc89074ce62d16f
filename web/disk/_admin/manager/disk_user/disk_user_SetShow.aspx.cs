/*
 * Toggles one flag on a user record in response to a request and replies with a small JSON object.
 * Page_Load reads id, show and column, loads the user by id, and sets ur_isLogin only when column
 * names it. It then saves through the user BLL and writes state 1 or -1 with a message before
 * ending the response.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WebDisk_BLL;
using WebDisk_DAL;
using WebDisk_Model;
using Jayrock.Json;

public partial class disk__admin_manager_disk_user_disk_user_SetShow : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        disk_user_BLL disk_user = new disk_user_BLL();
        disk_user.IsExistAuthority(Authority.AND, false, Authority.disk_User_Edit);

        if (Request["id"] != null
          && Request["show"] != null
          && Request["column"] != null
            )
        {


            JsonObject json = new JsonObject();
            // Only the exact lowercase string "true" turns the flag on, so "True" or "1" give
            // false.
            bool show = Request["show"].ToString() == "true" ? true : false;
            string column = Request["column"].ToString();
            disk_user_BLL bll = new disk_user_BLL();

            disk_user_Model model = bll.GetModel(new Guid(Request["id"].ToString()));
            if (column == "ur_isLogin")
                model.ur_isLogin = show;


            bool isSuccess = bll.Update(model);

            if (isSuccess)
            {
                json.Accumulate("state", 1);
                json.Accumulate("data", "已保存设置！");
            }
            else
            {
                json.Accumulate("state", -1);
                json.Accumulate("data", "保存设置失败！");
            }
            Response.Write(json);
            Response.End();
        }
    }
}
