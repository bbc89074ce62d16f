/*
 * Shows one resource file's details, its average score and a paged list of user comments, and lets
 * the current user score and comment on it. On the first load, Page_Load reads the record by the
 * "id" query value and puts its id and stored path into ViewState. BindData, the submit handler
 * and the pager all read that id back from ViewState["rfid"], so they rely on that first load
 * having run. The public did field is refilled from ViewState on every request so the markup can
 * use the stored path as the download address.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WebDisk_BLL;
using WebDisk_Model;
using WebDisk_DAL;
using disk_DBUtility;
using disk_Common;

public partial class disk__admin_manager_disk_ResourceFile_disk_Down : System.Web.UI.Page
{
    /// <summary>
    /// Holds the record's stored file path, copied from ViewState["did"] at the end of each
    /// Page_Load; it is empty when ViewState holds nothing.
    /// </summary>
    public string did = string.Empty;
    public string currentScore = "0.0";

    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the first request fills the labels and ViewState; postbacks keep them through view
        // state.
        if (!IsPostBack)
        {
            if (Request["id"] != null)
            {
                disk_ResourceFile_BLL rfb = new disk_ResourceFile_BLL();
                // "id" must be a Guid string, because new Guid throws a FormatException on
                // anything else.
                disk_ResourceFile_Model model = rfb.GetModel(new Guid(Request["id"].ToString()));
                ViewState["rfid"] = model.df_id.ToString();
                ViewState["did"] = model.df_path;
                labName.Text = model.df_name;
                litNote.Text = model.df_note;
                disk_ResourceScore_BLL rsb = new disk_ResourceScore_BLL();
                // The average is shown with one decimal place, e.g. an average of 3.67 shows as
                // "3.7".
                hfAvgScore.Value = rsb.GetResourceFileScore(model.df_id).ToString("0.0");
                hfDid.Value = model.df_id.ToString();

                disk_Catalog_BLL cbll = new disk_Catalog_BLL();

                labPath.Text = cbll.GetCataLogPath(model.df_dcid); //目录路径名
                BindData();
             
            }
        }
        // This runs on postbacks too, so did stays set after a comment is submitted or the page
        // changes.
        did = Convert.ToString(ViewState["did"]); //下载地址
    }
    /// <summary>
    /// 绑定评价数据
    /// </summary>
    private void BindData()
    {
        // Joins users to comments on user id equals comment user id, so each comment row carries
        // the commenter's name.
        MyFrom fm = new MyFrom(disk_user_DAL.TableName);
        fm.InnerJoin(disk_user_DAL.TableName, disk_ResourceComment_DAL.TableName ,disk_user_DAL.ur_id, disk_ResourceComment_DAL.rc_urid);
      
        MyQuery query = new MyQuery(fm);

        query.AddColumn(disk_user_DAL.ur_name);
        query.AddColumn(disk_ResourceComment_DAL.rc_cdate);
        query.AddColumn(disk_ResourceComment_DAL.rc_comment);
        query.AddColumn(disk_ResourceComment_DAL.rc_index);
        query.AddOrder(disk_ResourceComment_DAL.rc_index, true);
        // Limits the rows to comments on this file; it needs ViewState["rfid"], and ToString on a
        // missing entry throws.
        query.AddParam(disk_ResourceComment_DAL.rc_dfidParam(), new Guid(ViewState["rfid"].ToString()), OperType.Equals);

        disk_user_BLL ubll = new disk_user_BLL();
        int records =0;


        // PageingQuery returns only the current page's rows and passes the total count out through
        // records, which the pager needs to work out the page count.
        rptList.DataSource = ubll.PageingQuery(PagerButtom.CurrentPageIndex, PagerButtom.PageSize, query, out records);
        rptList.DataBind();

        PagerButtom.RecordCount = records;
    }

    /// <summary>
    /// 保存评价与打分结果
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // getUser returns the current user's id as a string, which must parse as a Guid.
        Guid urid = new Guid(disk_user_BLL.getUser());
        Guid rfid = new Guid(ViewState["rfid"].ToString());
        // A blank hidden score means the user gave no score; a comment alone is still saved below.
        if (hfScore.Value.Trim() != string.Empty)
        {
            // Convert.ToInt32 throws if the hidden field holds non-numeric text.
            int score = Convert.ToInt32(hfScore.Value);

            disk_ResourceScore_BLL rsbll = new disk_ResourceScore_BLL();
            // There is one score per user per file: isExistScore returns the existing record's id
            // or Guid.Empty, so a second submit updates the score instead of adding another.
            Guid existScore = rsbll.isExistScore(urid, rfid);
            if (existScore != Guid.Empty)
            {
                disk_ResourceScore_Model rsModel = rsbll.GetModel(existScore);
                rsModel.rs_score = score;
                rsbll.Update(rsModel);
            }
            else
            {
                disk_ResourceScore_Model rsModel = new disk_ResourceScore_Model();
                rsModel.rs_id = Guid.NewGuid();
                rsModel.rs_score = score;
                rsModel.rs_rfid = rfid;
                rsModel.rs_urid = urid;
                rsModel.rs_date = DateTime.Now;
                rsbll.Add(rsModel);
            }
        }
        // The text goes through PageValidate.InputText with a limit of 500; an empty result skips
        // saving a comment.
        string content = PageValidate.InputText(txtPj.Text.Trim(), 500);
        if (content != string.Empty)
        {
            disk_ResourceComment_BLL rbll = new disk_ResourceComment_BLL();
            disk_ResourceComment_Model rModel = new disk_ResourceComment_Model();
            rModel.rc_id = Guid.NewGuid();
            rModel.rc_comment = content;
            rModel.rc_dfid = rfid;
            rModel.rc_urid = urid;
            rModel.rc_cdate = DateTime.Now;
            rbll.Add(rModel);
        }
        // Clears the box and rebinds so the new comment shows in the list at once.
        txtPj.Text = string.Empty;
        BindData();
        
    }

    /// <summary>
    /// Rebinding picks up the pager's new CurrentPageIndex.
    /// </summary>
    protected void Pager_PageChanged(object sender, EventArgs e)
    {
        BindData();
    }
}
