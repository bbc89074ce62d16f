/*
 * Serves a function-permission tree for one user and saves that user's chosen permissions, picking
 * the mode from request parameters. With setID, it writes a JSON array of functions in f_sort
 * order, each holding its authority entries as children, checked where the user already has them.
 * With id, it only stores the id. With list and key, it replaces all of the user's authorities in
 * one transaction and answers with JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using WebDisk_BLL;
using WebDisk_DAL;
using WebDisk_Model;
using Jayrock.Json;
using disk_DBUtility;
using System.Data.SqlClient;

public partial class disk__admin_manager_disk_user_disk_user_setAS : System.Web.UI.Page
{
    /// <summary>
    /// Public and set only in the id branch; every other branch leaves it empty.
    /// </summary>
    public string id = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        disk_user_BLL disk_user = new disk_user_BLL();
        disk_user.IsExistAuthority(Authority.AND, false, Authority.disk_User_Edit);
        if (!IsPostBack)
        {
            if (Request["setID"] != null)
            {
                string setID = Request["setID"].ToString();
                disk_UserAuthority_BLL bll = new disk_UserAuthority_BLL();
                // Holds the authority ids the user already has; each child node below is checked
                // by membership in this list.
                List<Guid> addAuthoritys = bll.GetUserAY(new Guid(setID));
                JsonArray array = new JsonArray();

                disk_Function_BLL function = new disk_Function_BLL();
                MyQuery query = new MyQuery(new disk_DBUtility.MyFrom(disk_Function_DAL.TableName));
                query.AddColumn("*");
                query.AddOrder(disk_Function_DAL.f_sort);
                DataTable dt = bll.Query(query);
                var functions = function.DataTableToList(dt);

                disk_FunAuthority_BLL function_Authority_BLL = new disk_FunAuthority_BLL();

                foreach (var item in functions)
                {
                    JsonObject json = new JsonObject();
                    json.Accumulate("id", item.f_id);
                    json.Accumulate("text", item.f_name);


                    JsonObject attributes = new JsonObject();
                    // Parent nodes carry attributes.type "main" and child nodes carry "child",
                    // which is the field in the JSON that tells the two kinds apart.
                    attributes.Accumulate("type", "main");
                    json.Accumulate("attributes", attributes);

                    json.Accumulate("iconCls", "icon-folderManager");
                    json.Accumulate("state", "open");

                    JsonArray child = new JsonArray();


                    MyQuery funQuery = new MyQuery(new disk_DBUtility.MyFrom(disk_FunAuthority_DAL.TableName));
                    funQuery.AddColumn("*");
                    funQuery.AddOrder(disk_FunAuthority_DAL.fa_sort);
                    funQuery.AddParam(disk_FunAuthority_DAL.fa_fidParam(), item.f_id);
                    var listAu = function_Authority_BLL.DataTableToList(function_Authority_BLL.Query(funQuery));
                    // Starts at the child count and drops by one for each authority the user
                    // holds, so the parent is checked only when every child is. For example, 3
                    // children with 2 held leave 1, so the parent is unchecked.
                    int uncheckedCount = listAu.Count;
                    foreach (var l in listAu)
                    {
                        JsonObject jsonList = new JsonObject();
                        jsonList.Accumulate("id", l.fa_id);
                        jsonList.Accumulate("text", l.fa_name);

                        JsonObject attributesList = new JsonObject();
                        attributesList.Accumulate("type", "child");
                        jsonList.Accumulate("attributes", attributesList);

                        if (addAuthoritys.Contains(l.fa_id))
                        {
                            jsonList.Accumulate("checked", true);
                            uncheckedCount--;
                        }
                        else
                        {
                            jsonList.Accumulate("checked", false);
                        }

                        child.Add(jsonList);
                    }


                    // A function with no authority entries starts at zero, so its parent node is
                    // sent as checked.
                    json.Accumulate("checked", uncheckedCount != 0 ? false : true);
                    json.Accumulate("children", child);


                    array.Add(json);
                }
                Response.Write(array);
                Response.End();

            }
            else if (Request["id"] != null)
            {
                id = Request["id"].ToString();
                ViewState["id"] = id;
            }
            else if (Request["list"] != null && Request["key"] != null)
            {
                string list = Request["list"].ToString();
                string key = Request["key"].ToString();
                disk_UserAuthority_BLL bll = new disk_UserAuthority_BLL();
                Guid urID = new Guid(key);
                using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
                {

                    conn.Open();
                    SqlTransaction Tran = conn.BeginTransaction();
                    bll.DeleteUserAll(urID, Tran);
                    // list is a comma-separated id string; RemoveEmptyEntries drops blanks such as
                    // a trailing comma, so "a,b," yields two entries.
                    bll.AddList(list.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries), urID, Tran);


                    // The delete and the re-add commit together; if an exception occurs before
                    // Commit, the transaction stays uncommitted and is rolled back when the
                    // connection is disposed.
                    Tran.Commit();
                    JsonObject json = new JsonObject();
                    json.Accumulate("state", "1");
                    json.Accumulate("data", "已保存设置！");
                    Response.Write(json);
                    Response.End();


                }
            }
            else
            {
                // Any request without setID, id, or the list and key pair gets a plain-text
                // message instead of JSON.
                Response.Write("无效参数");
                Response.End();
            }
        }
    }
}
