/*
 * Answers delete requests for resource files with a JSON object holding "state" and "data". After
 * the authority and login checks, one branch runs, chosen by which query value is present, checked
 * in the order deleteKey, deleteList, deleteFile. The branches delete one record and its file,
 * delete a comma-separated list of records and their files, or remove only the stored file and
 * keep the record. Each branch writes the JSON and ends the response; a request with none of the
 * three values gets no JSON.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using WebDisk_BLL;
using WebDisk_Model;
using Jayrock.Json;

public partial class disk__admin_manager_disk_ResourceFile_disk_ResourceFile_Delete : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        disk_user_BLL ubll = new disk_user_BLL();
        int relation = Authority.AND;
        bool iSSupAdmin = false;

        // The authority check for the delete right runs before the login check.
        ubll.IsExistAuthority(relation, iSSupAdmin, Authority.disk_ResourceFile_Delete); //检查权限

        disk_user_BLL.AdminNotLoginBack(); //未登录返回登录页面

        #region 删除项
        if (Request["deleteKey"] != null)
        {
            disk_ResourceFile_BLL rfbll = new disk_ResourceFile_BLL();

            JsonObject jsonResutl = new JsonObject();

            disk_ResourceFile_Model dfModel = rfbll.GetModel(new Guid(Request["deleteKey"].ToString()));

            // A missing record still reports state 1, so the caller treats an item that is already
            // gone as deleted.
            if (dfModel == null)
            {
                jsonResutl.Accumulate("state", 1);
                jsonResutl.Accumulate("data", "该资源已不存在!");

            }
            else
            {
                // The record is removed first, and the disk file is deleted only when that
                // succeeds, so a failed delete leaves both in place.
                bool isSuccess = rfbll.DeleteItem(dfModel.df_id);
                if (isSuccess)
                {
                    // An empty path means no file was uploaded for this record; the stored path is
                    // resolved under the application root before its existence is checked.
                    if(dfModel.df_path!=string.Empty && File.Exists(Server.MapPath(string.Format("~/{0}",dfModel.df_path))))
                    {
                        File.Delete(MapPath(string.Format("~/{0}", dfModel.df_path)));
                    }
                    jsonResutl.Accumulate("state", 1);
                    jsonResutl.Accumulate("data", "已删除该项!");
                }
                else
                {
                    jsonResutl.Accumulate("state", -1);
                    jsonResutl.Accumulate("data", "删除操作失败！");
                }
            }

            Response.Write(jsonResutl);
            // Response.End stops the page so nothing is written after the JSON.
            Response.End();
        }
        #endregion
        #region 删除批量项
        else if (Request["deleteList"] != null)
        {
            disk_ResourceFile_BLL rfbll = new disk_ResourceFile_BLL();
            JsonObject jsonResutl = new JsonObject();

            string deleteIDs = Request["deleteList"].ToString().Trim();

            if (deleteIDs.Trim() == string.Empty)
            {
                jsonResutl.Accumulate("state", -1);
                jsonResutl.Accumulate("data", "抱歉 无效的参数！");
            }
            else
            {
                // Ids are split on commas, e.g. "a,b" gives two ids; every entry must parse as a
                // Guid, so an empty entry such as one left by a trailing comma makes new Guid
                // throw.
                string[] deLists = deleteIDs.Split(new char[] { ',' });
                int deleteCount = 0;
                foreach (string deid in deLists)
                {
                    disk_ResourceFile_Model mymodel = rfbll.GetModel(new Guid(deid));
                    // Ids with no matching record are skipped and not counted.
                    if (mymodel == null)
                    {
                        continue;
                    }
                    bool isSuccess = rfbll.DeleteItem(mymodel.df_id);
                    if (isSuccess)
                    {
                        deleteCount++;
                        if (mymodel.df_path != string.Empty && File.Exists(Server.MapPath(string.Format("~/{0}", mymodel.df_path))))
                        {
                            File.Delete(MapPath(string.Format("~/{0}", mymodel.df_path)));
                        }

                    }


                }
                // Reports how many were actually deleted, with state 1; e.g. three ids of which
                // one no longer exists give data 2.
                jsonResutl.Accumulate("state", 1);
                jsonResutl.Accumulate("data", deleteCount);
            }
            Response.Write(jsonResutl);
            Response.End();
        }
        #endregion
        #region 删除文件资源

        else if (Request["deleteFile"] != null)
        {
            disk_ResourceFile_BLL rfbll = new disk_ResourceFile_BLL();
            JsonObject jsonResutl = new JsonObject();

            disk_ResourceFile_Model mymodel = rfbll.GetModel(new Guid(Request["deleteFile"].ToString()));

            if (mymodel == null)
            {
                jsonResutl.Accumulate("state", 1);
                jsonResutl.Accumulate("data", "该资源已不存在!");

            }
            else
            {
              
                    // The file on disk goes first, then the path is cleared and saved so the
                    // record no longer points at a removed file; the reply is state 1 whenever the
                    // record exists.
                    if (mymodel.df_path != string.Empty && File.Exists(Server.MapPath(string.Format("~/{0}", mymodel.df_path))))
                    {
                        File.Delete(MapPath(string.Format("~/{0}", mymodel.df_path)));
                    }

                    if (mymodel.df_path != string.Empty)
                    {
                        mymodel.df_path = string.Empty;
                        rfbll.Update(mymodel);
                    }
                    jsonResutl.Accumulate("state", 1);
                    jsonResutl.Accumulate("data", "已删除该项的资源文件!");

            }

            Response.Write(jsonResutl);
            Response.End();
        }
        #endregion

    }
}
