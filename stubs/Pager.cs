// Stand-in for the outside pager control the disk_Down pages use as PagerButtom (its library is
// not named in the code and no registry here serves one): renders page links that post back and
// raise PageChanged with the new CurrentPageIndex (1-based, as PageingQuery takes it).
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Stubs
{
    public class Pager : WebControl, IPostBackEventHandler
    {
        public event EventHandler PageChanged;

        public Pager() : base(HtmlTextWriterTag.Div) { }

        /// <summary>
        /// 当前页（从 1 开始）
        /// </summary>
        public int CurrentPageIndex
        {
            get { return ViewState["CurrentPageIndex"] == null ? 1 : (int)ViewState["CurrentPageIndex"]; }
            set { ViewState["CurrentPageIndex"] = value; }
        }

        /// <summary>
        /// 每页记录数
        /// </summary>
        public int PageSize
        {
            get { return ViewState["PageSize"] == null ? 10 : (int)ViewState["PageSize"]; }
            set { ViewState["PageSize"] = value; }
        }

        /// <summary>
        /// 总记录数
        /// </summary>
        public int RecordCount
        {
            get { return ViewState["RecordCount"] == null ? 0 : (int)ViewState["RecordCount"]; }
            set { ViewState["RecordCount"] = value; }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            CurrentPageIndex = int.Parse(eventArgument);
            if (PageChanged != null) PageChanged(this, EventArgs.Empty);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            int pages = (RecordCount + PageSize - 1) / PageSize;
            for (int i = 1; i <= pages; i++)
            {
                if (i == CurrentPageIndex)
                {
                    writer.RenderBeginTag(HtmlTextWriterTag.Span);
                    writer.Write(i);
                }
                else
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Href, Page.ClientScript.GetPostBackClientHyperlink(this, i.ToString()));
                    writer.RenderBeginTag(HtmlTextWriterTag.A);
                    writer.Write(i);
                }
                writer.RenderEndTag();
                writer.Write(' ');
            }
        }
    }
}
