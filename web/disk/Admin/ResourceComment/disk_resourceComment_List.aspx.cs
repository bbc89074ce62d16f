/*
 * Lists resource comments page by page, joined with the commenting user's name and the file's
 * name. It also handles single and multi delete requests, which answer with JSON and end the
 * response before the list is built. InitPage builds a MyQuery over the joined tables and lets
 * BuildQuery add filters taken from the query string. It then asks disk_ResourceComment_BLL for
 * one page of rows and the page count, which feed the repeater and the page navigation.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using disk_Common;
using WebDisk_Model;
using WebDisk_BLL;
using System.Data.SqlClient;
using WebDisk_DAL;
using disk_DBUtility;

using Jayrock;
using Jayrock.Json;
using Jayrock.Json.Conversion;

public partial class disk_Admin_ResourceComment_disk_resourceComment_List : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        disk_user_BLL hkqBll = new disk_user_BLL();
        hkqBll.IsExistAuthority(Authority.AND, false,
                                Authority.disk_ResourceComment_Delete);
        disk_user_BLL.AdminNotLoginBack();
//删除操作

        if (Request["deleteid"] != null)
            DeleteNew();
        //批量删除索引

        if (Request["deleteselect"] != null)
            DeleteSelect();

        // Reached only when no delete ran, since both delete handlers end the response.
        InitPage();
    }
    /// <summary>
    /// 初始化查询页面
    /// </summary>
    private void InitPage()
    {
//当前页码
        int currentpage = 1;
        // Without the parameter the first page is shown; a value that is not numeric makes
        // int.Parse throw.
        if (Request["page"] != null)
            currentpage = int.Parse(Request["page"].ToString());

//每页记录数        
        int pagesize = 15;
//总共页码
        int pagecount = 0;
        disk_ResourceComment_BLL bll = new disk_ResourceComment_BLL();
        MyFrom from=new MyFrom (WebDisk_DAL.disk_ResourceComment_DAL.TableName);
        // Joins rc_urid to the user id and rc_dfid to the file id so each row can show ur_name and
        // df_name; being inner joins, they leave out comments without a matching user or file.
        from.InnerJoin(disk_ResourceComment_DAL.TableName, disk_user_DAL.TableName,
                       disk_ResourceComment_DAL.rc_urid, disk_user_DAL.ur_id);
        from.InnerJoin(disk_ResourceComment_DAL.TableName, disk_ResourceFile_DAL.TableName,
                       disk_ResourceComment_DAL.rc_dfid, disk_ResourceFile_DAL.df_id);

        MyQuery query = new MyQuery (from);
        query.AddColumn(disk_ResourceComment_DAL.rc_id);
        query.AddColumn(disk_ResourceComment_DAL.rc_index);
        query.AddColumn(disk_ResourceComment_DAL.rc_comment);
        query.AddColumn(disk_ResourceComment_DAL.rc_urid);
        query.AddColumn(disk_ResourceFile_DAL.df_name);
        query.AddColumn(disk_user_DAL.ur_name);
        query.AddColumn(disk_ResourceComment_DAL.rc_cdate);
        // Ordered by rc_index, then rc_id, so rows with equal index keep a fixed order across
        // pages.
        query.AddOrder(disk_ResourceComment_DAL.rc_index);
        query.AddOrder(disk_ResourceComment_DAL.rc_id);
        // BuildQuery runs before ToWhere, so any filters from the query string are in place when
        // the query is paged.
        BuildQuery(query);
        query.ToWhere();
        // pagecount comes back through the out parameter and, with the current page and the size
        // of 15, drives the page navigation below.
        DataTable dt = bll.PageingQuery(currentpage, pagesize, query, out pagecount);
        //绑定数据集
        this.rpt_type.DataSource = dt;
        this.rpt_type.DataBind();
        StaticOper.markPageNav(this, this.LitPageNav, pagecount, currentpage, pagesize, 2, 2);
    }

   private void DeleteNew()
    {
       disk_ResourceComment_BLL bll = new disk_ResourceComment_BLL();
       JsonObject jo = new JsonObject();
       try
       {
           // A deleteid that is not a GUID throws inside the try and gets the same related-records
           // message as a failed database delete.
           if (bll.DeleteItem(new Guid(Request["deleteid"].ToString())))
           {
               jo.Accumulate("state",1);
               jo.Accumulate("data","已删除该项!");
           }
           else
           {
               jo.Accumulate("state", -1);
               jo.Accumulate("data", "删除操作失败！");
           }
       }
       catch (Exception)
       {
           // Any exception reaches this branch, whatever its cause.
           jo.Accumulate("state", -1);
           jo.Accumulate("data", "删除操作失败！是否存在关联信息！");
       }
        Response.Write (jo);
        Response.End();        
    }

    private void DeleteSelect()
    {
        disk_ResourceComment_BLL bll = new disk_ResourceComment_BLL();
        JsonObject jo = new JsonObject();
        // Trimmed first, so a list of only spaces counts as empty.
        string temp = Request["deleteselect"].ToString().Trim();
        if (temp.Trim()==string.Empty)
        {
            jo.Accumulate("state",-1);
            jo.Accumulate("data", "抱歉 无效的参数！");
        }
        else
        {
            try
            {
                string[] temps = temp.Split(new char[] {','});
                // The split strings go to DeleteList, which returns a count; data then holds that
                // number instead of a message.
                int deletedCount = bll.DeleteList(temps);
                jo.Accumulate("state", 1);
                jo.Accumulate("data", deletedCount);
            }
            catch(Exception)
            {
                jo.Accumulate("state", -1);
                jo.Accumulate("data", "删除操作失败！是否存在关联信息！");
            }
        }
        Response.Write(jo);
        Response.End();
    }

    public void BuildQuery(MyQuery  query)
    {
       
// Each filter applies only when its parameter is present and not blank; rc_id, rc_dfid and rc_urid
// must parse as GUIDs, rc_index as an int and rc_cdate as a date, or the parse throws.
if (Request["rc_id"]!=null  && Request["rc_id"].ToString ().Trim ()!=string.Empty)
query.AddParam(disk_ResourceComment_DAL.rc_idParam(),new Guid(Request["rc_id"].ToString ().Trim()),OperType.Equals);
	  
if (Request["rc_index"]!=null  && Request["rc_index"].ToString ().Trim ()!=string.Empty)
query.AddParam(disk_ResourceComment_DAL.rc_indexParam(),Convert.ToInt32(Request["rc_index"].ToString().Trim()), OperType.Equals);
	  
// The comment text must match exactly, while the name filters at the end use Contains.
if (Request["rc_comment"]!=null  && Request["rc_comment"].ToString ().Trim ()!=string.Empty)
query.AddParam(disk_ResourceComment_DAL.rc_commentParam(),Request["rc_comment"].ToString().Trim(), OperType.Equals);
	  
if (Request["rc_dfid"]!=null  && Request["rc_dfid"].ToString ().Trim ()!=string.Empty)
query.AddParam(disk_ResourceComment_DAL.rc_dfidParam(),new Guid(Request["rc_dfid"].ToString ().Trim()),OperType.Equals);
	  
if (Request["rc_urid"]!=null  && Request["rc_urid"].ToString ().Trim ()!=string.Empty)
query.AddParam(disk_ResourceComment_DAL.rc_uridParam(),new Guid(Request["rc_urid"].ToString ().Trim()),OperType.Equals);
	  
if (Request["rc_cdate"]!=null  && Request["rc_cdate"].ToString ().Trim ()!=string.Empty)
query.AddParam(disk_ResourceComment_DAL.rc_cdateParam(), DateTime.Parse(Request["rc_cdate"].ToString().Trim()), OperType.Equals);
	  
        if (Request["ur_name"]!=null  && Request["ur_name"].ToString ().Trim ()!=string.Empty)
query.AddParam(disk_user_DAL.ur_nameParam(),Request["ur_name"].ToString().Trim(), OperType.Contains);
// df_user also filters on the user name column, so sending both it and ur_name calls AddParam
// twice on ur_name.
if (Request["df_user"]!=null  && Request["df_user"].ToString().Trim()!=string.Empty)
query.AddParam(disk_user_DAL.ur_nameParam(),Request["df_user"].ToString().Trim(), OperType.Contains);
// df_name matches file names by Contains against the joined file table.
if (Request["df_name"]!=null  && Request["df_name"].ToString().Trim()!=string.Empty)
query.AddParam(disk_ResourceFile_DAL.df_nameParam(),Request["df_name"].ToString().Trim(), OperType.Contains);
	  
    }  

}
