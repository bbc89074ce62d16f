/*
 * Lists non-admin users page by page and serves three AJAX actions from the same URL. Page_Load
 * first works out which of the add, delete and edit authorities the admin holds, then shows
 * controls and sets the public flags. A delete, multi-delete or login-toggle request runs only
 * when the matching flag is set, and each ends the response. Otherwise the user list is queried
 * with filters from request parameters and bound to the repeater with a page navigator.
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
using disk_Common;
using Jayrock.Json;
using disk_DBUtility;
using WebDisk_DAL;

public partial class disk_Admin_user_disk_user_List : System.Web.UI.Page
{
    #region 权限
    /// <summary>
    /// Set in Page_Load from the held authorities, and they gate the delete and toggle actions
    /// below.
    /// </summary>
    public bool userDelete = false;
    public bool userEdit = false;
    #endregion

   


    protected void Page_Load(object sender, EventArgs e)
    {
        #region 权限检测
        // Authority.Or is passed with all three authorities, and the returned list is tested for
        // each one below.
        System.Collections.Generic.List<string> user_Authority = new disk_user_BLL().IsExistAuthority(Authority.Or, false,
            Authority.disk_User_ADD, Authority.disk_User_Delete, Authority.disk_User_Edit);
        disk_user_BLL.AdminNotLoginBack();

        if (user_Authority.Contains(Authority.disk_User_ADD))
            lituserInsert.Visible = true;
        if (user_Authority.Contains(Authority.disk_User_Delete))
        {
            lituserDeleteList.Visible = true;
            userDelete = true;
        }
        if (user_Authority.Contains(Authority.disk_User_Edit))
            userEdit = true;
        #endregion

        // Each action ends the response, so InitPage runs only when no action matched. An action
        // parameter sent without the needed flag falls through to rendering the list.
        if (Request["deleteid"] != null && userDelete)
            DeleteNew();
        if (Request["deleteselect"] != null && userDelete)
            DeleteSelect();
        if (Request["checkid"] != null && userEdit)
            ChangeTop();
        InitPage();
    }

    private void InitPage()
    {
        // Defaults to page 1. A non-numeric page value makes int.Parse throw.
        int pageIndex = 1;
        if (Request["page"] != null)
            pageIndex = int.Parse(Request["page"].ToString());
        // rowCount is filled by PageingQuery through its out parameter and feeds the page
        // navigator.
        int pageSize = 15;
        int rowCount = 0;

        disk_user_BLL bll = new disk_user_BLL();

        MyFrom f = new MyFrom(disk_user_DAL.TableName);
        MyQuery query = new MyQuery(f);
        query.AddColumn(disk_user_DAL.ur_id);
        query.AddColumn(disk_user_DAL.ur_index);
        query.AddColumn(disk_user_DAL.ur_name);
        query.AddColumn(disk_user_DAL.ur_user);
        query.AddColumn(disk_user_DAL.ur_pass);
        query.AddColumn(disk_user_DAL.ur_isLogin);
        query.AddColumn(disk_user_DAL.ur_isAdmin);
        query.AddColumn(disk_user_DAL.ur_cdate);
        query.AddColumn(disk_user_DAL.ur_note);
        // Ordering by ur_index, then ur_id, gives a fixed row order across pages.
        query.AddOrder(disk_user_DAL.ur_index);
        query.AddOrder(disk_user_DAL.ur_id);
        // Every listing is restricted to accounts whose ur_isAdmin is false.
        query.AddParam(disk_user_DAL.ur_isAdminParam(), false);//不是管理员

        BuildQuery(query);

        DataTable dt = bll.PageingQuery(pageIndex, pageSize, query, out rowCount);
        rpt_type.DataSource = dt;
        rpt_type.DataBind();
        StaticOper.markPageNav(this, LitPageNav, rowCount, pageIndex, pageSize, 2, 2);
    }

    /// <summary>
    /// Deletes the one user whose Guid is in deleteid and replies {"state":1}. A malformed id
    /// throws before the delete.
    /// </summary>
    private void DeleteNew()
    {
        JsonObject json = new JsonObject();
        Guid id = new Guid(Request["deleteid"]);
        disk_user_BLL bll = new disk_user_BLL();
        bll.GetModel(id);
        bll.DeleteItem(id);
        json.Accumulate("state", 1);
        Response.Write(json);
        Response.End();
    }

    private void DeleteSelect()
    {
        JsonObject json = new JsonObject();
        string ids = Request["deleteselect"];
        // "a,b" yields two ids. Each is parsed as a Guid before DeleteList runs, so one malformed
        // id throws and nothing is deleted.
        string[] idArray = ids.Split(',');
        disk_user_BLL bll = new disk_user_BLL();
        for (int i = 0; i < idArray.Length; i++)
        {
            bll.GetModel(new Guid(idArray[i]));
        }
        bll.DeleteList(idArray);
        json.Accumulate("state", 1);
        Response.Write(json);
        Response.End();
    }

    /// <summary>
    /// Each non-blank parameter, trimmed, adds one filter. ur_name=" li " becomes a Contains filter
    /// on "li"; the other fields use the default operator. Bad values for ur_id, ur_index, the
    /// booleans or ur_cdate throw during conversion.
    /// </summary>
    public void BuildQuery(MyQuery query)
    {
        if (Request["ur_id"] != null && Request["ur_id"].ToString().Trim() != string.Empty)
            query.AddParam(disk_user_DAL.ur_idParam(), new Guid(Request["ur_id"].ToString().Trim()));

        if (Request["ur_index"] != null && Request["ur_index"].ToString().Trim() != string.Empty)
            query.AddParam(disk_user_DAL.ur_indexParam(), Convert.ToInt32(Request["ur_index"].ToString().Trim()));

        if (Request["ur_name"] != null && Request["ur_name"].ToString().Trim() != string.Empty)
            query.AddParam(disk_user_DAL.ur_nameParam(), Request["ur_name"].ToString().Trim(),OperType.Contains);

        if (Request["ur_user"] != null && Request["ur_user"].ToString().Trim() != string.Empty)
            query.AddParam(disk_user_DAL.ur_userParam(), Request["ur_user"].ToString().Trim());

        if (Request["ur_pass"] != null && Request["ur_pass"].ToString().Trim() != string.Empty)
            query.AddParam(disk_user_DAL.ur_passParam(), Request["ur_pass"].ToString().Trim());

        if (Request["ur_isLogin"] != null && Request["ur_isLogin"].ToString().Trim() != string.Empty)
            query.AddParam(disk_user_DAL.ur_isLoginParam(), Convert.ToBoolean(Request["ur_isLogin"].ToString().Trim()));

        if (Request["ur_isAdmin"] != null && Request["ur_isAdmin"].ToString().Trim() != string.Empty)
            query.AddParam(disk_user_DAL.ur_isAdminParam(), Convert.ToBoolean(Request["ur_isAdmin"].ToString().Trim()));

        if (Request["ur_cdate"] != null && Request["ur_cdate"].ToString().Trim() != string.Empty)
            query.AddParam(disk_user_DAL.ur_cdateParam(), DateTime.Parse(Request["ur_cdate"].ToString().Trim()));

        if (Request["ur_note"] != null && Request["ur_note"].ToString().Trim() != string.Empty)
            query.AddParam(disk_user_DAL.ur_noteParam(), Request["ur_note"].ToString().Trim());
    }

    /// <summary>
    /// Builds a model with only the id and login flag and passes it to UpdateisLogin. Only the
    /// exact string "true" enables login; "True" or "1" disables it. A missing state parameter
    /// throws NullReferenceException.
    /// </summary>
    private void ChangeTop()
    {
        string id = Request["checkid"].ToString();
        string value = Request["state"].ToString();
        disk_user_BLL bll = new disk_user_BLL();
        disk_user_Model model = new disk_user_Model();
        model.ur_id = new Guid(id);
        model.ur_isLogin = value.Equals("true");
        bll.UpdateisLogin(model);

        // Ends with an empty body; the caller gets no JSON back.
        Response.End();
    }

}
