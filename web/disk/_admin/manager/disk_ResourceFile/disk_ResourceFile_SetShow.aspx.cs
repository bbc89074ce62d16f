/*
 * Sets a boolean flag on one resource file for a client request and answers with JSON holding
 * "state" and "data". It needs "id", "show" and "column" together; df_Recommend is the only column
 * it changes. The record is saved whatever the column, so an unknown column still reports success
 * when Update succeeds.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Jayrock.Json;
using WebDisk_BLL;
using WebDisk_Model;

public partial class disk__admin_manager_disk_ResourceFile_disk_ResourceFile_SetShow : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        disk_user_BLL ubll = new disk_user_BLL();
        int relation = Authority.AND;
        bool iSSupAdmin = false;

        ubll.IsExistAuthority(relation, iSSupAdmin, Authority.disk_ResourceFile_Edit); //检查权限

        if (Request["id"] != null && Request["show"] != null && Request["column"] != null)
        {
            JsonObject jsonResult = new JsonObject();

            // Only the exact, case-sensitive text "true" counts as true; e.g. "True" sets false.
            bool isShow = Request["show"].ToString() == "true" ? true : false;
            string column = Request["column"].ToString();

            disk_ResourceFile_BLL rfbll = new disk_ResourceFile_BLL();
            disk_ResourceFile_Model rfModel = rfbll.GetModel(new Guid(Request["id"].ToString()));
            if (column == "df_Recommend")
            {
                rfModel.df_Recommend = isShow;
            }
      

            bool isSuccess = rfbll.Update(rfModel);
            if (isSuccess)
            {
                jsonResult.Accumulate("state", 1);
                jsonResult.Accumulate("data", "已保存设置！");
            }
            else
            {
                jsonResult.Accumulate("state", -1);
                jsonResult.Accumulate("data", "保存设置失败！");
            }

            Response.Write(jsonResult);
            // Response.End stops the page so only the JSON is sent.
            Response.End();
        }
    }
}
