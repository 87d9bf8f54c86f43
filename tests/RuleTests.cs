/*
 * Pins down the rules behind the jobs with theories: each data type check of the name box, the
 * error of each control, what each button does on success, recorded error, exception and redirect,
 * the rules of results and message text, and the pager's commands, page window and disabled ends.
 * The JobTests helpers are imported statically, and Window, Jump and PagerAt add pager helpers on
 * top.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static MyControlsNew.Tests.JobTests;

namespace MyControlsNew.Tests
{
    /// <summary>
    /// The rules, branches and error paths that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Each row gives a type name, the posted name and the expected error code, or null when
        /// the click should go through. The last row adds a second query field, custom, whose %2B
        /// arrives as a plus sign.
        /// </summary>
        [Theory]
        [InlineData("Int", "-12", null)]
        [InlineData("Int", "abc1", "E_1010")]
        [InlineData("IntPostive", "0", "E_1011")]
        [InlineData("IntZeroPostive", "-1", "E_1012")]
        [InlineData("Float", "1.5x", "E_1013")]
        [InlineData("FloatPostive", "-1.5", "E_1014")]
        [InlineData("FloatZeroPostive", "1.", "E_1015")]
        [InlineData("EnglishChars", "abc", null)]
        [InlineData("EnglishChars", "123!", "E_1016")]
        [InlineData("EngNum", "ab-1", "E_1017")]
        [InlineData("EngNumUnerline", "a_1!", "E_1018")]
        [InlineData("Url", "http://a.com/x?y", null)]
        [InlineData("Url", "nourl", "E_1005")]
        [InlineData("Mail", "a@b", "E_1005")]
        [InlineData("ChineseChars", "张三", null)]
        [InlineData("ChineseChars", "abc", "E_1005")]
        [InlineData("PhoneNumber", "12-34", "E_1005")]
        [InlineData("MobileNumber", "1391234567", "E_1005")]
        [InlineData("PostalCode", "123456", null)]
        [InlineData("PostalCode", "1234567", "E_1005")]
        [InlineData("Custom&custom=^x%2B$", "xy", "E_1005")]
        public void TextBoxNormalChecksItsDataType(string type, string text, string code)
        {
            // The type goes into the query, read in EntryPage's FrameworkInitialize, and the text
            // replaces the valid name.
            string html = Entry("?type=" + type, Save, "name=" + text);

            if (code == null)
            {
                Assert.StartsWith("checkall;begin;click;", html);
            }
            else
            {
                // A failure is refused before CheckAll, and the message names the field by its
                // label.
                Assert.StartsWith("clickerror;", html);
                Assert.Contains("<li>[ " + code + " ] - Name", html);
            }
        }

        /// <summary>
        /// Seven characters are expected to exceed MaxLength 20, so the length checked is not one
        /// per character; city= posts the blank option, and rows without = drop the field entirely.
        /// </summary>
        [Theory]
        [InlineData("name=张三张三张三张", "[ E_1006 ] - Name超过了允许输入的最大长度（20位）")]
        [InlineData("date=2026-02-30", "[ E_1005 ] - Date的输入错误")]
        [InlineData("city=", "[ E_1001 ] - City是必须输入项")]
        [InlineData("sex", "[ E_1001 ] - Sex是必须输入项")]
        [InlineData("hobby$0", "[ E_1001 ] - Hobby是必须输入项")]
        [InlineData("tags", "[ E_1001 ] - Tags是必须输入项")]
        public void ControlsRecordTheirErrorsUnderTheirLabel(string change, string message)
        {
            // Each change breaks one control, and the panel then takes the error class.
            string html = Entry("", Save, change);

            Assert.StartsWith("clickerror;", html);
            Assert.Contains("<li>" + message + "</li>", html);
            Assert.Contains("<div id=\"msg\" class=\"error\">", html);
        }

        [Fact]
        public void DropDownListBindsTheBlankOptionFirst()
        {
            // The blank option, with an empty value, comes before the bound items, which is why
            // city= counts as no choice.
            Assert.Matches("<select name=\"city\" id=\"city\">\\s*<option value=\"\">&lt;请选择...&gt;</option>\\s*<option value=\"Beijing\">", Site.Get("EntryPage.aspx"));
        }

        [Fact]
        public void CheckAllRunsOnlyAfterTheControlsPass()
        {
            // CheckAll's own error stops the click after CheckAll has run: no begin is logged.
            string html = Entry("?checkall=1", Save);

            Assert.StartsWith("checkall;clickerror;", html);
            Assert.Contains("<li>[ E_1020 ] - 请输入合法的字符串</li>", html);
        }

        /// <summary>
        /// An empty click runs the default case; error rolls back though nothing is thrown; throw
        /// rolls back and transfers to the error page; redirect commits, logs no dispose and
        /// reports the thread abort as a coding error. ClickComplete fires in every row.
        /// </summary>
        [Theory]
        [InlineData(Link, "", "checkall;begin;click;date=2026-12-18;commit;complete;dispose;", "class=\"message\"")]
        [InlineData(Image, "", "checkall;begin;click;date=2026-12-18;commit;complete;dispose;", "class=\"message\"")]
        [InlineData(Save, "error", "checkall;begin;click;abort;complete;dispose;", "<ul><li>[ E_1108 ] - 操作成功</li><li>[ E_1021 ] - Alice已存在</li></ul>")]
        [InlineData(Link, "error", "checkall;begin;click;abort;complete;dispose;", "class=\"error\"")]
        [InlineData(Image, "error", "checkall;begin;click;abort;complete;dispose;", "class=\"error\"")]
        [InlineData(Save, "throw", "checkall;begin;click;abort;complete;dispose;", "Message.aspx:<li>[ E_1107 ] - 操作异常。异常信息为：System.InvalidOperationException: click failed")]
        [InlineData(Link, "throw", "checkall;begin;click;abort;complete;dispose;", "Message.aspx:<li>[ E_1107 ] - 操作异常。异常信息为：System.InvalidOperationException: click failed")]
        [InlineData(Image, "throw", "checkall;begin;click;abort;complete;dispose;", "Message.aspx:<li>[ E_1107 ] - 操作异常。异常信息为：System.InvalidOperationException: click failed")]
        [InlineData(Save, "redirect", "checkall;begin;click;commit;complete;", "Message.aspx:<li>[ E_1107 ] - 操作异常。异常信息为：发生了编码异常。详细信息如下：<br/>异常信息 - Thread was being aborted.异常。更新数据结束之后，禁止使用Response.Redirect方法跳转页面")]
        [InlineData(Link, "redirect", "checkall;begin;click;commit;complete;", "禁止使用Response.Redirect方法跳转页面")]
        [InlineData(Image, "redirect", "checkall;begin;click;commit;complete;", "禁止使用Response.Redirect方法跳转页面")]
        public void ButtonsCommitOrRollBackTheirClick(string button, string click, string log, string shown)
        {
            // ?click= with nothing after it gives an empty value, which EntryPage treats as the
            // default case.
            string html = Entry("?click=" + click, button);

            Assert.StartsWith(log, html);
            Assert.Contains(shown, html);
        }

        [Fact]
        public void ValidationFailureStopsLinkAndImageButtons()
        {
            // A failed check stops link and image buttons just as it stops the submit button.
            Assert.StartsWith("clickerror;dispose;", Entry("", Link, "name"));
            Assert.StartsWith("clickerror;dispose;", Entry("", Image, "name"));
        }

        [Fact]
        public void AlertListsTheMessages()
        {
            // Both messages, in form order, joined by an escaped line break inside one alert call.
            Assert.Contains("alert('[ E_1001 ] - Name是必须输入项\\r\\n[ E_1001 ] - City是必须输入项');", Entry("?alert=1", Save, "name", "city="));
        }

        [Fact]
        public void ResultsRules()
        {
            ExecuteResultCollection results = new ExecuteResultCollection();
            results.AddError(MsgType.E1021, "Alice");
            // The same code and argument again is refused with -1; a new argument counts as a new
            // result.
            Assert.Equal(-1, results.AddError(MsgType.E1021, "Alice"));
            results.AddError(MsgType.E1021, "Bob");
            Assert.Equal(2, results.Count);
            results.Clear();
            Assert.False(results.HasError);
            results.AddException(MsgType.E1107, "x");
            Assert.True(results.HasException);

            // An empty URL and a null name both give ArgumentNullException; an error type with a
            // URL gives ArgumentException.
            Assert.Throws<ArgumentNullException>(() => new ExecuteResult("", "Home", ExecuteResultType.Info, MsgType.E1108));
            Assert.Throws<ArgumentNullException>(() => new ExecuteResult("Default.aspx", null, ExecuteResultType.Info, MsgType.E1108));
            Assert.Throws<ArgumentException>(() => new ExecuteResult("Default.aspx", "Home", ExecuteResultType.Error, MsgType.E1108));
            // An empty code gives an empty message, and arguments fill the text: 8 becomes the
            // limit shown.
            Assert.Equal("", MessageUtil.GetMessage(""));
            Assert.Equal("Name超过了允许输入的最大长度（8位）", MessageUtil.GetMessage(MsgType.E1006, "Name", 8));
        }

        /// <summary>
        /// The numbered part of the pager: "..." for a break, [n] for the current page.
        /// </summary>
        private static string Window(string html)
        {
            // Takes the part between the previous and next links.
            string center = Regex.Match(html, "上一页</a><span>(.*?)</span><a[^>]*>下一页").Groups[1].Value;
            center = Regex.Replace(center, "<span class=\"pageCur\">(\\d+)", "[$1]");
            // Tags become spaces and the remaining words are joined by commas, as in
            // ...,3,4,5,[6],7,8,9,... for the sixth page.
            return string.Join(",", Regex.Replace(center, "<[^>]+>", " ").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// Types the text into the pager's jump box and clicks its button.
        /// </summary>
        private static string Jump(string html, string text)
        {
            // The jump box's generated name, used as the posted field.
            string box = Regex.Match(html, "<input type=\"text\" name=\"(pager\\$ctl\\d+)\"").Groups[1].Value;
            // Posts the box text together with the target of the 确定 link.
            return Site.Post("PagerPage.aspx?count=95", html, "__EVENTTARGET=" + PagerLink(html, "确定"), box + "=" + text);
        }

        /// <summary>
        /// A pager over 95 items at the given zero-based page, reached through its jump box.
        /// </summary>
        private static string PagerAt(int page)
        {
            // The box takes a one-based page, so index 3 is reached by typing 4.
            return Jump(Site.Get("PagerPage.aspx?count=95"), (page + 1).ToString());
        }

        /// <summary>
        /// A null log marks an end button that is disabled on that page. "6" is a numbered link to
        /// index 5; "12", "0" and "x" have no link, so they are typed into the jump box, where 12
        /// is expected to stop at index 9 and 0 or x to go to index 0.
        /// </summary>
        [Theory]
        [InlineData(3, "首页", "to 0/0;")]
        [InlineData(0, "上一页", null)]
        [InlineData(3, "上一页", "to 2/2;")]
        [InlineData(3, "下一页", "to 4/4;")]
        [InlineData(9, "下一页", null)]
        [InlineData(0, "末页", "to 9/9;")]
        [InlineData(0, "6", "to 5/5;")]
        [InlineData(0, "12", "to 9/9;")]
        [InlineData(3, "0", "to 0/0;")]
        [InlineData(3, "x", "to 0/0;")]
        public void PagerCommandsGiveTheirTarget(int page, string command, string log)
        {
            string html = PagerAt(page);
            // The jump that reached the start page already ran the handler once.
            Assert.StartsWith("to " + page + "/" + page + ";", html);
            string target = PagerLink(html, command);

            if (log == null)
            {
                // The end buttons are disabled there: no link to follow.
                Assert.Equal("", target);
                Assert.Contains("<a class=\"aspNetDisabled disable\">" + command + "</a>", html);
                return;
            }
            // No link with this text, so the command is typed into the jump box instead.
            html = target == ""
                ? Jump(html, command)
                : Site.Post("PagerPage.aspx?count=95", html, "__EVENTTARGET=" + target);
            Assert.StartsWith(log, html);
        }

        [Fact]
        public void PagerShowsAWindowOfSevenPages()
        {
            // At the first page 1 to 7 show, at page 6 the three pages on each side, at the last
            // page only 7 to 10, with ... marking pages cut off.
            Assert.Equal("[1],2,3,4,5,6,7,...", Window(Site.Get("PagerPage.aspx?count=95")));
            Assert.Equal("...,3,4,5,[6],7,8,9,...", Window(PagerAt(5)));
            Assert.Equal("...,7,8,9,[10]", Window(PagerAt(9)));
        }

        /// <summary>
        /// 0 items still make one page, so all four ends are disabled; size=0 gives the same 10
        /// pages as the default, and size 20 gives 5 pages for 95 items.
        /// </summary>
        [Theory]
        [InlineData("count=5", "共5条/1页", "首页,上一页,下一页,末页")]
        [InlineData("count=0", "共0条/1页", "首页,上一页,下一页,末页")]
        [InlineData("count=95&size=0", "共95条/10页", "首页,上一页")]
        [InlineData("count=95&size=20", "共95条/5页", "首页,上一页")]
        public void PagerDisablesItsEnds(string query, string info, string disabled)
        {
            string html = Site.Get("PagerPage.aspx?" + query);

            Assert.Contains(info, html);
            // The texts of all disabled links, in page order.
            Assert.Equal(disabled, string.Join(",", Regex.Matches(html, "<a class=\"aspNetDisabled disable\">([^<]+)</a>").Cast<Match>().Select(m => m.Groups[1].Value)));
        }

        [Fact]
        public void PagerWithoutHandlerThrows()
        {
            string html = Site.Get("PagerPage.aspx?count=95&nohandler=1");

            // With ?nohandler, clicking next puts an ArgumentNullException in the response.
            Assert.Contains("System.ArgumentNullException", Site.Post("PagerPage.aspx?count=95&nohandler=1", html, "__EVENTTARGET=" + PagerLink(html, "下一页")));
        }
    }
}
