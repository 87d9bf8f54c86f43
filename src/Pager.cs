/*
 * Renders a pager whose first, previous, next, last and jump buttons and a window of numbered page
 * links all raise one bubbled command. The pager turns that command into a zero-based target page
 * index and passes it to PageIndexChanging handlers. State lives in ViewState: PageIndex, PageSize
 * and ItemCount are set from outside, and PageCount is derived from the last two on every build.
 * InitControls throws away and rebuilds all child controls, then PerformPageLinkButton fills the
 * numbered links and enables or disables the navigation buttons. After a handler runs, the tree is
 * rebuilt so the links follow whatever PageIndex the handler stored.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace MyControlsNew
{
    /// <summary>
    /// Rendered inside a div (see TagKey); as a naming container it gives the generated buttons
    /// unique IDs, which lets their postbacks reach this control again.
    /// </summary>
    [ToolboxData("<{0}:Pager runat=server></{0}:Pager>")]
    public class Pager : WebControl, INamingContainer
    {
        private HtmlGenericControl _pagination = null;
        /// <summary>
        /// Holds the numbered page links; PerformPageLinkButton clears and refills it on every
        /// build.
        /// </summary>
        private HtmlGenericControl _spanCenter = null;
        private Label _lblBreak = null;
        /// <summary>
        /// One label reused for the current page, so that page shows as plain text instead of a
        /// link.
        /// </summary>
        private Label _lblCur = null;
        private Label _lblPageInfo = null;
        private TextBox _txtGoto = null;

        private LinkButton _linkFirst = null;
        private LinkButton _linkPrev = null;
        private LinkButton _linkNext = null;
        private LinkButton _linkLast = null;
        private LinkButton _linkGoto = null;

        //传递过来的常量
        private const string COMM_NAME_PAGING = "PageIndexChanging";
        /// <summary>
        /// Every button shares the command name PageIndexChanging; the argument picks the action,
        /// and numbered links use Page and carry their target in their own text.
        /// </summary>
        private const string COMM_ARG_FIRST = "First";
        private const string COMM_ARG_PREV = "Prev";
        private const string COMM_ARG_NEXT = "Next";
        private const string COMM_ARG_LAST = "Last";
        private const string COMM_ARG_GOTO = "Goto";
        private const string COMM_ARG_PAGE = "Page";
        private const string TEXT_FIRST = "首页";
        private const string TEXT_PREV = "上一页";
        private const string TEXT_NEXT = "下一页";
        private const string TEXT_LAST = "末页";
        private const string TEXT_GOTO = "确定";

        /// <summary>
        /// Static key shared by all pagers, under which handlers are stored in the inherited Events
        /// list.
        /// </summary>
        private static readonly object EventPageIndexChanging = new object();

        public event PageEventHandler PageIndexChanging
        {
            add { Events.AddHandler(EventPageIndexChanging, value); }
            remove { Events.RemoveHandler(EventPageIndexChanging, value); }
        }

        protected override HtmlTextWriterTag TagKey
        {
            get
            {
                return HtmlTextWriterTag.Div;
            }
        }

        /// <summary>
        /// Builds the child tree at once so the fields are never null when ItemCount is assigned or
        /// a command arrives before CreateChildControls runs.
        /// </summary>
        public Pager()
        {
            InitControls();
        }

        protected override void CreateChildControls()
        {
            InitControls();
        }

        private void InitControls()
        {
            // Clearing first makes each rebuild replace the old tree instead of adding a second
            // copy.
            Controls.Clear();

            // 跳到的控件
            _txtGoto = new TextBox();
            _txtGoto.Width = Unit.Pixel(38);

            _lblCur = new Label();
            _lblCur.CssClass = "pageCur";

            _lblBreak = new Label();
            _lblBreak.CssClass = "pageBreak";
            _lblBreak.Text = "...";

            // 首页
            _linkFirst = new LinkButton();
            _linkFirst.CommandName = COMM_NAME_PAGING;
            _linkFirst.CommandArgument = COMM_ARG_FIRST;
            _linkFirst.Text = TEXT_FIRST;

            // 上一页
            _linkPrev = new LinkButton();
            _linkPrev.CommandName = COMM_NAME_PAGING;
            _linkPrev.CommandArgument = COMM_ARG_PREV;
            _linkPrev.Text = TEXT_PREV;

            // 下一页
            _linkNext = new LinkButton();
            _linkNext.CommandName = COMM_NAME_PAGING;
            _linkNext.CommandArgument = COMM_ARG_NEXT;
            _linkNext.Text = TEXT_NEXT;

            // 尾页
            _linkLast = new LinkButton();
            _linkLast.CommandName = COMM_NAME_PAGING;
            _linkLast.CommandArgument = COMM_ARG_LAST;
            _linkLast.Text = TEXT_LAST;

            // 跳转页
            _linkGoto = new LinkButton();
            _linkGoto.CommandName = COMM_NAME_PAGING;
            _linkGoto.CommandArgument = COMM_ARG_GOTO;
            _linkGoto.Text = TEXT_GOTO;

            // 本控件
            _pagination = new HtmlGenericControl();

            // The order of these adds is the render order: first, previous, page numbers, next,
            // last, info text, jump box, jump button.
            _pagination.Controls.Add(_linkFirst);
            _pagination.Controls.Add(_linkPrev);

            _spanCenter = new HtmlGenericControl("span");
            _pagination.Controls.Add(_spanCenter);

            _pagination.Controls.Add(_linkNext);
            _pagination.Controls.Add(_linkLast);

            _lblPageInfo = new Label();
            _pagination.Controls.Add(_lblPageInfo);
            _pagination.Controls.Add(_txtGoto);
            _pagination.Controls.Add(_linkGoto);
            //父类
            Controls.Add(_pagination);

            // 赋予按钮相应的索引
            PerformPageLinkButton();
        }

        /// <summary>
        /// Child LinkButtons bubble their Command events here; any command is handled and reported
        /// as consumed, so it goes no further up the tree, even when LinkButton_Command ignores it.
        /// </summary>
        protected override bool OnBubbleEvent(object source, EventArgs args)
        {
            bool bubble = false;

            if (args is CommandEventArgs)
            {
                CommandEventArgs commandArgs = (CommandEventArgs)args;
                LinkButton_Command(source, commandArgs);

                bubble = true;
            }

            return bubble;
        }

        /// <summary>
        /// 处理按钮点击事件,更改当前页转发给外部事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LinkButton_Command(object sender, CommandEventArgs e)
        {
            // Commands with another name stop here without raising the event or rebuilding.
            if (!COMM_NAME_PAGING.Equals(e.CommandName))
            { return; }

            LinkButton link = (LinkButton)sender;
            if (link == null)
            { return; }

            // Stays -1 only for an unknown argument, and that -1 is still passed to handlers.
            int pageIndex = -1;
            switch ((string)e.CommandArgument)
            {
                case COMM_ARG_FIRST:
                    pageIndex = 0;
                    break;
                case COMM_ARG_PREV:
                    // On the first page Previous stays at 0 rather than going negative.
                    if (PageIndex == 0)
                    {
                        pageIndex = 0;
                        break;
                    }
                    pageIndex = PageIndex - 1;
                    break;
                case COMM_ARG_NEXT:
                    // On the last page Next stays at PageCount - 1.
                    if (PageIndex == PageCount - 1)
                    {
                        pageIndex = PageCount - 1;
                        break;
                    }
                    pageIndex = PageIndex + 1;
                    break;
                case COMM_ARG_LAST:
                    pageIndex = PageCount - 1;
                    break;
                case COMM_ARG_GOTO:
                    // The box holds a one-based number, so it is decremented and clamped: with 9
                    // pages, 12 becomes 11 and then 8. Text that does not parse leaves the 0 that
                    // TryParse sets, which is the first page.
                    if (int.TryParse(_txtGoto.Text, out pageIndex))
                    {
                        pageIndex--;
                        if (pageIndex > PageCount - 1)
                            pageIndex = PageCount - 1;
                        if (pageIndex < 0)
                            pageIndex = 0;
                    }
                    break;
                case COMM_ARG_PAGE:
                    // A numbered link's text is its one-based page, so text 6 gives index 5.
                    pageIndex = System.Convert.ToInt32(link.Text) - 1;
                    break;
                default:
                    break;
            }

            // The pager never assigns PageIndex; the rebuild below draws the links from whatever
            // PageIndex the handler stored, so a handler that leaves it alone keeps the old page
            // marked.
            PageEventArgs pageEventArgs = new PageEventArgs(pageIndex);
            OnPageIndexChanging(pageEventArgs);

            InitControls();
        }

        /// <summary>
        /// 页码改变时发生。
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnPageIndexChanging(PageEventArgs e)
        {
            // With no subscriber this throws, so a page using the pager must attach
            // PageIndexChanging.
            PageEventHandler handler = (PageEventHandler)Events[EventPageIndexChanging];
            if (handler != null)
                handler(this, e);
            else
                throw new ArgumentNullException("未设置OnPageIndexChaning事件");
        }

        /// <summary>
        /// 每页记录的个数。
        /// </summary>
        public int PageSize
        {
            get
            {
                // A missing, non-integer or non-positive value falls back to Constants.PageSize,
                // so 0 or -5 both give 10.
                int size = 0;
                object s = ViewState["PageSize"];
                if (s == null || !typeof(int).Equals(s.GetType()))
                {
                    size = Constants.PageSize;
                }
                else
                {
                    size = (int)s > 0 ? (int)s : Constants.PageSize;
                }

                return size;
            }
            set
            {
                ViewState["PageSize"] = value;
            }
        }


        /// <summary>
        /// 当前页的索引。
        /// </summary>
        public int PageIndex
        {
            get
            {
                // Unset or non-integer values give 0, and negative ones are clamped to 0.
                object o = ViewState["PageIndex"];
                if (o == null || !typeof(int).Equals(o.GetType()))
                {
                    return 0;
                }
                else
                {
                    int n = (int)o;
                    return n >= 0 ? n : 0;
                }
            }
            set { ViewState["PageIndex"] = value; }
        }


        /// <summary>
        /// 记录总数。
        /// </summary>
        public int ItemCount
        {
            get
            {
                return ViewState["ItemCount"] == null ? 0 : (int)ViewState["ItemCount"];
            }
            set
            {
                ViewState["ItemCount"] = value;
                // Assigning the total rebuilds the tree so the page count and links follow it;
                // PageIndex triggers no rebuild, so set it before ItemCount for the links to
                // reflect it straight away.
                InitControls();
            }
        }

        /// <summary>
        /// 页数。
        /// </summary>
        private int PageCount
        {
            get
            {
                // Never below 1, so an empty list still reports one page.
                object o = ViewState["PageCount"];
                if (o == null || !typeof(int).Equals(o.GetType()))
                {
                    return 1;
                }
                else
                {
                    int n = (int)o;
                    return n >= 1 ? n : 1;
                }
            }
            set { ViewState["PageCount"] = value; }
        }

        /// <summary>
        /// 根据记录总数和每页记录的个数计算页数。
        /// </summary>
        /// <returns></returns>
        private void CalculatePageCount()
        {
            // Ceiling division: 25 items at 10 per page give 2 + 1 = 3 pages, 20 give exactly 2; 0
            // items store 0, which the getter reads back as 1.
            PageCount = ItemCount / PageSize + (ItemCount % PageSize > 0 ? 1 : 0);
        }

        /// <summary>
        /// 显示页码数量。
        /// </summary>
        private int PageNumCount
        {
            get
            {
                object o = ViewState["PageNumCount"];
                if (o == null || !typeof(int).Equals(o.GetType()))
                {
                    return 7;
                }
                else
                {
                    int n = (int)o;
                    return n >= 0 ? n : 0;
                }
            }
            set { ViewState["PageNumCount"] = value; }
        }

        /// <summary>
        /// 是否显示页码。默认为显示。
        /// </summary>
        public bool IsShowPageNum
        {
            get
            {
                object o = ViewState["IsShowPageNum"];
                if (o == null || !typeof(bool).Equals(o.GetType()))
                {
                    return true;
                }
                else
                {
                    return (bool)o;
                }
            }
            set { ViewState["IsShowPageNum"] = value; }
        }


        /// <summary>
        /// 设置翻页连接
        /// </summary>
        private void PerformPageLinkButton()
        {
            // Recomputed on every build so it reflects the current ItemCount and PageSize.
            CalculatePageCount();

            // With no items the newly created number span stays empty, leaving only the info text
            // and the disabled buttons.
            if (ItemCount != 0)
            {
                _spanCenter.Controls.Clear();

                if (PageIndex >= PageCount)
                {
                    throw new ArgumentOutOfRangeException("PageIndex越界。");
                }

                if (IsShowPageNum)
                {
                    // With the default window of 7, half is 7 / 2 + 1 = 4, so pages 1 to 4 use the
                    // fixed window and later pages the sliding one.
                    int half = PageNumCount / 2 + 1;
                    int i = 0;
                    // Current page near the start: show pages from 1 up to the window size or the
                    // page count, whichever is smaller.
                    if (PageIndex + 1 <= half)
                    {
                        for (; i < PageNumCount && i < PageCount; i++)
                        {
                            if (i == PageIndex)
                            {
                                _lblCur.Text = (i + 1).ToString();
                                _spanCenter.Controls.Add(_lblCur);
                            }
                            else
                            {
                                LinkButton link = new LinkButton();
                                link.CommandName = COMM_NAME_PAGING;
                                link.CommandArgument = COMM_ARG_PAGE;
                                link.Text = (i + 1).ToString();
                                _spanCenter.Controls.Add(link);
                            }
                        }
                        // i stops at the window size, so a break follows only when pages remain
                        // beyond it; 5 pages with a window of 7 get none.
                        if (i < PageCount)
                        {
                            _spanCenter.Controls.Add(_lblBreak);
                        }
                    }
                    // The two conditions are exclusive, so exactly one window is built.
                    if (PageIndex + 1 > half)
                    {
                        //中间
                        Label lblBreak2 = new Label();
                        lblBreak2.CssClass = "pageBreak";
                        lblBreak2.Text = "...";
                        _spanCenter.Controls.Add(lblBreak2);

                        // The window starts half - 1 pages before the current one: PageIndex 5
                        // (page 6) gives i = 6 - 4 = 2, so pages 3 to 9 show with page 6 fourth.
                        i = PageIndex + 1 - half;

                        for (int j = 0; j < PageNumCount && i < PageCount; j++)
                        {
                            if (i == PageIndex)
                            {
                                _lblCur.Text = (i + 1).ToString();
                                _spanCenter.Controls.Add(_lblCur);
                            }
                            else
                            {
                                LinkButton link = new LinkButton();
                                link.CommandName = COMM_NAME_PAGING;
                                link.CommandArgument = COMM_ARG_PAGE;
                                link.Text = (i + 1).ToString();
                                _spanCenter.Controls.Add(link);
                            }
                            i++;
                        }
                        if (i < PageCount)
                        {
                            _spanCenter.Controls.Add(_lblBreak);
                        }
                    }
                }
            }

            _lblPageInfo.Text = string.Format("共{0}条/{1}页 转到 ", ItemCount, PageCount);
            _lblPageInfo.CssClass = "pageSpan";

            // One page, including the empty case, disables all four navigation buttons.
            if (PageCount == 1)
            {
                _linkFirst.Enabled = false;
                _linkFirst.CssClass = "disable";
                _linkPrev.Enabled = false;
                _linkPrev.CssClass = "disable";
                _linkLast.Enabled = false;
                _linkLast.CssClass = "disable";
                _linkNext.Enabled = false;
                _linkNext.CssClass = "disable";
            }
            else
            {
                // The buttons are recreated on every build, so their CssClass starts empty and
                // only disabled ones need the disable class set.
                if (PageIndex == 0)
                {
                    _linkFirst.Enabled = false;
                    _linkFirst.CssClass = "disable";
                    _linkPrev.Enabled = false;
                    _linkPrev.CssClass = "disable";
                    _linkLast.Enabled = true;
                    _linkNext.Enabled = true;
                }
                else if (PageIndex == PageCount - 1)
                {
                    _linkFirst.Enabled = true;
                    _linkPrev.Enabled = true;
                    _linkLast.Enabled = false;
                    _linkLast.CssClass = "disable";
                    _linkNext.Enabled = false;
                    _linkNext.CssClass = "disable";
                }
                else
                {
                    _linkFirst.Enabled = true;
                    _linkPrev.Enabled = true;
                    _linkLast.Enabled = true;
                    _linkNext.Enabled = true;
                }
            }
        }
    }
}
