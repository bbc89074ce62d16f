/*
 * Lists resource score records for administrators, each row carrying the scoring user's name and
 * the scored file's name, and also answers delete requests sent to the same URL. Page_Load checks
 * the delete right and the admin login first. If a deleteid or deleteselect value is present, the
 * matching handler deletes, writes a JSON state reply and ends the response, so the list is never
 * rendered on that request. Otherwise InitPage builds a MyQuery, lets BuildQuery add filters taken
 * from request values, runs one paged query and binds the rows and the page navigation.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Jayrock.Json;
using WebDisk_Model;
using disk_DBUtility;
using WebDisk_BLL;
using System.Data.SqlClient;
using WebDisk_DAL;
using disk_Common;

public partial class disk_Admin_ResourceScore_disk_rescourceScore_List : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        ////权限控制
        new disk_user_BLL().IsExistAuthority(Authority.AND, false, Authority.disk_ResourceScore_Delete);
        ////非法登录的退回首页
        disk_user_BLL.AdminNotLoginBack();

        // DeleteNew and DeleteSelect both call Response.End, so when either runs, InitPage and any
        // later handler are skipped; if both keys are sent, only the single delete runs.
        if (Request["deleteid"] != null)
            DeleteNew();
        if (Request["deleteselect"] != null)
            DeleteSelect();
        InitPage();
    }


    #region 页面初始化

    /// <summary>
    /// 页面初始化
    /// </summary>
    private void  InitPage()
    {
        int                         intPage         = 1;
        // Without a page value the first page is shown; a value that is not an integer makes
        // int.Parse throw.
        if (Request["page"] != null)
            intPage = int.Parse(Request["page"].ToString());
        // The same page size goes to PageingQuery and to markPageNav, so the navigation matches
        // the rows shown.
        int                         intPageSize     = 15;
        int                         intRecordCount  = 0;
        disk_ResourceScore_BLL scoreBll = new disk_ResourceScore_BLL();

        MyFrom from = new MyFrom(disk_ResourceScore_DAL.TableName);
        // The joins link rs_urid to ur_id and rs_rfid to df_id, which is what lets ur_name and
        // df_name be selected below.
        from.InnerJoin(disk_ResourceScore_DAL.TableName,disk_user_DAL.TableName,disk_ResourceScore_DAL.rs_urid, disk_user_DAL.ur_id);
        from.InnerJoin(disk_ResourceScore_DAL.TableName, disk_ResourceFile_DAL.TableName, disk_ResourceScore_DAL.rs_rfid, disk_ResourceFile_DAL.df_id);
        MyQuery query = new MyQuery(from);
        query.AddColumn(disk_ResourceScore_DAL.rs_id);
        query.AddColumn(disk_ResourceScore_DAL.rs_index);
        query.AddColumn(disk_ResourceScore_DAL.rs_score);
        query.AddColumn(disk_ResourceFile_DAL.df_name);
        query.AddColumn(disk_ResourceScore_DAL.rs_urid);
        query.AddColumn(disk_user_DAL.ur_name);
        query.AddColumn(disk_ResourceScore_DAL.rs_date);
        query.AddColumn(disk_ResourceScore_DAL.rs_rfid); 
        // Rows are ordered by file id first and then by rs_index, so scores for one file come
        // together.
        query.AddOrder(disk_ResourceScore_DAL.rs_rfid);
        query.AddOrder(disk_ResourceScore_DAL.rs_index);
        // Filters must be added before PageingQuery runs, or they have no effect on the result.
        BuildQuery(query);

        // intRecordCount receives the total number of matching rows, not just this page's, and
        // feeds the navigation.
        DataTable dt = scoreBll.PageingQuery(intPage, intPageSize, query, out intRecordCount);
        rpt_type.DataSource = dt;
        rpt_type.DataBind();

        StaticOper.markPageNav(this, LitPageNav, intRecordCount, intPage, intPageSize, 2, 2);
    }
    #endregion

    #region 删除一条数据

    /// <summary>
    /// 删除一条数据
    /// </summary>
    private void DeleteNew()
    {
        JsonObject Json = new JsonObject();
        // A deleteid that is not a valid Guid makes this constructor throw before anything is
        // deleted.
        Guid key = new Guid(Request["deleteid"]);
        disk_ResourceScore_BLL bll = new disk_ResourceScore_BLL();
        //获得模型
        disk_ResourceScore_Model model = bll.GetModel(key);
        bll.DeleteItem(key);
        // The client receives {"state":1}; Response.End stops the page so no HTML follows the
        // JSON.
        Json.Accumulate("state", 1);
        Response.Write(Json);
        Response.End();
    }
    #endregion

    #region 删除选中数据

    /// <summary>
    /// 删除选中数据
    /// </summary>
    private void DeleteSelect()
    {
        JsonObject Json = new JsonObject();
        string strId = Request["deleteselect"];
        // Ids arrive comma separated, so "a,b" gives two entries; each entry is parsed as a Guid
        // in the loop, so one malformed or empty entry, as from a trailing comma, throws before
        // DeleteList runs.
        string[] strids = strId.Split(',');
        disk_ResourceScore_BLL bll = new disk_ResourceScore_BLL();
        //获得模型
        for (int i = 0; i < strids.Length; i++)
        {
            bll.GetModel(new  Guid (strids[i]));
        }
        bll.DeleteList(strids);
        Json.Accumulate("state", 1);
        Response.Write(Json);
        Response.End();
    }
    #endregion

    #region 创建查询

    /// <summary>
    /// 创建查询
    /// </summary>
    /// <param name="query">查询对象</param>
    public void BuildQuery(MyQuery query)
    {
        // Each filter is added only when its request value is present and not blank after
        // trimming, and it is converted to the column's type, so a malformed Guid, number or date
        // throws here.
        if (Request["rs_id"] != null && Request["rs_id"].ToString().Trim() != "")
            query.AddParam(disk_ResourceScore_DAL.rs_idParam(), new Guid ( Request["rs_id"].ToString().Trim()));
        if (Request["rs_index"] != null && Request["rs_index"].ToString().Trim() != "")
            query.AddParam(disk_ResourceScore_DAL.rs_indexParam(), Convert.ToInt32( Request["rs_index"].ToString().Trim()));
        if (Request["rs_score"] != null && Request["rs_score"].ToString().Trim() != "")
            query.AddParam(disk_ResourceScore_DAL.rs_scoreParam(), Convert.ToInt32( Request["rs_score"].ToString().Trim()));
        if (Request["rs_rfid"] != null && Request["rs_rfid"].ToString().Trim() != "")
            query.AddParam(disk_ResourceScore_DAL.rs_rfidParam(), new Guid( Request["rs_rfid"].ToString().Trim()));
        if (Request["rs_urid"] != null && Request["rs_urid"].ToString().Trim() != "")
            query.AddParam(disk_ResourceScore_DAL.rs_uridParam(), new Guid( Request["rs_urid"].ToString().Trim()));
        if (Request["rs_date"] != null && Request["rs_date"].ToString().Trim() != "")
            query.AddParam(disk_ResourceScore_DAL.rs_dateParam(), DateTime.Parse(Request["rs_date"].ToString().Trim()));
        // The user and file names are matched with OperType.Contains, so part of a name is enough;
        // the other filters pass no operator type.
        if (Request["ur_name"] != null && Request["ur_name"].ToString().Trim() != "")
            query.AddParam(disk_user_DAL.ur_nameParam(), Request["ur_name"].ToString().Trim(), OperType.Contains);
        if (Request["df_name"] != null && Request["df_name"].ToString().Trim() != "")
            query.AddParam(disk_ResourceFile_DAL.df_nameParam(), Request["df_name"].ToString().Trim(), OperType.Contains);
    }
    #endregion

}
