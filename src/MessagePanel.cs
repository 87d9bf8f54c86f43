/*
 * A Panel that shows one page message. ShowError or ShowMessage stores the HTML and the CSS class,
 * error or message, and rendering puts that class on the panel and writes the HTML after its child
 * controls. Only the last of these calls before rendering counts.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MyControlsNew
{
    /// <summary>
    /// 消息面板。显示页面的错误或提示消息。
    /// </summary>
    public class MessagePanel : Panel
    {
        /// <summary>
        /// 消息内容（HTML）
        /// </summary>
        private string _html;

        /// <summary>
        /// 消息种类的样式：error 或 message
        /// </summary>
        private string _messageClass;

        /// <summary>
        /// 显示错误消息
        /// </summary>
        /// <param name="html">消息列表</param>
        public void ShowError(string html)
        {
            this._html = html;
            this._messageClass = "error";
        }

        /// <summary>
        /// 显示提示消息
        /// </summary>
        /// <param name="html">消息列表</param>
        public void ShowMessage(string html)
        {
            this._html = html;
            this._messageClass = "message";
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // 在保存 ViewState 之后设置，消息样式不带到下一次请求
            if (this._messageClass != null)
            {
                this.CssClass = this._messageClass;
            }
            base.Render(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            base.RenderContents(writer);
            // The HTML goes out as given, without encoding, after whatever the base panel wrote.
            writer.Write(this._html);
        }
    }
}
