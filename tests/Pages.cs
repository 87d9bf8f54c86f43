/*
 * Pages that PageFactory serves by class name. RecordingProvider turns BasePage's transaction
 * calls into log tokens, so a test can read their order in front of the response. EntryPage and
 * PagerPage build their forms in FrameworkInitialize and read the query string to decide what a
 * check or click does, where an exception is thrown and how the pager is set up. Message is the
 * error page and lists the results of the page that moved the request to it.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DataProvider;

namespace MyControlsNew.Tests
{
    /// <summary>
    /// Writes the calls BasePage makes on its provider to the request's log.
    /// </summary>
    public class RecordingProvider : IDataProvider
    {
        /// <summary>
        /// The begin;, commit;, abort; and dispose; tokens in the expected logs come from here.
        /// </summary>
        public void BeginTransaction() { WebHost.Log.Append("begin;"); }
        public void CommitTransaction() { WebHost.Log.Append("commit;"); }
        public void AbortTransaction() { WebHost.Log.Append("abort;"); }
        public void DisposeObject() { WebHost.Log.Append("dispose;"); }
    }

    /// <summary>
    /// An entry form with every input control and the three checking buttons; the query sets what a click does.
    /// </summary>
    public class EntryPage : BasePage
    {
        public MessagePanel msg = new MessagePanel { ID = "msg" };
        /// <summary>
        /// The labels name the fields in the messages, and MaxLength 20 is the limit quoted in the
        /// E_1006 text.
        /// </summary>
        public TextBoxNormal name = new TextBoxNormal { ID = "name", Label = "Name", IsShowLabel = true, IsRequired = true, MaxLength = 20 };
        public TextBoxDateTime date = new TextBoxDateTime { ID = "date", Label = "Date" };
        public DropDownList city = new DropDownList { ID = "city", Label = "City", IsRequired = true };
        public RadioButtonList sex = new RadioButtonList { ID = "sex", Label = "Sex", IsRequired = true };
        public CheckBoxList hobby = new CheckBoxList { ID = "hobby", Label = "Hobby", IsRequired = true };
        public ListBox tags = new ListBox { ID = "tags", Label = "Tags", IsShowLabel = true, IsRequired = true };
        public TextArea note = new TextArea { ID = "note", Label = "Note", MaxLength = 5 };
        public DropDownList size = new DropDownList { ID = "size", Label = "Size", IsRequired = true };
        /// <summary>
        /// The three buttons that check and run a click in a transaction; go only redirects in
        /// script.
        /// </summary>
        public ButtonNormal save = new ButtonNormal { ID = "save", Text = "Save", WithTransaction = true };
        public LinkButtonNormal link = new LinkButtonNormal { ID = "link", Text = "Link", WithTransaction = true };
        public ImageButtonNormal image = new ImageButtonNormal { ID = "image", WithTransaction = true };
        public ButtonRedirect go = new ButtonRedirect { ID = "go", Url = "Next.aspx" };

        private string Q(string key)
        {
            // Null when the key is absent, which is how each switch below stays off.
            return Request.QueryString[key];
        }

        protected override MessagePanel MessagesPanel
        {
            get { return msg; }
        }

        protected override bool IsAlertMessages
        {
            get { return Q("alert") != null; }
        }

        /// <summary>
        /// Logs the call and, for ?checkall, records an error yet returns true; the tests expect
        /// that recorded error alone to stop the click.
        /// </summary>
        protected override bool CheckAll()
        {
            WebHost.Log.Append("checkall;");
            if (Q("checkall") != null)
            {
                ExecuteResults.AddError(MsgType.E1020);
            }
            return true;
        }

        protected override void FrameworkInitialize()
        {
            // Controls are added here, ahead of view state and post data loading, so they take
            // part in postbacks.
            base.FrameworkInitialize();
            // Replaces the provider so that BasePage's transaction calls land in the log.
            _dataProvider = new RecordingProvider();
            // Without ?type the value is Never; an unknown name makes Enum.Parse throw.
            name.ValidDataType = (ValidDataType)Enum.Parse(typeof(ValidDataType), Q("type") ?? "Never");
            name.ValidExpressionCustom = Q("custom");
            go.AppendQuotationMark = Q("noquote") == null;
            // These items are added on each request, while city and sex are bound only on the
            // first get and come back through view state.
            size.Items.Add("S");
            size.Items.Add("L");
            hobby.Items.Add("Music");
            hobby.Items.Add("Sports");
            tags.Items.Add("A");
            tags.Items.Add("B");
            save.Click += Clicked;
            link.Click += Clicked;
            // The image button's handler drops its arguments and calls Clicked.
            image.Click += delegate { Clicked(null, null); };
            save.ClickComplete += delegate { WebHost.Log.Append("complete;"); };
            link.ClickComplete += delegate { WebHost.Log.Append("complete;"); };
            image.ClickComplete += delegate { WebHost.Log.Append("complete;"); };
            save.ClickError += delegate { WebHost.Log.Append("clickerror;"); };
            link.ClickError += delegate { WebHost.Log.Append("clickerror;"); };
            image.ClickError += delegate { WebHost.Log.Append("clickerror;"); };
            HtmlForm form = new HtmlForm { ID = "form1" };
            // This order is the render order, which the label tests rely on.
            foreach (Control control in new Control[] { msg, name, date, city, sex, hobby, tags, note, size, save, link, image, go })
            {
                form.Controls.Add(control);
            }
            Controls.Add(form);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Q("load") != null)
            {
                throw new InvalidOperationException("load failed");
            }
            if (Q("last") != null)
            {
                WebHost.Log.Append(go.LastUrl + ";");
            }
            if (!IsPostBack)
            {
                city.DataSource = new[] { "Beijing", "Tokyo" };
                city.DataBind();
                sex.DataSource = new[] { "M", "F" };
                sex.DataBind();
            }
        }

        protected void Page_PreRender(object sender, EventArgs e)
        {
            // Only on postbacks, after the click has run.
            if (IsPostBack && Q("prerender") != null)
            {
                throw new InvalidOperationException("prerender failed");
            }
        }

        private void Clicked(object sender, EventArgs e)
        {
            WebHost.Log.Append("click;");
            switch (Q("click"))
            {
                // An info plus an error without an exception: the tests expect a rollback.
                case "error":
                    ExecuteResults.AddInfo(MsgType.E1108);
                    ExecuteResults.AddError(MsgType.E1021, name.Text);
                    break;
                case "throw":
                    ExecuteResults.AddError(MsgType.E1021, name.Text);
                    throw new InvalidOperationException("click failed");
                case "redirect":
                    // Response.Redirect ends the request with a thread abort; the tests expect a
                    // commit and then a coding error on the error page.
                    Response.Redirect("EntryPage.aspx");
                    break;
                default:
                    ExecuteResults.AddInfo(MsgType.E1108);
                    // A missing or empty ?click lands here; the date is logged as the control's
                    // parsed value.
                    WebHost.Log.Append("date=" + date.Value.ToString("yyyy-MM-dd") + ";");
                    break;
            }
        }
    }

    /// <summary>
    /// A pager over ?count= items (?size= a page); its handler stores the page it is given, unless ?nohandler.
    /// </summary>
    public class PagerPage : BasePage
    {
        public Pager pager = new Pager { ID = "pager" };

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            if (Request.QueryString["nohandler"] == null)
            {
                // Logs the requested index and Value, then sets PageIndex from it; with ?nohandler
                // none is attached, and a page change then gives an ArgumentNullException.
                pager.PageIndexChanging += delegate(object sender, PageEventArgs e)
                {
                    WebHost.Log.Append("to " + e.NewPageIndex + "/" + e.Value + ";");
                    pager.PageIndex = e.NewPageIndex;
                };
            }
            if (Request.QueryString["size"] != null)
            {
                // ?size overrides the page size; text that is not a number makes int.Parse throw.
                pager.PageSize = int.Parse(Request.QueryString["size"]);
            }
            HtmlForm form = new HtmlForm { ID = "form1" };
            form.Controls.Add(pager);
            Controls.Add(form);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The count is set on the first get only, so on postbacks the pager has to keep it
                // itself.
                pager.ItemCount = int.Parse(Request.QueryString["count"]);
            }
        }
    }

    /// <summary>
    /// The error page at Constants.URL_ERROR: lists the results of the page that transferred here.
    /// </summary>
    public class Message : Page
    {
        /// <summary>
        /// Writes only a fixed prefix and one li per result, so tests can match the list exactly.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("Message.aspx:");
            // During a transfer Context.Handler is still the page that transferred, so these are
            // its results.
            foreach (ExecuteResult result in ((BasePage)Context.Handler).ExecuteResults)
            {
                writer.Write("<li>" + result + "</li>");
            }
        }
    }
}
