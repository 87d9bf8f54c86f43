/*
 * Checks the library one feature at a time through real requests. Site gets or posts a page, and
 * the returned text is the log the page code wrote during the request followed by the HTML, so a
 * test can check both the order of calls and the output. Entry posts EntryPage with a valid form
 * plus changes, and PagerLink finds the postback target of a pager link for the next post. The
 * last tests call result collections, ControlStatus and exception types directly, without a
 * request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Xunit;

namespace MyControlsNew.Tests
{
    /// <summary>
    /// One test a job of ../shared/JOBS.md; the pages are served by Mono's System.Web (see WebHost).
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Each constant is the form data that makes one EntryPage button the source of the
        /// postback: a submit button sends its name and value, a link button is named in
        /// __EVENTTARGET, and an image button sends its click coordinates.
        /// </summary>
        public const string Save = "save=Save";
        public const string Link = "__EVENTTARGET=link";
        public const string Image = "image.x=1&image.y=1";

        /// <summary>
        /// One passing value for each EntryPage input; hobby$0 is the posted name of the first box
        /// of the hobby list.
        /// </summary>
        private static readonly string[] Valid = { "name=Alice", "date=2026-12-18", "city=Beijing", "sex=M", "hobby$0=Music", "tags=A", "note=hi", "size=S" };

        /// <summary>
        /// Posts EntryPage with valid input, where each change replaces the field of its name ("name" alone drops it).
        /// </summary>
        public static string Entry(string query, string button, params string[] changes)
        {
            // The button fields go first, then each valid field that no change names, then the
            // changes that carry a value. For example Entry("", Save, "name") posts save, date and
            // the rest but no name at all, while "name=Bob" would replace Alice.
            List<string> fields = new List<string>(button.Split('&'));
            foreach (string field in Valid)
            {
                if (!Array.Exists(changes, c => c.Split('=')[0] == field.Split('=')[0]))
                {
                    fields.Add(field);
                }
            }
            fields.AddRange(Array.FindAll(changes, c => c.Contains("=")));
            // A null html makes Post fetch the page first, so the view state and event validation
            // fields are current.
            return Site.Post("EntryPage.aspx" + query, null, fields.ToArray());
        }

        /// <summary>
        /// The postback target of the pager's link with this text.
        /// </summary>
        public static string PagerLink(string html, string text)
        {
            // The link text goes into the pattern as is; &#39; is the encoded quote in the
            // rendered href, and a link with no __doPostBack call, such as a disabled one, gives
            // an empty string.
            return Regex.Match(html, @"__doPostBack\(&#39;(pager\$ctl\d+)&#39;,&#39;&#39;\)"">" + text + "<").Groups[1].Value;
        }

        [Fact]
        public void Job1_SiteRegistersTheControlsOnAnAspxPage()
        {
            // Reading Instance builds the site folder and sets SiteDir, which the next line needs.
            Assert.NotNull(WebHost.Instance);
            // No test class is named Register, so PageFactory compiles this file, which checks
            // that the controls work from markup.
            File.WriteAllText(Path.Combine(WebHost.SiteDir, "Register.aspx"),
                "<%@ Page Language=\"C#\" Inherits=\"MyControlsNew.BasePage\" %>\n" +
                "<%@ Register TagPrefix=\"my\" Namespace=\"MyControlsNew\" Assembly=\"MyControlsNew\" %>\n" +
                "<form runat=\"server\"><my:TextBoxNormal ID=\"name\" runat=\"server\" Label=\"Name\" IsShowLabel=\"true\" /></form>");

            Assert.Contains("<div class=\"text\"><div class=\"divLabel\">Name: </div><input type=\"text\" name=\"name\"", Site.Get("Register.aspx"));
        }

        [Fact]
        public void Job2_CheckRunsOnSubmitBeforeClick()
        {
            Assert.Contains("<input id=\"sex_0\" type=\"radio\" name=\"sex\" value=\"M\" />", Site.Get("EntryPage.aspx"));
            // CheckAll runs before the transaction begins and before the click handler.
            Assert.StartsWith("checkall;begin;click;", Entry("", Save));

            // Without the required name the checks fail ahead of CheckAll: no checkall, begin or
            // click is logged, yet the provider is still disposed.
            string failed = Entry("", Save, "name");
            Assert.StartsWith("clickerror;dispose;", failed);
            Assert.Contains("<li>[ E_1001 ] - Name是必须输入项</li>", failed);
        }

        [Fact]
        public void Job3_TransactionAroundClick()
        {
            // The whole order of a good click: commit after the handler, ClickComplete after the
            // commit, disposal last; the date line is the posted text read back as a date.
            Assert.StartsWith("checkall;begin;click;date=2026-12-18;commit;complete;dispose;", Entry("", Save));
        }

        [Fact]
        public void Job4_MessagesBoundAtPreRender()
        {
            string html = Entry("", Save);

            Assert.Matches(@"<div id=""msg"" class=""message"">\s*<ul><li>\[ E_1108 \] - 操作成功</li></ul>\s*</div>", html);
            Assert.Contains("scrollToMessage('msg');", html);
        }

        [Fact]
        public void Job5_PageErrorIsLoggedAndTransferred()
        {
            string html = Site.Get("EntryPage.aspx?load=1");

            Assert.StartsWith("Message.aspx:<li>[ E_1107 ] - 操作异常。异常信息为：System.InvalidOperationException: load failed", html.Substring(html.IndexOf("Message.aspx")));
            Assert.Contains("<li>[ E_1104 ] - 操作异常</li>", html);
            DateTime now = DateTime.Now;
            // Month and day are not zero-padded in the path, since they come from int.ToString.
            string log = Path.Combine(WebHost.SiteDir, "Error", now.Year.ToString(), now.Month.ToString(), "Error " + now.Day + ".log");
            Assert.Contains("load failed", File.ReadAllText(log));

            // A failed check followed by a PreRender exception: both results reach the error page,
            // the check's first.
            html = Entry("?prerender=1", Save, "name");
            Assert.Contains("Message.aspx:<li>[ E_1001 ] - Name是必须输入项</li><li>[ E_1107 ] - 操作异常。异常信息为：System.InvalidOperationException: prerender failed", html);
        }

        [Fact]
        public void Job6_ResultsAndMessages()
        {
            ExecuteResultCollection results = new ExecuteResultCollection();
            results.AddInfo("Default.aspx", "Home", MsgType.E1108);
            // The same info again is refused with -1 and not added.
            Assert.Equal(-1, results.AddInfo("Default.aspx", "Home", MsgType.E1108));
            results.AddError(MsgType.E1021, "Alice");

            Assert.Equal(2, results.Count);
            Assert.True(results.HasError);
            Assert.False(results.HasException);
            // AutoRedirectTo is the info that carries a URL and a name.
            Assert.Equal("Home", results.AutoRedirectTo.Name);
            // The argument fills the message of the error code.
            Assert.Equal("[ E_1021 ] - Alice已存在", ((System.Collections.IList)results)[1].ToString());
            results.Clear();
            Assert.Empty(results);
            // Clear also drops the redirect target.
            Assert.Null(results.AutoRedirectTo);

            // A new folder, so the log file starts empty.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            MessageUtil.WriteLogFile("first", dir);
            MessageUtil.WriteLogFile("second", dir);
            DateTime now = DateTime.Now;
            // Both calls append to one file under year, month and day folders.
            string text = File.ReadAllText(Path.Combine(dir, now.Year.ToString(), now.Month.ToString(), now.Day + ".txt"));
            Assert.Matches("(?s)first.*second", text);
        }

        [Fact]
        public void Job7_LabelsAndRequiredMarkers()
        {
            string html = Site.Get("EntryPage.aspx");

            // A shown label, the maximum length and the required star all sit in one div around
            // the input.
            Assert.Contains("<div class=\"text\"><div class=\"divLabel\">Name: </div><input type=\"text\" maxlength=\"20\" name=\"name\" id=\"name\" /> <span class=\"required\">*</span></div>", html);
            // The date box has no label div, as IsShowLabel is not set on it.
            Assert.Contains("<div class=\"text\"><input type=\"text\" name=\"date\"", html);
            Assert.Contains("Hobby: <table id=\"hobby\">", html);
            Assert.Contains("Tags: <select name=\"tags\"", html);
            // The star after the city list and then the label of the sex list, which follows it on
            // the form.
            Assert.Contains("</select> <span class=\"required\">*</span>Sex: <table", html);
        }

        [Fact]
        public void Job8_PagerPagesThroughItems()
        {
            string html = Site.Get("PagerPage.aspx?count=95");
            // 95 items at 10 a page make 10 pages.
            Assert.Contains("共95条/10页 转到 ", html);

            html = Site.Post("PagerPage.aspx?count=95", html, "__EVENTTARGET=" + PagerLink(html, "下一页"));

            // The handler got index 1 as both NewPageIndex and Value, and the pager now shows page
            // 2 as current.
            Assert.StartsWith("to 1/1;", html);
            Assert.Contains(">1</a><span class=\"pageCur\">2</span><a", html);
        }

        [Fact]
        public void Job9_ButtonRedirect()
        {
            // The button redirects in script and returns false, so it does not post the form; the
            // URL is quoted unless AppendQuotationMark is off.
            Assert.Contains("onclick=\"redirectTo_(&#39;Next.aspx&#39;);return false;\"", Site.Get("EntryPage.aspx"));
            Assert.Contains("onclick=\"redirectTo_(Next.aspx);return false;\"", Site.Get("EntryPage.aspx?noquote=1"));
            // A post carries the Referer header from PostWorkerRequest, which LastUrl returns; a
            // get has none, so it logs empty.
            Assert.StartsWith("http://localhost/Referrer.aspx;", Site.Post("EntryPage.aspx?last=1", null));
            Assert.StartsWith(";", Site.Get("EntryPage.aspx?last=1"));
        }

        [Fact]
        public void Job10_ControlStatusOverATree()
        {
            Panel root = new Panel();
            Panel inner = new Panel();
            TextBox text = new TextBox { Text = "x" };
            HiddenField hidden = new HiddenField { Value = "h" };
            DropDownList list = new DropDownList();
            list.Items.Add("a");
            list.Items.Add("b");
            list.SelectedIndex = 1;
            Button button = new Button();
            HtmlImage img = new HtmlImage();
            HtmlButton htmlButton = new HtmlButton();
            inner.Controls.Add(text);
            inner.Controls.Add(hidden);
            root.Controls.Add(inner);
            root.Controls.Add(list);
            root.Controls.Add(button);
            root.Controls.Add(img);
            root.Controls.Add(htmlButton);

            // ClearInputText empties the text box inside the nested panel but leaves the hidden
            // field.
            ControlStatus.ClearInputText(root);
            Assert.Equal("", text.Text);
            Assert.Equal("h", hidden.Value);
            // ClearText also empties the hidden field and moves the list back to its first item.
            ControlStatus.ClearText(root);
            Assert.Equal("", hidden.Value);
            Assert.Equal(0, list.SelectedIndex);
            // SetStatusFalse turns off web controls through Enabled and HTML controls through
            // Disabled.
            ControlStatus.SetStatusFalse(root);
            Assert.False(text.Enabled || list.Enabled || button.Enabled);
            Assert.True(img.Disabled && htmlButton.Disabled);
        }

        [Fact]
        public void Job11_ExceptionsFormatTheirMessages()
        {
            // These messages begin with a fixed text, then the message, the SQL for database
            // errors and the described type; a DeleteException gives only its message.
            Assert.StartsWith("发生了编码异常。详细信息如下：<br/>异常信息 - x<br/>异常类型 - 代码编写错误(拼写错误等)<br/>", new CodingException("x", CodingExceptionType.Wrong).ToString());
            Assert.StartsWith("发生了数据库操作异常。详细信息如下：<br/>操作的SQL - SELECT 1<br/>异常信息 - y<br/>异常类型 - 数据库操作错误<br/>",
                new DatabaseException("y", new System.Data.SqlClient.SqlCommand("SELECT 1"), DatabaseExceptionType.Wrong).ToString());
            Assert.Equal("z", new DeleteException("z").ToString());
        }
    }
}
