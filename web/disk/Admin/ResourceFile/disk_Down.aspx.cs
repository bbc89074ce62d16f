/*
 * Shows one resource file to a signed-in admin, takes a score and a comment for it, and lists its
 * comments page by page. On the first GET with an id, Page_Load loads the record, keeps its id and
 * path in ViewState, fills the labels, average score and catalog path, then calls BindData.
 * BindData and btnSubmit_Click read the id back from ViewState "rfid" on later postbacks, so both
 * need that first load to have run with an id.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WebDisk_Model;
using WebDisk_BLL;
using disk_DBUtility;
using WebDisk_DAL;
using disk_Common;

public partial class disk_Admin_ResourceFile_disk_Down : System.Web.UI.Page
{
    /// <summary>
    /// Read by the markup to build the download link; it is refilled from ViewState on every
    /// request and stays empty if the page was first opened without an id.
    /// </summary>
    public string did = string.Empty;
    public string currentScore = "0.0";


    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs before any data is read, on postbacks as well as the first load.
        disk_user_BLL.AdminNotLoginBack();
        if (!this.IsPostBack && Request["id"] != null)
        {
            disk_ResourceFile_BLL rfBll = new disk_ResourceFile_BLL();
            WebDisk_Model.disk_ResourceFile_Model rf = rfBll.GetModel(new Guid(Request["id"].ToString()));
            // Request["id"] is read only on the first load, so the id and path are kept in
            // ViewState for the postbacks that follow.
            this.ViewState["rfid"] = rf.df_id.ToString();
            this.ViewState["did"] = rf.df_path;

            labName.Text = rf.df_name;
            litNote.Text = rf.df_note;

            //获取平均值
            WebDisk_BLL.disk_ResourceScore_BLL rsBll = new disk_ResourceScore_BLL();
            // The "0.0" format keeps one decimal place, so an average of 3.666 shows as "3.7".
            hfAvgScore.Value = rsBll.GetResourceFileScore(rf.df_id).ToString("0.0");
            hfDid.Value = rf.df_id.ToString();

            //获取目录路径
            WebDisk_BLL.disk_Catalog_BLL catalogBll = new WebDisk_BLL.disk_Catalog_BLL();
            labPath.Text = catalogBll.GetCataLogPath(rf.df_dcid);

            BindData();
        }
        // Runs on every request, so the link survives postbacks from scoring and paging.
        did = Convert.ToString(this.ViewState["did"]); //下载地址
    }

    private void  BindData()
    {
        // Joins users to comments on the user id, selects the commenter name, date, text and
        // index, and filters by the file id saved in ViewState. The current page comes from
        // PagerButtom, and the total row count from the out parameter is fed back to it after
        // binding.
        MyFrom mf = new MyFrom(disk_user_DAL.TableName);
        mf.InnerJoin(disk_user_DAL.TableName, disk_ResourceComment_DAL.TableName, disk_user_DAL.ur_id, disk_ResourceComment_DAL.rc_urid);
        MyQuery mq = new MyQuery(mf);
        mq.AddColumn(disk_user_DAL.ur_name);
        mq.AddColumn(disk_ResourceComment_DAL.rc_cdate);
        mq.AddColumn(disk_ResourceComment_DAL.rc_comment);
        mq.AddColumn(disk_ResourceComment_DAL.rc_index);
        mq.AddOrder(disk_ResourceComment_DAL.rc_index, true);
        mq.AddParam(disk_ResourceComment_DAL.rc_dfidParam(), new Guid(this.ViewState["rfid"].ToString()), OperType.Equals);

        WebDisk_BLL.disk_user_BLL userBll = new WebDisk_BLL.disk_user_BLL();
        int count = 0;
        this.rptList.DataSource = userBll.PageingQuery(this.PagerButtom.CurrentPageIndex, this.PagerButtom.PageSize, mq, out count);
        this.rptList.DataBind();
        this.PagerButtom.RecordCount = count;
    }

    //评分
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // getUser returns the signed-in user id as a string, and it is parsed here as a Guid.
        Guid userId = new Guid(disk_user_BLL.getUser());
        Guid rfId = new Guid(this.ViewState["rfid"].ToString());

        // An empty score skips the rating, so one submit can save a score, a comment, both or
        // neither; a non-integer value throws in Convert.ToInt32.
        if (hfScore.Value.Trim() != string.Empty)
        {
            int score = Convert.ToInt32(hfScore.Value);

            WebDisk_BLL.disk_ResourceScore_BLL rsBll = new WebDisk_BLL.disk_ResourceScore_BLL();
            // isExistScore returns Guid.Empty when this user has not scored the file yet, so each
            // user keeps one score per file that is updated in place rather than added again.
            Guid rsid = rsBll.isExistScore(userId, rfId);
            //已评分进行修改
            if (rsid != Guid.Empty)
            {
                WebDisk_Model.disk_ResourceScore_Model rsModel = rsBll.GetModel(rsid);
                rsModel.rs_score = score;
                rsBll.Update(rsModel);
            }
            else
            {
                WebDisk_Model.disk_ResourceScore_Model rsModel = new disk_ResourceScore_Model();
                rsModel.rs_id = Guid.NewGuid();
                rsModel.rs_score = score;
                rsModel.rs_rfid = rfId;
                rsModel.rs_urid = userId;
                rsModel.rs_date = System.DateTime.Now;

                rsBll.Add(rsModel);
            }
        }

        // The comment is cut to 500 characters by InputText, and a blank result means no comment
        // row is added.
        string pj = PageValidate.InputText(txtPj.Text.Trim(), 500);
        if (pj != string.Empty)
        {
            WebDisk_BLL.disk_ResourceComment_BLL bll = new disk_ResourceComment_BLL();
            WebDisk_Model.disk_ResourceComment_Model pmodel = new disk_ResourceComment_Model();
            pmodel.rc_id = Guid.NewGuid();
            pmodel.rc_comment = pj;
            pmodel.rc_dfid = rfId;
            pmodel.rc_urid = userId;
            pmodel.rc_cdate = System.DateTime.Now;

            bll.Add(pmodel);
        }

        // The box is cleared and the list rebound so the new comment shows on the current page.
        this.txtPj.Text = string.Empty;
        BindData();
    }

    protected void Pager_PageChanged(object sender, EventArgs e)
    {
        // CurrentPageIndex already holds the new page when this fires, so a rebind is all that is
        // needed.
        BindData();
    }


}
