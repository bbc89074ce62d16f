/*
 * Handles three kinds of admin request, chosen by query parameters. A setID request returns a JSON
 * tree of every function with its sub-permissions, ticked where the user already holds them. An id
 * request only records the id in a field and in ViewState. A list plus key request replaces all of
 * a user's sub-permission rows inside one transaction. The authority and login checks run before
 * any parameter is read. Both JSON branches end the response themselves.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WebDisk_BLL;
using WebDisk_Model;
using WebDisk_DAL;
using System.Data.SqlClient;
using Jayrock.Json;
using disk_DBUtility;
using disk_Common;

public partial class disk_Admin_user_disk_user_Authority : System.Web.UI.Page
{
    /// <summary>
    /// Set only when the request carries id; stays empty for the setID and save branches.
    /// </summary>
    public string id = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        #region 权限检查
        // Requires disk_User_Edit under Authority.AND, and runs ahead of the admin-login check on
        // every request, postback or not.
        new disk_user_BLL().IsExistAuthority(Authority.AND, false, Authority.disk_User_Edit);
        disk_user_BLL.AdminNotLoginBack();
        #endregion

        if (!IsPostBack)
        {
            // The branches are tried in order: setID, then id, then list with key. A request
            // carrying both setID and list only builds the tree and never saves.
            if (Request["setID"] != null)
            {
                GetAu();
            }
            else
                if (Request["id"] != null)
                {
                    id = Request["id"].ToString();
                    ViewState["id"] = id;
                }
                else
                    if (Request["list"] != null && Request["key"] != null)
                    {
                        Save();
                    }
                    else
                    {
                        Response.Write("无效参数");
                        Response.End();
                    }
        }
    }



    /// <summary>
    /// Loads the set of fa_id values granted to the user, then walks every function row in f_sort
    /// order. For each function it queries that function's sub-permissions in fa_sort order and
    /// emits them as children, so there is one extra query per function.
    /// </summary>
    private void GetAu()
    {
        // new Guid throws FormatException on a malformed setID before any query runs.
        string setID = Request["setID"].ToString();

        //获取此用户权限
        disk_UserAuthority_BLL uabll = new disk_UserAuthority_BLL();
        List<Guid> userAY = uabll.GetUserAY(new Guid(setID));

        JsonArray jsons = new JsonArray();

        disk_Function_BLL fbll = new disk_Function_BLL();
        MyQuery query2 = new MyQuery(new MyFrom(disk_Function_DAL.TableName));
        query2.AddColumn("*");
        query2.AddOrder(disk_Function_DAL.f_sort);

        System.Data.DataTable query2DT = uabll.Query(query2);//得到所有的一级权限信息
        List<disk_Function_Model> flist = fbll.DataTableToList(query2DT);//得到所有的一级权限信息

        disk_FunAuthority_BLL faBll = new disk_FunAuthority_BLL();
        foreach (disk_Function_Model fmodel in flist)//一级权限集合
        {
            JsonObject json1 = new JsonObject();
            //主权限
            json1.Accumulate("id", fmodel.f_id);
            json1.Accumulate("text", fmodel.f_name);
            JsonObject attributes = new JsonObject();
            // The "main" and "child" type attributes let the tree's client tell function nodes
            // from sub-permission nodes.
            attributes.Accumulate("type", "main");
            json1.Accumulate("attributes", attributes);
            json1.Accumulate("iconCls", "icon-folderManager");
            json1.Accumulate("state", "open");

            JsonArray jsons2 = new JsonArray();
            MyQuery query3 = new MyQuery(new MyFrom(disk_FunAuthority_DAL.TableName));
            query3.AddColumn("*");
            query3.AddOrder(disk_FunAuthority_DAL.fa_sort);
            query3.AddParam(disk_FunAuthority_DAL.fa_fidParam(), fmodel.f_id);
            System.Data.DataTable query3DT = faBll.Query(query3);
            List<disk_FunAuthority_Model> falist = faBll.DataTableToList(query3DT);//查询此一级权限下的所有分权限

            // Starts at the child count and drops by one for each child the user holds, so it ends
            // at the number of unticked children.
            int uncheckedCount = falist.Count;
            foreach (disk_FunAuthority_Model famodel in falist)//一级权限下的所有分权限
            {
                JsonObject json2 = new JsonObject();
                //子权限
                json2.Accumulate("id", famodel.fa_id);
                json2.Accumulate("text", famodel.fa_name);
                JsonObject attributes2 = new JsonObject();
                attributes2.Accumulate("type", "child");
                json2.Accumulate("attributes", attributes2);
                if (userAY.Contains(famodel.fa_id))//如果用户已经设置了此权限
                {
                    json2.Accumulate("checked", true);
                    uncheckedCount--;
                }
                else
                {
                    json2.Accumulate("checked", false);
                }
                jsons2.Add(json2);
            }

            // A parent is ticked only when every child is held. With 3 children and 2 held, the
            // count ends at 1 and the parent is unticked. A function with no children starts at 0,
            // so it is always ticked.
            json1.Accumulate("checked", (uncheckedCount == 0) ? true : false);
            json1.Accumulate("children", jsons2);
            jsons.Add(json1);
        }
        // Response.End stops page processing, so nothing after this line runs for a setID request.
        Response.Write(jsons);
        Response.End();
    }

    /// <summary>
    /// Replaces the user's rows wholesale. All existing rows for key are deleted, then the
    /// comma-separated ids in list are added, both on the same transaction.
    /// </summary>
    private void Save()
    {
        string list = Request["list"].ToString();
        string key = Request["key"].ToString();
        disk_UserAuthority_BLL uabll = new disk_UserAuthority_BLL();
        // The key is parsed before the connection opens, so a malformed key throws before anything
        // is deleted.
        Guid setid = new Guid(key);
        using (SqlConnection conn = new SqlConnection(disk_DBUtility.WebConnection.ConnectionString))
        {
            conn.Open();
            SqlTransaction tran = conn.BeginTransaction();
            uabll.DeleteUserAll(setid, tran);//删除此用户下的所有
            // An empty list skips the add and commits only the delete, leaving the user with no
            // sub-permissions.
            if (list != string.Empty)
                uabll.AddList(list.Split(','), setid, tran);//重新保存设置值
            // The commit happens before the reply is written. Response.End then ends the request
            // from inside the using block, which still disposes the connection as it unwinds.
            tran.Commit();
            JsonObject json = new JsonObject();
            json.Accumulate("state", "1");
            json.Accumulate("data", "已保存设置！");
            Response.Write(json);
            Response.End();
        }
    }
}
